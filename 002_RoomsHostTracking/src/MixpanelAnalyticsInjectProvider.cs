/*
 * Collects analytics calls from the IAnalyticsProvider interface, packs each one into a
 * RoomsTrackingMessage and hands it to a MessageProcessor. That processor's handler,
 * HandleTrackingMessage, dispatches each message by TrackType to a Do* method that calls
 * MixpanelClient. The public entry points go through an On* method, which checks IsTrackingEnabled
 * before enqueueing. Super properties, reset state and the distinct id live in the shared
 * MixpanelDataProvider. The constructor does not build the Mixpanel client: UpdateEnv creates it
 * with the production or test token, and CheckAndInitMixpanelClient calls UpdateEnv when a message
 * is handled and the client is still null.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Extension;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace RoomsHost.Tracking
{
    /// <summary>
    /// Mixpanel analytics provider that queues track, screen, identify, group and alias calls and
    /// sends them from MessageProcessor's handler. Calls made before the lifecycle state is
    /// Inited are logged and dropped.
    /// </summary>
    public class MixpanelAnalyticsInjectProvider : RoomsLifecycleClass, Ixvalin.IAnalyticsProvider
    {
        #region ---Private Fields---
        /// <summary>
        /// Created once in the constructor; every On* method enqueues here and OnFlush flushes it.
        /// </summary>
        private MessageProcessor<RoomsTrackingMessage> _messageProcessor;
        /// <summary>
        /// Stays null after construction until UpdateEnv runs, either called directly or through
        /// CheckAndInitMixpanelClient. The Do* methods use ?. so a null client makes a send a no-op
        /// rather than an exception.
        /// </summary>
        private MixpanelClient _mixpanelClient;

        /// <summary>
        /// Read only by IsTrackingEnabled, together with the lifecycle state.
        /// </summary>
        private bool _enable = true;
        #endregion

        #region --Properties---
        /// <summary>
        /// Shared state read when messages are handled, not when they are enqueued: distinct id,
        /// anonymous id and super properties. Replacing this instance changes what later handled
        /// messages attach.
        /// </summary>
        public MixpanelDataProvider MixpanelData { get; set; }
        #endregion

        #region --Methods---
        public MixpanelAnalyticsInjectProvider()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start constructor", logTransInfo);

            // MixpanelConfig.Global is process-wide, so these settings apply to every
            // MixpanelClient, including each one UpdateEnv creates later. Only the message text of
            // a Mixpanel error reaches LogMixpanelErrors' log line.
            MixpanelConfig.Global.ErrorLogFn = LogMixpanelErrors;

            // The request IP is ignored, so Mixpanel does not derive location from the sender's
            // address.
            MixpanelConfig.Global.IpAddressHandling = MixpanelIpAddressHandling.IgnoreRequestIp;

            // Mixpanel payloads are serialized with System.Text.Json using default options.
            MixpanelConfig.Global.SerializeJsonFn = (obj) => JsonSerializer.Serialize(obj);

            MixpanelData = new MixpanelDataProvider();

            //init MessageProcessor
            _messageProcessor = new MessageProcessor<RoomsTrackingMessage>(HandleTrackingMessage);

            LogInfo("End constructor", logTransInfo);
        }

        public void UpdateEnv(LogTransInfo logTransInfo)
        {
            // A new LogTransInfo is built from the caller's one, so these log lines carry their
            // own info derived from the caller's.
            logTransInfo = new LogTransInfo(logTransInfo);

            LogInfo($"Start", logTransInfo);

            // The token is chosen on each call, so calling UpdateEnv again after the environment
            // flag changes replaces the client with one for the other token.
            if (RoomsHostManagerService.IsProduction)
            {
                LogInfo($"init Production", logTransInfo);
                _mixpanelClient = null;
                _mixpanelClient = new MixpanelClient(RoomsHostManagerService.MixpanelProductionToken);
            }
            else
            {
                //Mixpanel Dev token
                LogInfo($"init Dev", logTransInfo);
                _mixpanelClient = null;
                _mixpanelClient = new MixpanelClient(RoomsHostManagerService.MixpanelTestToken);
            }

            LogInfo($"End", logTransInfo);
        }

        #endregion

        #region ---IAnalyticsProvider Implementation---
        public void alias(string newId)
        {
            OnAlias(newId);
        }

        public void flush()
        {
            OnFlush();
        }

        /// <summary>
        /// Group Specified Properties
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="traits"></param>
        public void group(string groupId, Dictionary<string, string> traits)
        {
            OnGroupWithTraits(groupId, traits);
        }

        /// <summary>
        /// Identity Specified Properties
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="traits"></param>
        public void identify(string identity, Dictionary<string, string> traits)
        {
            OnIdentifyWithTraits(identity, traits);
        }

        /// <summary>
        /// Not gated by IsTrackingEnabled and does not touch messages already queued; only
        /// MixpanelData is reset, so queued messages use the reset state when they are handled.
        /// </summary>
        public void reset()
        {
            LogInfo("Start, reset called", "reset");

            MixpanelData.Reset();

            LogInfo("End", "reset");
        }

        /// <summary>
        /// Record Screen Properties
        /// </summary>
        /// <param name="name"></param>
        /// <param name="properties"></param>
        public void screen(string name, Dictionary<string, string> properties)
        {
            OnScreenWithProperties(name, properties);
        }

        /// <summary>
        /// Timing Track Properties
        /// </summary>
        /// <param name="name"></param>
        /// <param name="properties"></param>
        public void track(string name, Dictionary<string, string> properties)
        {
            OnTrackProperty(name, properties);
        }

        /// <summary>
        /// Register a property which is to be sent with every event
        /// </summary>
        /// <param name="properties"></param>
        public void registerSuperProperties(Dictionary<string, string> properties)
        {
            // A null or empty dictionary is logged as a warning and ignored, so existing super
            // properties are kept.
            if (properties == null || properties.Count == 0)
            {
                Log.Instance.Warn($"registerSuperProperties failed! properties is null or empty", nameof(registerSuperProperties));
                return;
            }

            LogInfo($"Start, new register count:{properties.Count}", nameof(registerSuperProperties));

            // Keys already present are overwritten, so a repeated key keeps the last value. Like
            // unregisterSuperProperty, this is not gated by the lifecycle state.
            foreach (var item in properties)
            {
                MixpanelData.AddOrUpdateSuperProperty(item.Key, item.Value);
            }

            LogInfo($"End", nameof(registerSuperProperties));
        }

        /// <summary>
        /// Unregister a property which is to be sent with every event, using the key
        /// </summary>
        /// <param name="key"></param>
        public void unregisterSuperProperty(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Log.Instance.Warn($"unregisterSuperProperty failed! key is null or empty", nameof(unregisterSuperProperty));
                return;
            }

            LogInfo("Start, key:" + key, nameof(unregisterSuperProperty));

            // Takes effect for messages handled after this call, because properties are attached
            // at handling time.
            MixpanelData.RemoveSuperProperty(key);

            LogInfo("End, key:" + key, nameof(unregisterSuperProperty));
        }

        private void LogMixpanelErrors(string message, Exception exception)
        {
            LogInfo("Error: " + message, nameof(LogMixpanelErrors));
        }

        #endregion

        #region ---Internal Methods---

        private void OnFlush()
        {
            LogInfo("Start", nameof(OnFlush));

            // The argument 2 is passed through to MessageProcessor.Flush unchanged.
            _messageProcessor.Flush(2);

            LogInfo("End", nameof(OnFlush));
        }

        private void OnTrackProperty(string eventName, Dictionary<string, string> properties)
        {
            // This info travels with the message as TransToken, so the log lines written when the
            // message is handled can be tied to this call.
            var logTransInfo = new LogTransInfo();
            LogInfo("Start, eventName:" + eventName, logTransInfo);

            if (!IsTrackingEnabled(logTransInfo)) return;

            _messageProcessor.EnqueueMessage(new RoomsTrackingMessage()
            {
                TrackType = TrackType.Track,
                Content = eventName,
                Properties = properties.ConvertToObjectDict(),
                TransToken = logTransInfo
            });

            LogInfo("End, eventName:" + eventName, logTransInfo);
        }

        private void OnScreenWithProperties(string name, Dictionary<string, string> properties)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start, name:" + name, logTransInfo);

            if (!IsTrackingEnabled(logTransInfo)) return;

            _messageProcessor.EnqueueMessage(new RoomsTrackingMessage()
            {
                TrackType = TrackType.Screen,
                Content = name,
                Properties = properties.ConvertToObjectDict(),
                TransToken = logTransInfo
            });

            LogInfo("End, name:" + name, logTransInfo);

        }
        private void OnGroupWithTraits(string groupid, Dictionary<string, string> traits)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start, groupid:" + groupid, logTransInfo);

            if (!IsTrackingEnabled(logTransInfo)) return;

            _messageProcessor.EnqueueMessage(new RoomsTrackingMessage()
            {
                TrackType = TrackType.Group,
                Content = groupid,
                Properties = traits.ConvertToObjectDict(),
                TransToken = logTransInfo
            });

            LogInfo("End, groupid:" + groupid, logTransInfo);
        }

        private void OnIdentifyWithTraits(string identity, Dictionary<string, string> traits)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start, identity:" + identity, logTransInfo);

            // Runs before the enabled check, so the distinct id is updated even when the message
            // itself is dropped because tracking is not Inited.
            MixpanelData.SetDistinctId(identity);

            if (!IsTrackingEnabled(logTransInfo)) return;

            _messageProcessor.EnqueueMessage(new RoomsTrackingMessage()
            {
                TrackType = TrackType.Identify,
                Content = identity,
                Properties = traits.ConvertToObjectDict(),
                TransToken = logTransInfo
            });

            LogInfo("End, identity:" + identity, logTransInfo);
        }

        private void OnAlias(string newId)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start, newId:" + newId, logTransInfo);

            if (!IsTrackingEnabled(logTransInfo)) return;

            // Alias messages carry no Properties, so Properties stays null. DoAlias never reads
            // it.
            _messageProcessor.EnqueueMessage(new RoomsTrackingMessage()
            {
                TrackType = TrackType.Alias,
                Content = newId,
                TransToken = logTransInfo
            });

            LogInfo("End, newId:" + newId, logTransInfo);

        }
        #endregion

        #region ---Private Methods---
        /// <summary>
        /// Both conditions must hold: the lifecycle state is Inited and _enable is true.
        /// _enable starts true and is not changed in this class.
        /// </summary>
        private bool IsTrackingEnabled(LogTransInfo logTransInfo)
        {
            // The state is set by the RoomsLifecycleClass base, since the lifecycle hooks in this
            // class are empty.
            if (LifecycleState != LifecycleState.Inited)
            {
                LogInfo("Return! Tracking is not Initialized", logTransInfo);
                return false;
            }

            if (!_enable)
            {
                LogInfo("Return! Tracking is disabled", logTransInfo);
                return false;
            }

            return true;
        }

        private void HandleTrackingMessage(RoomsTrackingMessage message)
        {
            // Content means something different per type: the new alias id, the identity, the
            // group id, the screen name or the event name.
            switch (message.TrackType)
            {
                case TrackType.Alias:
                    DoAlias(message.Content, message.TransToken);
                    break;
                case TrackType.Identify:
                    DoIdentify(message.Content, message.Properties, message.TransToken);
                    break;
                case TrackType.Group:
                    DoGroup(message.Content, message.Properties, message.TransToken);
                    break;
                case TrackType.Screen:
                    DoScreen(message.Content, message.Properties, message.TransToken);
                    break;
                case TrackType.Track:
                    DoTrack(message.Content, message.Properties, message.TransToken);
                    break;
                // A TrackType with no case here is logged as a warning and the message is dropped
                // without sending.
                default:
                    Log.Instance.Warn($"HandleTrackingMessage! Unhandled TrackType:{message.TrackType}", "HandleTrackingMessage");
                    break;
            }
        }

        private void DoAlias(string newId, LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            // Each Do* method calls this before sending, so the first handled message creates the
            // client if UpdateEnv was never called.
            CheckAndInitMixpanelClient(logTransInfo);

            LogInfo($"Start, newId:{newId}", logTransInfo);

            // Both ids are read at handling time, so the existing id is whatever DistinctId holds
            // when this message runs, which is not necessarily its value when alias was called.
            _mixpanelClient?.AliasAsync(MixpanelData.DistinctId, newId, "#identity-create-alias");

            LogInfo($"End, newId:{newId}", logTransInfo);
        }
        public void DoGroup(string groupId, ConcurrentDictionary<string, object> traits, LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            CheckAndInitMixpanelClient(logTransInfo);

            LogInfo($"Start, groupId:{groupId}", logTransInfo);

            // The enqueued traits are combined with the shared MixpanelData, so values such as
            // super properties reflect the state at handling time.
            var properties = traits.AttachMixpanelBaseData(MixpanelData);

            // Every group call is sent under the fixed group key "rcAccountId", with groupId as
            // that key's value.
            var group_key = "rcAccountId";
            _mixpanelClient?.GroupAsync(group_key, groupId, properties, "#group-set");

            LogInfo($"End, groupId:{groupId}", logTransInfo);
        }
        private void DoIdentify(string identity, ConcurrentDictionary<string, object> traits, LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            CheckAndInitMixpanelClient(logTransInfo);

            LogInfo($"Start, identity:{identity}", logTransInfo);
            var properties = traits.AttachMixpanelBaseData(MixpanelData);

            // Uses MixpanelData.DistinctId instead of the identity in the message; the identity
            // parameter only appears in logs. If identify is called twice before the first message
            // is handled, both sends use the second id.
            _mixpanelClient?.IdentifyAsync(MixpanelData.DistinctId, MixpanelData.AnonymousId, properties);

            // The same attached properties are sent twice: once with the identify call and once as
            // a people profile update for the distinct id.
            _mixpanelClient?.PeopleSetAsync(MixpanelData.DistinctId, properties);

            LogInfo($"End, identity:{identity}", logTransInfo);

        }
        private void DoScreen(string name, ConcurrentDictionary<string, object> properties, LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            CheckAndInitMixpanelClient(logTransInfo);

            LogInfo($"Start, name:{name}", logTransInfo);
            var updatedTraits = properties.AttachMixpanelBaseData(MixpanelData);

            // Runs after the base data is attached, so a meetingType that comes from the attached
            // data is also checked.
            CheckWhitelistEvent(name, updatedTraits);

            _mixpanelClient?.ScreenAsync(name, updatedTraits);

            LogInfo($"End, eventName:{name}", logTransInfo);
        }

        private void DoTrack(string eventName, ConcurrentDictionary<string, object> properties, LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            CheckAndInitMixpanelClient(logTransInfo);

            LogInfo($"Start, eventName:{eventName}", logTransInfo);
            // CheckWhitelistEvent may add keys to this dictionary in place before it is sent,
            // which is why the result of AttachMixpanelBaseData is held in a variable.
            var updatedTraits = properties.AttachMixpanelBaseData(MixpanelData);

            CheckWhitelistEvent(eventName, updatedTraits);

            _mixpanelClient?.TrackAsync(eventName, updatedTraits);

            LogInfo($"End, eventName:{eventName}", logTransInfo);
        }

        /// <summary>
        /// Adds meetingFullId and sessionID in place. This only happens when all of these hold:
        /// there is a last call id, the event is in MeetingFullIdWhiteList, and meetingType is a
        /// string equal to "BELDAVO" in any case. In every other case the properties are left
        /// unchanged.
        /// </summary>
        private void CheckWhitelistEvent(string eventName, ConcurrentDictionary<string, object> properties)
        {
            // update meeting fullid and sessionID
            var meetingFullId = CommonServiceCenter.ApplicationService.LastBeldavoCallId;
            // The negated OR means all three must hold: a last call id is present, the event name
            // is non-empty, and the event is in the whitelist.
            if (!(string.IsNullOrEmpty(meetingFullId) || string.IsNullOrEmpty(eventName) || !TrackingConst.MeetingFullIdWhiteList.Contains(eventName)))
            {
                if (properties.TryGetValue("meetingType", out object r_value))
                {
                    // A non-string meetingType, or one with other text, leaves the properties
                    // unchanged. Example: event in the whitelist, meetingType "beldavo" and last
                    // call id "x1" adds meetingFullId "x1" plus a sessionID.
                    if (r_value is string meetingType && meetingType.Equals("BELDAVO", StringComparison.OrdinalIgnoreCase))
                    {
                        properties.AddValue("meetingFullId", meetingFullId);

                        // Events listed in MeetingLastSessionList take LastSessionId; all other
                        // whitelisted events take CurrentSessionId.
                        var sessionID = TrackingConst.MeetingLastSessionList.Contains(eventName) ? CommonServiceCenter.ApplicationService.LastSessionId : CommonServiceCenter.ApplicationService.CurrentSessionId;
                        properties.AddValue("sessionID", sessionID);
                    }
                }
            }
        }

        private void CheckAndInitMixpanelClient(LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            // Only a null client triggers UpdateEnv, so an existing client is kept even if the
            // environment flag has changed since it was created.
            if (_mixpanelClient is null)
            {
                LogInfo("MixpanelClient is null, re-initializing...", logTransInfo);
                UpdateEnv(logTransInfo);
            }
        }

        #endregion

        #region ---RoomsLifecycleClass functions---
        /// <summary>
        /// All lifecycle hooks are empty, so initialising and cleaning up only move the base class
        /// state. Cleaning keeps the client, the queue and MixpanelData.
        /// </summary>
        protected override void BeforeOnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void AfterOnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }

        protected override void AfterOnClean(LogTransInfo logTransInfo)
        {
        }

        #endregion


    }


    #region ---RoomsTrackingMessage class---
    /// <summary>
    /// One queued analytics call. TrackType selects the Do* method, Content holds that method's
    /// main string, and TransToken links the logs of the call to those of its handling.
    /// </summary>
    public class RoomsTrackingMessage
    {
        public TrackType TrackType { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// Null for alias messages. For the other types it is the converted caller dictionary, and
        /// DoTrack and DoScreen may add keys to it.
        /// </summary>
        public ConcurrentDictionary<string, object> Properties { get; set; }
        public LogTransInfo TransToken { get; set; }
    }
    #endregion
}
