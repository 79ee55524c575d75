/*
 * Keeps one feature-flag entity per registered feature code and refreshes those flags from the
 * application view model. The constructor registers three codes, OnInit subscribes to the view
 * model's OnExchangedFeatureList event, and OnClean unsubscribes. On that event, or when
 * UpdateFeaturCode is called, each registered code is checked again and any changed flag is
 * logged. The public properties index the dictionary directly, so they only work for codes added
 * in the constructor.
 */
using DranoNex.ViewModels;
using System;
using System.Collections.Generic;
using Ixvalin;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Services;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Services
{
    public class FeatureCompatibleService : ServiceBase
    {
        /// <summary>
        /// These strings are both the dictionary keys and the argument passed to
        /// isFeatureCompatible. A new code needs an AddFeatureCode call in the constructor before
        /// any property can read it.
        /// </summary>
        public const string FC_NEXT_GEN_EMOJI = "0664";
        public const string FC_MULTIPLE_UPCOMING = "0673";
        public const string FC_LARGE_MEETING_MAX_CAPACITY = "0674";
        /// <summary>
        /// Read from the singleton Instance on every access, so subscribing and unsubscribing act
        /// on whatever Instance returns at that moment.
        /// </summary>
        private UIRoomApplicationViewModel RoomsApplicationViewModel => UIRoomApplicationViewModel.Instance;
        public override string KeyWord => $"[FeatureCode]{TypeName}<{HashCode}>";

        /// <summary>
        /// Each property returns the same entity object every time, so a caller holding it sees
        /// later SetValue changes. The indexer throws KeyNotFoundException for an unregistered
        /// code.
        /// </summary>
        public RoomsFeatureFlagEntity IsSupportNextGenEmoji => featureCodeValueDictionary[FC_NEXT_GEN_EMOJI];
        public RoomsFeatureFlagEntity IsSupportMultipleUpcoming => featureCodeValueDictionary[FC_MULTIPLE_UPCOMING];
        public RoomsFeatureFlagEntity IsSupportLargeMeetingMaxCapacity => featureCodeValueDictionary[FC_LARGE_MEETING_MAX_CAPACITY];

        /// <summary>
        /// Filled only in the constructor and never changed afterwards, so the loop in
        /// OnExchangedFeatureList can enumerate it without a collection-modified error.
        /// </summary>
        private readonly Dictionary<string, RoomsFeatureFlagEntity> featureCodeValueDictionary = new Dictionary<string, RoomsFeatureFlagEntity>();

        public FeatureCompatibleService()
        {
            AddFeatureCode(FC_NEXT_GEN_EMOJI);
            AddFeatureCode(FC_MULTIPLE_UPCOMING);
            AddFeatureCode(FC_LARGE_MEETING_MAX_CAPACITY);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            RoomsApplicationViewModel.OnExchangedFeatureList += OnExchangedFeatureList;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsApplicationViewModel.OnExchangedFeatureList -= OnExchangedFeatureList;
        }

        private void OnExchangedFeatureList()
        {
            foreach (var featureCode in featureCodeValueDictionary)
            {
                var featureCodeStr = featureCode.Key;
                var featureEntity = featureCode.Value;

                var isCompatible = RoomsApplicationViewModel.isFeatureCompatible(featureCodeStr);
                var originalValue = featureEntity.Value;

                // A transition is logged only when SetValue returns true. The old value is
                // captured first so the log line can show old=>new.
                if (featureEntity.SetValue(new LogTransInfo(), isCompatible))
                {
                    LogInfo($"End,{featureCodeStr},{originalValue}=>{featureEntity.Value}");
                }
            }
        }

        /// <summary>
        /// Forces the same refresh as the event without waiting for it, under a child log
        /// transaction.
        /// </summary>
        public void UpdateFeaturCode(LogTransInfo logTransInfo)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);

            LogInfo("Start", logTrans);
            OnExchangedFeatureList();
            LogInfo("End", logTrans);
        }

        private void AddFeatureCode(string featureCode)
        {
            // Dictionary.Add throws ArgumentException if the same code is registered twice.
            featureCodeValueDictionary.Add(featureCode, new RoomsFeatureFlagEntity(featureCode));
        }
    }
}
