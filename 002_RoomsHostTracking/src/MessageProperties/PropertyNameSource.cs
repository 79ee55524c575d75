/*
 * Lists the three sources a message property's name can come from.
 */
namespace RoomsHost.Tracking.MessageProperties
{
    internal enum PropertyNameSource
    {
        Default,
        DataMember,
        MixpanelName
    }
}
