#pragma warning disable 1591
#pragma warning disable 1573
using System;
using System.Runtime.CompilerServices;

namespace Ixvalin.Controllers
{
#pragma warning disable 108
	/// <summary>
	/// Controller for the room's user guide
	/// </summary>
    public class RoomsUserGuideController : global::Ixvalin.Controllers.IRoomsUserGuideController, System.IDisposable
    {
        /// <summary>
        /// Holds the relay object handed to the source, so it stays reachable for as long as this
        /// controller does. ReleaseSource clears this reference, but the relay keeps its back reference
        /// to the controller.
        /// </summary>
        private RoomsUserGuideControllerDelegate m_delegate;
        /// <summary>
        /// Every forwarding method copies this field into a local and checks for null, so after
        /// Dispose or a null source each call does nothing and returns a default value.
        /// </summary>
        private global::Ixvalin.IRoomsUserGuideController m_source;
        /// <summary>
        /// initialize this controller with a source
        /// </summary>
        /// <param name="source">Ixvalin.IRoomsUserGuideController</param>
        public RoomsUserGuideController(global::Ixvalin.IRoomsUserGuideController source)
        {
            // A null source is accepted. The controller is then inert: void methods do nothing,
            // getGuides and getLocalizationString return null, and isUserGuideEnabled returns
            // false.
            m_source = source;
            global::Ixvalin.IRoomsUserGuideController roomsUserGuideController;
            // The relay is created before it is registered, so a notification can only reach this
            // controller through the relay's back reference. Events are raised only for handlers
            // attached by that time.
            var roomsUserGuideControllerDelegate = new RoomsUserGuideControllerDelegate(this);
            m_delegate = roomsUserGuideControllerDelegate;
            roomsUserGuideController = m_source;
            if (roomsUserGuideController != null) {
                // This registers the internal relay as the source's delegate. A later public
                // setDelegate call replaces it, and after that none of this controller's events
                // fire.
                roomsUserGuideController.setDelegate(roomsUserGuideControllerDelegate);
            }
            // Keeps the controller reachable until construction has finished.
            GC.KeepAlive(this);
        }
        /// <summary>
        /// default constructor
        /// </summary>
        public RoomsUserGuideController()
        {
            // The factory singleton supplies the source. If it returns null, the controller
            // behaves the same as when constructed with a null source.
            m_source = CreateTargetInstance();
            global::Ixvalin.IRoomsUserGuideController roomsUserGuideController;
            var roomsUserGuideControllerDelegate = new RoomsUserGuideControllerDelegate(this);
            m_delegate = roomsUserGuideControllerDelegate;
            roomsUserGuideController = m_source;
            if (roomsUserGuideController != null) {
                roomsUserGuideController.setDelegate(roomsUserGuideControllerDelegate);
            }
            GC.KeepAlive(this);
        }

		/// <summary>
		/// release memory
		/// </summary>
		private void ReleaseSource()
		{
			// The relay reference is dropped without calling the relay's Dispose, so its back
			// pointer to this controller stays set.
			m_delegate = null;
			global::Ixvalin.IRoomsUserGuideController source = m_source;
			if (source != null)
			{
				// The source is cleaned exactly once per Dispose, because the null assignment that
				// follows makes any repeated Dispose skip this branch.
				source.clean();
				m_source = null;
			}
		}

