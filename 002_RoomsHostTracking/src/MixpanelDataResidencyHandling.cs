/*
 * Two data residency choices, Default or EU, for tracking messages.
 */
namespace RoomsHost.Tracking
{
    public enum MixpanelDataResidencyHandling
    {
        Default,
        EU
    }
}
