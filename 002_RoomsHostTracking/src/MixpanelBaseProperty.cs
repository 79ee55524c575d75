namespace RoomsHost.Tracking
{
    /// <summary>
    /// Keys of the request body itself; MixpanelProperty adds the keys of this app's events.
    /// </summary>
    internal class MixpanelBaseProperty
    {
        public const string Event = "event";
        public const string Properties = "properties";
        public const string PeopleToken = "$token";
        public const string PeopleDistinctId = "$distinct_id";
        public const string PeopleTime = "$time";
        public const string PeopleSet = "$set";
        public const string GroupKey = "$group_key";
        public const string GroupId = "$group_id";
        public const string IdentifiedId = "$identified_id";
        public const string AnonId = "$anon_id";
        public const string Alias = "alias";
        public const string IdentifyEvent = "$identify";
        public const string CreateAliasEvent = "$create_alias";
    }
}