        #region OnGuideListUpdate
        /// <summary>
        /// Guide list has been updated
        /// </summary>
        public virtual event IRoomsUserGuideController.OnGuideListUpdateDelegate OnGuideListUpdate
        {
            // Synchronized locks on this instance. Adding and removing handlers is therefore
            // serialized against every other accessor of this controller.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnGuideListUpdate_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnGuideListUpdate_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IRoomsUserGuideController.OnGuideListUpdateDelegate OnGuideListUpdate_Delegate;
        /// <summary>
        /// Raise the OnGuideListUpdate event
        /// </summary>
		protected virtual void raise_OnGuideListUpdate()
		{
			// Reading the field into a local once means a handler removed on another thread during
			// the raise cannot cause a null invocation.
			IRoomsUserGuideController.OnGuideListUpdateDelegate handler = OnGuideListUpdate_Delegate;
			if (handler != null)
			{
				handler();
			}
		}
        #endregion
        #region OnNewExposureCycle
        /// <summary>
        /// A new exposure cycle has started (e.g. new guides are available to present to user)
        /// </summary>
        public virtual event IRoomsUserGuideController.OnNewExposureCycleDelegate OnNewExposureCycle
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnNewExposureCycle_Delegate += value;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnNewExposureCycle_Delegate -= value;
                GC.KeepAlive(this);
            }
        }
        private IRoomsUserGuideController.OnNewExposureCycleDelegate OnNewExposureCycle_Delegate;
        /// <summary>
        /// Raise the OnNewExposureCycle event
        /// </summary>
		protected virtual void raise_OnNewExposureCycle()
		{
			IRoomsUserGuideController.OnNewExposureCycleDelegate handler = OnNewExposureCycle_Delegate;
			if (handler != null)
			{
				handler();
			}
		}
        #endregion
        /// <summary>
        /// Initialize the RoomsUserGuideController
        /// </summary>
        /// <returns>void</returns>
        public virtual void initialize()
        {
			// Each forwarding method copies m_source once, so a Dispose that runs concurrently
			// cannot null it out between the check and the call.
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                source.initialize();
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Clean (unload) the RoomsUserGuideController for the current session
        /// </summary>
        /// <returns>void</returns>
        public virtual void clean()
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                source.clean();
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Set the RoomsUserGuideController delegate
        /// </summary>
        /// <returns>void</returns>
        /// <param name="delegate">IRoomsUserGuideControllerDelegate</param>
        public virtual void setDelegate(IRoomsUserGuideControllerDelegate @delegate)
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Returns the list of guides.
        /// </summary>
        /// <returns>System.Collections.Generic.List<Ixvalin.UserGuide></returns>
        public virtual global::System.Collections.Generic.List<global::Ixvalin.UserGuide> getGuides()
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                var result = source.getGuides();
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
                // Null here means there is no source. It is not the same as an empty guide list.
                return null;
            }
        }
        /// <summary>
        /// Exposes a guide to the user. The guide should be returned from IRoomsUserGuideController::getGuides().
        /// </summary>
        /// <returns>void</returns>
        /// <param name="id">string</param>
        public virtual void exposureGuide(string id)
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                source.exposureGuide(id);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Clear all exposures, remove all guides from the guide  display
        /// </summary>
        /// <returns>void</returns>
        public virtual void clearExposure()
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                source.clearExposure();
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Set if user guide should be enabled or disabled.
        /// </summary>
        /// <returns>void</returns>
        /// <param name="isEnable">bool</param>
        public virtual void setUserGuideEnabled(bool isEnable)
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                source.setUserGuideEnabled(isEnable);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Return if user guide is enabled or disabled.
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool isUserGuideEnabled()
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                var result = source.isUserGuideEnabled();
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
				// With no source this returns false, which cannot be told apart from the guide
				// being disabled.
				return default(bool);
            }
        }
        /// <summary>
        /// using current locale, provide string based to key
        /// </summary>
        /// <returns>string</returns>
        /// <param name="key">string</param>
        /// <param name="loc">string</param>
        public virtual string getLocalizationString(string key, string loc)
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                var result = source.getLocalizationString(key, loc);
                GC.KeepAlive(this);
                return result;
            }
            else{
                GC.KeepAlive(this);
                // Returns null when there is no source, whatever key and loc are.
                return null;
            }
        }
        /// <summary>
        /// Reports a guide item has been dismissed.
        /// </summary>
        /// <returns>void</returns>
        /// <param name="itemName">string</param>
        /// <param name="type">Ixvalin.EGuideDismissType</param>
        public virtual void reportGuideItemDismiss(string itemName, global::Ixvalin.EGuideDismissType type)
        {
			global::Ixvalin.IRoomsUserGuideController source = m_source;
            if (source != null){
                source.reportGuideItemDismiss(itemName, type);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// creates an instance of an Ixvalin.IRoomsUserGuideController object
        /// </summary>
        private global::Ixvalin.IRoomsUserGuideController CreateTargetInstance()
        {
            // The factory singleton must be available before the parameterless constructor runs.
            var result = global::Ixvalin.IControllerFactory.getInstance().createRoomsUserGuideController();
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Relays callbacks from the source into this controller's protected raise methods. Once
        /// its Dispose clears the back reference, callbacks are silently dropped.
        /// </summary>
        private class RoomsUserGuideControllerDelegate : IRoomsUserGuideControllerDelegate, System.IDisposable
        {
            private RoomsUserGuideController m_controller;
            public RoomsUserGuideControllerDelegate(RoomsUserGuideController controller)
			{
				m_controller = controller;
            }
            #region onGuideListUpdate
            public virtual void onGuideListUpdate()
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnGuideListUpdate();
                }
                GC.KeepAlive(this);
            }
            #endregion
            #region onNewExposureCycle
            public virtual void onNewExposureCycle()
            {
                var controller = m_controller;
                if (!ReferenceEquals(controller, null)) {
                    controller.raise_OnNewExposureCycle();
                }
                GC.KeepAlive(this);
            }
            #endregion

            protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					// Only the back reference is cleared. The source may still hold this relay and
					// call into it, and those calls then do nothing.
					m_controller = null;
				}
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
                GC.KeepAlive(this);
			}
        }
        protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Native cleanup runs only on explicit Dispose. No finalizer is declared, so an
				// undisposed controller never calls clean on its source.
				ReleaseSource();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
            GC.KeepAlive(this);
		}
    }
#pragma warning restore 108
}
#pragma warning restore 1591
#pragma warning restore 1573
