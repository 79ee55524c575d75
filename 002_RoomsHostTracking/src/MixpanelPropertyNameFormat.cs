/*
 * Four property name formatting choices: None plus three letter-case styles.
 */
namespace RoomsHost.Tracking
{
    public enum MixpanelPropertyNameFormat
    {
        None,
        SentenceCase,
        TitleCase,
        LowerCase
    }
}
