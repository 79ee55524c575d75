/*
 * Reaction counts: the count for one action, with or without the local user; every count keyed by
 * EReactionAction; and aggregated counts keyed by string.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IMeetingReactionModel
  {
    int getReactionCountByAction(EReactionAction action, [MarshalAs(UnmanagedType.U1)] bool includeMyself);
    Dictionary<EReactionAction, int> getAllReactionsCount();
    Dictionary<string, int> getAggregatedReactions();
  }
}
