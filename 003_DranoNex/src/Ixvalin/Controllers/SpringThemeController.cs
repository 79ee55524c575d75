/*
 * Wraps an ISpringThemeController source: it passes theme mode, colour lookup and load-state
 * queries to the source and turns the source's colours-loaded callback into a .NET event.
 * Construction registers a nested delegate with the source. When the source calls onColorsLoaded,
 * the delegate calls raise_OnColorsLoaded on the wrapper, which invokes the OnColorsLoaded
 * subscribers. When no source is held, the queries return fixed fallbacks: LIGHT, a default
 * colour, a null dictionary and false. After Dispose, ClearHandlers has cleaned and dropped the
 * source, so only those fallbacks remain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    public class SpringThemeController : ISpringThemeController, IDisposable
    {
        private SpringThemeControllerDelegate m_delegate;
        private global::Ixvalin.ISpringThemeController m_source;

        /// <summary>
        /// A null source leaves the delegate unregistered, so OnColorsLoaded is never raised
        /// through it and every query returns its fallback.
        /// </summary>
        public SpringThemeController(global::Ixvalin.ISpringThemeController source)
        {
            m_source = source;

            SpringThemeControllerDelegate springThemeControllerDelegate = new SpringThemeControllerDelegate(this);
            m_delegate = springThemeControllerDelegate;
            global::Ixvalin.ISpringThemeController springThemeController = m_source;
            if (springThemeController != null)
            {
                springThemeController.setDelegate(springThemeControllerDelegate);
            }
            // KeepAlive keeps the wrapper reachable until wiring is finished, so it cannot be
            // collected partway through the constructor.
            GC.KeepAlive(this);
        }


        public SpringThemeController()
        {
            // The parameterless constructor asks the controller factory singleton for the source;
            // the rest of the wiring matches the other constructor.
            m_source = CreateTargetInstance();

            SpringThemeControllerDelegate springThemeControllerDelegate = new SpringThemeControllerDelegate(this);
            m_delegate = springThemeControllerDelegate;
            global::Ixvalin.ISpringThemeController springThemeController = m_source;
            if (springThemeController != null)
            {
                springThemeController.setDelegate(springThemeControllerDelegate);
            }
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Cleans the source once and then nulls it, so a repeated Dispose does nothing more;
        /// m_delegate is only dropped, not disposed.
        /// </summary>
        private void ClearHandlers()
        {
            m_delegate = null;
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                source.clean();
                m_source = null;
            }
        }


        /// <summary>
        /// Raised from the delegate's onColorsLoaded, synchronously, on whatever thread the source
        /// uses to make that callback.
        /// </summary>
        public virtual event ISpringThemeController.OnColorsLoadedDelegate OnColorsLoaded;
        [SpecialName]
        protected virtual void raise_OnColorsLoaded(RSpringColorLoadResult result)
        {
            // Copying the event to a local first means that a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            ISpringThemeController.OnColorsLoadedDelegate handler = OnColorsLoaded;
            if ((handler != null))
            {
                handler(result);
            }
        }

        public virtual void initialize()
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                source.initialize();
            }
            GC.KeepAlive(this);
        }

        public virtual void clean()
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                source.clean();
            }
            GC.KeepAlive(this);
        }

        public virtual void setDelegate(ISpringThemeControllerDelegate @delegate)
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns LIGHT when no source is held, including after Dispose, so this value alone does
        /// not tell a real light theme apart from a missing source.
        /// </summary>
        public virtual ESpringThemeMode getCurrentThemeMode()
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                ESpringThemeMode result = source.getCurrentThemeMode();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return ESpringThemeMode.LIGHT;
        }

        public virtual void switchTheme(ESpringThemeMode mode)
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                source.switchTheme(mode);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Without a source the result is default(RSpringColor): the zero value if it is a struct,
        /// or null if it is a class.
        /// </summary>
        public virtual RSpringColor getColor(ESpringColorKey key)
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                RSpringColor result = source.getColor(key);
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return default(RSpringColor);
        }

        /// <summary>
        /// Returns null rather than an empty dictionary when no source is held, so callers must
        /// check before iterating; otherwise the source's dictionary is returned as is.
        /// </summary>
        public virtual Dictionary<ESpringColorKey, RSpringColor> getAllColors()
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                Dictionary<ESpringColorKey, RSpringColor> result = source.getAllColors();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return default(Dictionary<ESpringColorKey, RSpringColor>);
        }

        /// <summary>
        /// The bool is marshalled as a single byte across interop; with no source it reports false,
        /// the same result as a load that has not finished.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isLoadFinish()
        {
            global::Ixvalin.ISpringThemeController source = m_source;
            if (source != null)
            {
                bool result = source.isLoadFinish();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return default(bool);
        }

        private global::Ixvalin.ISpringThemeController CreateTargetInstance()
        {
            global::Ixvalin.ISpringThemeController result = IControllerFactory.getInstance().createSpringThemeController();
            GC.KeepAlive(this);
            return result;
        }

        private class SpringThemeControllerDelegate : ISpringThemeControllerDelegate, IDisposable
        {
            private SpringThemeController m_controller;

            public SpringThemeControllerDelegate(SpringThemeController controller)
            {
                m_controller = controller;
            }

            /// <summary>
            /// Ignores the callback once Dispose has cleared m_controller; otherwise it hands the
            /// result unchanged to the wrapper's protected raise method, which it can reach because
            /// this class is nested.
            /// </summary>
            public virtual void onColorsLoaded(RSpringColorLoadResult result)
            {
                SpringThemeController controller = m_controller;
                if (controller != null)
                {
                    controller.raise_OnColorsLoaded(result);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Only the back-reference is released, and only when disposing is true; Dispose(false)
            /// leaves it in place.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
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
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ClearHandlers();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
