/*
 * Delegate for events that pass their sender and an InputDeviceEventArgs.
 */
namespace RoomsHost.Common.Helpers;

public delegate void InputDeviceEventHandler(object sender, InputDeviceEventArgs e);
