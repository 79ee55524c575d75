/*
 * Lists three origins that a message property can be tagged with.
 */
namespace RoomsHost.Tracking.MessageProperties
{
    internal enum PropertyOrigin
    {
        Parameter,
        SuperProperty,
        RawProperty
    }
}
