/*
 * Snapshot of a meeting's main and sub stage, its id and type, and an integer error code.
 */
using System;
using System.Runtime;

namespace Ixvalin {
  public interface IMeetingStage
  {
    EAppMainStage getMainStage();
    EAppSubStage getSubStage();
    String getMeetingId();
    ERseMeetingType getMeetingType();
    int getErrorCode();
  }
}
