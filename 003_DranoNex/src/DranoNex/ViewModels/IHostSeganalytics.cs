using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    // refer to IWellcomeViewModel
    public partial interface IHostSeganalytics : INotifyPropertyChanged, ViewModels.IViewModel, IHostSeganalyticsNative
    {
        /// <summary>
        /// Analytics calls are forwarded as events, so they only take effect if handlers are
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// track property
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="properties"></param>
        public delegate void TrackPropertyDelegate(string eventName, Dictionary<string, string> properties);
        /// <summary>
        /// Support to call the track property in cEmbedded
        /// </summary>
        public event TrackPropertyDelegate TrackProperty;
        /// <summary>
        /// track name
        /// </summary>
        /// <param name="eventName"></param>
        public delegate void TrackNameDelegate(string eventName);
        /// <summary>
        /// Support to call the track name in cEmbedded
        /// </summary>
        public event TrackNameDelegate TrackName;
        /// <summary>
        /// track property with host analytics type
        /// </summary>
        /// <param name="hostSeganalyticsType"></param>
        /// <param name="properties"></param>
        public delegate void TrackTypePropertyDelegate(EHostSeganalyticsType hostSeganalyticsType, Dictionary<string, string> properties);
        /// <summary>
        /// Support to call the track type with targetID service in cEmbedded
        /// </summary>
        public event TrackTypePropertyDelegate TrackTypeProperty;
        /// <summary>
        /// track event name with host analytics type
        /// </summary>
        /// <param name="hostSeganalyticsType"></param>
        public delegate void TrackTypeNameDelegate(EHostSeganalyticsType hostSeganalyticsType);
        /// <summary>
        /// Support to call the track type with targetID service in cEmbedded
        /// </summary>
        public event TrackTypeNameDelegate TrackTypeName;
        /// <summary>
        /// flush
        /// </summary>
        public delegate void FlushDelegate();
        /// <summary>
        /// Support to call the flush in cEmbedded
        /// </summary>
        public event FlushDelegate Flush;
        /// <summary>
        /// reset
        /// </summary>
        public delegate void ResetDelegate();
        /// <summary>
        /// Support to call the reset in cEmbedded
        /// </summary>
        public event ResetDelegate Reset;

        /// <summary>
        /// This takes no arguments, like Flush and Reset; whether it equals calling both in order
        /// is not fixed here.
        /// </summary>
        public delegate void FlushAndResetDelegate();
        /// <summary>
        /// This event, like several others here, is declared non-nullable, yet it may still have no
        /// handlers, so callers should null-check it before raising.
        /// </summary>
        public event FlushAndResetDelegate FlushAndReset;
        /// <summary>
        /// try to enable abtest data
        /// </summary>
        /// <param name="enabled"></param>
        public delegate void EnableDelegate([MarshalAs(UnmanagedType.U1)] bool enabled);
        /// <summary>
        /// Support to call the enable in cEmbedded
        /// </summary>
        public event EnableDelegate? Enable;
        /// <summary>
        /// The identity is a single string.
        /// </summary>
        public delegate void IdentifyDelegate(string identity);
        public event IdentifyDelegate? Identify;

        /// <summary>
        /// Traits are passed as a map of string keys to string values.
        /// </summary>
        public delegate void IdentifyWithTraitsDelegate(string identity, Dictionary<string, string> traits);
        public event IdentifyWithTraitsDelegate? IdentifyWithTraits;

        /// <summary>
        /// This keys the traits by group id rather than by user identity.
        /// </summary>
        public delegate void GroupWithTraitsDelegate(string groupId, Dictionary<string, string> traits);
        public event GroupWithTraitsDelegate GroupWithTraits;

        /// <summary>
        /// This takes only the screen name, with no properties.
        /// </summary>
        public delegate void ScreenDelegate(string name);
        public event ScreenDelegate Screen;

        /// <summary>
        /// Properties are a map of string keys to string values.
        /// </summary>
        public delegate void ScreenWithPropertiesDelegate(string name, Dictionary<string, string> properties);
        public event ScreenWithPropertiesDelegate ScreenWithProperties;
        /// <summary>
        /// This takes no arguments.
        /// </summary>
        public delegate void TrackAppLaunchDelegate();
        public event TrackAppLaunchDelegate? TrackAppLaunch;

        /// <summary>
        /// The email is passed as a plain string.
        /// </summary>
        public delegate void SetUserEmailDelegate(string email);
        public event SetUserEmailDelegate? SetUserEmail;

        /// <summary>
        /// Only the new id is passed; the previous id is not included.
        /// </summary>
        public delegate void AliasDelegate(string newId);
        public event AliasDelegate? Alias;

        /// <summary>
        /// Sinks are interface references, so removeSink needs the same instance that was added.
        /// </summary>
        void addSink(IHostSeganalyticsSink sink);

        /// <summary>
        /// This removes the same instance given to addSink.
        /// </summary>
        void removeSink(IHostSeganalyticsSink sink);

        /// <summary>
        /// Initialize the Segantics Analytics
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool init();

        /// <summary>
        /// Clean 
        /// </summary>
        void clean();

        /// <summary>
        /// trackName
        /// </summary>
        void trackName(string eventName);

        /// <summary>
        /// trackPropert
        /// </summary>
        void trackProperty(string eventName, Dictionary<string, string> properties);

        /// <summary>
        /// trackTypeName
        /// </summary>
        void trackTypeName(EHostSeganalyticsType hostSeganalyticsType);

        /// <summary>
        /// trackTypeProperty
        /// </summary>
        void trackTypeProperty(EHostSeganalyticsType hostSeganalyticsType, Dictionary<string, string> properties);

        /// <summary>
        /// trackUserTraits
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="traits"></param>
        void trackUserTraits(string identity, Dictionary<string, string> traits);

        /// <summary>
        /// screen
        /// </summary>
        /// <param name="name"></param>
        void screen(string name);

        /// <summary>
        /// screenWithProperties
        /// </summary>
        /// <param name="name"></param>
        /// <param name="properties"></param>
        void screenWithProperties(string name, Dictionary<string, string> properties);

        /// <summary>
        /// Flush
        /// </summary>
        void flush();


        /// <summary>
        /// reset
        /// </summary>
        void reset();

        /// <summary>
        /// This is the method form of the FlushAndReset event and takes no arguments.
        /// </summary>
        void flushAndReset();
    }
}
