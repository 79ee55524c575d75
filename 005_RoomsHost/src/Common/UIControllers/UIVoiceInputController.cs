/*
 * Extends VoiceInputController with a VoiceInputDeviceManager that it owns. It exposes the
 * manager's active-microphone queries and change event, and ties the manager's lifetime to the
 * controller's initialize and clean.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;
using Ixvalin.Windows;
using System;

namespace RoomsHost.Common.UIControllers
{
    public class UIVoiceInputController : VoiceInputController, IUIController
    {
        private readonly VoiceInputDeviceManager _deviceManager = new VoiceInputDeviceManager();
        /// <summary>
        /// Handlers are attached straight to the device manager's event, so the manager raises
        /// them, not this controller.
        /// </summary>
        public event EventHandler MicrophoneConfigurationChanged
        {
            add
            {
                _deviceManager.MicrophoneConfigurationChanged += value;
            }
            remove
            {
                _deviceManager.MicrophoneConfigurationChanged -= value;
            }
        }

        public string GetActiveMicrophoneId()
        {
            return _deviceManager.GetActiveMicrophoneId();
        }

        public string GetActiveMicrophoneName()
        {
            return _deviceManager.GetActiveMicrophoneName();
        }

        public bool IsActiveMicrophoneAvailable()
        {
            return _deviceManager.IsActiveMicrophoneAvailable();
        }

        public override void initialize()
        {
            base.initialize();
            _deviceManager.Initialize();
        }

        /// <summary>
        /// Stops the device manager before the base cleanup, the reverse of initialize, which sets
        /// up the base first.
        /// </summary>
        public override void clean()
        {
            _deviceManager.Clean();
            base.clean();
        }
    }
}
