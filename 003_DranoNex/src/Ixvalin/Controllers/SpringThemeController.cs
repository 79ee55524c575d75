using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps a theme source. When the source is null, queries return fallback values instead of
    /// failing.
    /// </summary>
    public class SpringThemeController : ISpringThemeController, IDisposable
    {
        private SpringThemeControllerDelegate m_delegate;
        /// <summary>
        /// May be null, either from construction or after Dispose.
        /// </summary>
        private global::Ixvalin.ISpringThemeController m_source;

        public SpringThemeController(global::Ixvalin.ISpringThemeController source)
        {
            m_source = source;

            SpringThemeControllerDelegate __dg__ = new SpringThemeControllerDelegate(this);
            m_delegate = __dg__;
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                __tg__.setDelegate(__dg__);
            }
            GC.KeepAlive(this);
        }


        public SpringThemeController()
        {
            m_source = CreateTargetInstance();

            SpringThemeControllerDelegate __dg__ = new SpringThemeControllerDelegate(this);
            m_delegate = __dg__;
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                __tg__.setDelegate(__dg__);
            }
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Invoked by Dispose(true). It cleans the source and then drops it, so every later query
        /// returns its fallback.
        /// </summary>
        private void ClearHandlers()
        {
            m_delegate = null;
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                __tg__.clean();
                m_source = null;
            }
        }


        /// <summary>
        /// Raised from the source's callback thread once colours finish loading. Check isLoadFinish
        /// as well, in case loading finished before the handler was attached.
        /// </summary>
        public virtual event ISpringThemeController.OnColorsLoadedDelegate OnColorsLoaded;
        [SpecialName]
        protected virtual void raise_OnColorsLoaded(RSpringColorLoadResult value0)
        {
            ISpringThemeController.OnColorsLoadedDelegate __rtDelegate__ = OnColorsLoaded;
            if ((__rtDelegate__ != null))
            {
                __rtDelegate__(value0);
            }
        }

        public virtual void initialize()
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                __tg__.initialize();
            }
            GC.KeepAlive(this);
        }

        public virtual void clean()
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                __tg__.clean();
            }
            GC.KeepAlive(this);
        }

        public virtual void setDelegate(ISpringThemeControllerDelegate @delegate)
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                __tg__.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Without a source this reports LIGHT, so a disposed controller cannot be told apart from
        /// one in light mode.
        /// </summary>
        public virtual ESpringThemeMode getCurrentThemeMode()
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                ESpringThemeMode ret_ = __tg__.getCurrentThemeMode();
                GC.KeepAlive(this);
                return ret_;
            }
            GC.KeepAlive(this);
            return ESpringThemeMode.LIGHT;
        }

        public virtual void switchTheme(ESpringThemeMode mode)
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                __tg__.switchTheme(mode);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Without a source this returns default(RSpringColor). If that is a struct, every field is
        /// zero; if it is a class, the result is null.
        /// </summary>
        public virtual RSpringColor getColor(ESpringColorKey key)
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                RSpringColor ret_ = __tg__.getColor(key);
                GC.KeepAlive(this);
                return ret_;
            }
            GC.KeepAlive(this);
            return default(RSpringColor);
        }

        /// <summary>
        /// Returns null rather than an empty dictionary when there is no source, so callers must
        /// check for null before enumerating.
        /// </summary>
        public virtual Dictionary<ESpringColorKey, RSpringColor> getAllColors()
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                Dictionary<ESpringColorKey, RSpringColor> ret_ = __tg__.getAllColors();
                GC.KeepAlive(this);
                return ret_;
            }
            GC.KeepAlive(this);
            return default(Dictionary<ESpringColorKey, RSpringColor>);
        }

        /// <summary>
        /// Marshalled as a one-byte bool. Without a source it reports false, meaning not loaded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isLoadFinish()
        {
            global::Ixvalin.ISpringThemeController __tg__ = m_source;
            if (__tg__ != null)
            {
                bool ret_ = __tg__.isLoadFinish();
                GC.KeepAlive(this);
                return ret_;
            }
            GC.KeepAlive(this);
            return default(bool);
        }

        private global::Ixvalin.ISpringThemeController CreateTargetInstance()
        {
            global::Ixvalin.ISpringThemeController ret_ = IControllerFactory.getInstance().createSpringThemeController();
            GC.KeepAlive(this);
            return ret_;
        }

        /// <summary>
        /// The only route for colour-load callbacks. After its Dispose, onColorsLoaded raises
        /// nothing.
        /// </summary>
        private class SpringThemeControllerDelegate : ISpringThemeControllerDelegate, IDisposable
        {
            private SpringThemeController m_controller;

            public SpringThemeControllerDelegate(SpringThemeController controller)
            {
                m_controller = controller;
            }

            public virtual void onColorsLoaded(RSpringColorLoadResult result)
            {
                SpringThemeController __tg__ = m_controller;
                if (__tg__ != null)
                {
                    __tg__.raise_OnColorsLoaded(result);
                }
                GC.KeepAlive(this);
            }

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
        /// <summary>
        /// Only an explicit Dispose releases the source. No finalizer is declared, so an object
        /// that is never disposed keeps its source until it is collected.
        /// </summary>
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
