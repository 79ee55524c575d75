/*
 * Describes a set of feature toggles, each with a name, a feature code and an on/off flag, built
 * on JsonBase.
 */
using RoomsHost.Utils;

namespace RoomsHost.ViewModels.DebugPanel {
    public class Local_feature : JsonBase<Local_feature> {
        public Feature_Toggles[] feature_toggles { get; set; }

        public class Feature_Toggles {
            public string name { get; set; }
            public string feature_code { get; set; }
            public bool on { get; set; }
        }
    }
}
