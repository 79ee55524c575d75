/*
 * Callbacks for a changed flag key, an exchanged feature list, and public or user flags becoming
 * ready.
 */
using System;
using System.Runtime;

namespace Ixvalin {
  public interface IRoomsFeatureFlagControllerDelegate
  {

    void onFeatureToggleChanged( String key);

    void onExchangedFeatureList();

    void onPublicFeatureFlagReady();

    void onUserFeatureFlagReady();
  }
}
