/*
 * Forwards audio-dump settings for a meeting type to an underlying controller. That controller is
 * either passed in or created by the controller factory singleton. Both constructors build a
 * private nested delegate that holds a back-reference to the wrapper and register it with the
 * source. The nested class has no callback methods of its own, so nothing is turned into events
 * here. m_source is the one piece of shared state: every public member reads it, and Dispose
 * cleans and clears it. After that, calls do nothing and queries fall back to 0 or null.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

using Ixvalin;
using Ixvalin.Controllers;

namespace Ixvalin.Controllers
{
    /// <summary>
    /// Wraps an Ixvalin.IAudioDumpController. It exposes no events, yet still registers a delegate with
    /// the source. Calls become no-ops and queries return 0 or null when the source is null.
    /// </summary>
    public class AudioDumpController : IAudioDumpController, IDisposable
    {
        /// <summary>
        /// Nested delegate built in the constructor and handed to the source; nothing else in this
        /// class reads it, and ReleaseSource sets it to null.
        /// </summary>
        private AudioDumpControllerDelegate m_delegate;
        /// <summary>
        /// Every member forwards through this field; it is null when a null source or a null
        /// factory result was given, and after Dispose.
        /// </summary>
        private Ixvalin.IAudioDumpController m_source;

        /// <summary>
        /// A null source is accepted: the delegate is still built, registration is skipped, and the
        /// wrapper then acts as a no-op.
        /// </summary>
        public AudioDumpController(Ixvalin.IAudioDumpController source)
        {
            m_source = source;
            AudioDumpControllerDelegate controllerDelegate = new AudioDumpControllerDelegate(this);
            m_delegate = controllerDelegate;
            // Reading the field once into a local means the null check and the call act on the
            // same reference.
            Ixvalin.IAudioDumpController target = m_source;
            if (target != null)
            {
                target.setDelegate(controllerDelegate);
            }
        }

        public AudioDumpController()
        {
            // If the factory returns null, the wrapper is left inert just as with a null argument.
            m_source = CreateTargetInstance();
            AudioDumpControllerDelegate controllerDelegate = new AudioDumpControllerDelegate(this);
            m_delegate = controllerDelegate;
            Ixvalin.IAudioDumpController target = m_source;
            if (target != null)
            {
                target.setDelegate(controllerDelegate);
            }
        }

        /// <summary>
        /// Cleans the source before clearing the field, so a second Dispose finds m_source null and
        /// does not call clean again.
        /// </summary>
        private void ReleaseSource()
        {
            m_delegate = null;
            Ixvalin.IAudioDumpController target = m_source;
            if (target != null)
            {
                target.clean();
                m_source = null;
            }
        }

        public virtual void initialize()
        {
            m_source?.initialize();
        }

        /// <summary>
        /// Unlike Dispose, this forwards clean but keeps the source, so later calls still reach it.
        /// </summary>
        public virtual void clean()
        {
            m_source?.clean();
        }

        /// <summary>
        /// The caller's delegate goes straight to the source; the wrapper's own nested delegate
        /// plays no part in this call.
        /// </summary>
        public virtual void setDelegate(IAudioDumpControllerDelegate @delegate)
        {
            m_source?.setDelegate(@delegate);
        }

        public virtual void setAudioDumpEnable(ERseMeetingType meetingType, bool isEnable)
        {
            m_source?.setAudioDumpEnable(meetingType, isEnable);
        }

        public virtual long getAudioDumpEnableTimestamp(ERseMeetingType meetingType)
        {
            Ixvalin.IAudioDumpController target = m_source;
            if (target != null)
            {
                return target.getAudioDumpEnableTimestamp(meetingType);
            }
            // 0 is also the answer whenever the source is missing, for example after Dispose.
            return 0L;
        }

        public virtual string getAudioDumpSavePath()
        {
            Ixvalin.IAudioDumpController target = m_source;
            if (target != null)
            {
                return target.getAudioDumpSavePath();
            }
            return null;
        }

        public virtual string getAudioDumpFileKeywords()
        {
            Ixvalin.IAudioDumpController target = m_source;
            if (target != null)
            {
                return target.getAudioDumpFileKeywords();
            }
            return null;
        }

        private Ixvalin.IAudioDumpController CreateTargetInstance()
        {
            return IControllerFactory.getInstance().createAudioDumpController();
        }

        /// <summary>
        /// Release happens only when disposing is true; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseSource();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Its only state is the back-reference to the wrapper, which Detach clears.
        /// </summary>
        private class AudioDumpControllerDelegate : IAudioDumpControllerDelegate, IDisposable
        {
            private AudioDumpController m_controller;

            public AudioDumpControllerDelegate(AudioDumpController controller)
            {
                m_controller = controller;
            }

            private void Detach()
            {
                m_controller = null;
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    Detach();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
