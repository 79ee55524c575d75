/*
 * Lists whiteboard sharing outcomes and states as one int-backed set. The first values pair
 * success and failure for opening, initializing, showing and closing; the later values name
 * sharing states.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public enum EWhiteboardSharingResult
{
  UNKNOWN_WHITEBOARD_STATE = 0,
  OPEN_WHITEBOARD_SERVER_SUCCESS = 1,
  /// <summary>
  /// Values after 1 are numbered implicitly, one more each, so inserting a member shifts every
  /// later number: here Normal is 11 and END is 21.
  /// </summary>
  OPEN_WHITEBOARD_SERVER_FAILED,
  INIT_WHITEBOARD_VIEWMODEL_SUCCESS,
  INIT_WHITEBOARD_VIEWMODEL_FAILED,
  OPEN_WEBVIEW_SUCCESS,
  OPEN_WEBVIEW_FAILED,
  CLOSE_WHITEBOARD_SUCCESS,
  CLOSE_WHITEBOARD_FAILED,
  OPEN_WHITEBOARD_BY_OTHER_PARTICIENT,
  CLOSE_WHITEBOARD_BY_OTHER_PARTICIENT,
  Normal,
  Local,
  Share,
  SharedByOther,
  Connecting,
  Connected,
  Inviting,
  Conflict,
  BeingDrag,
  Success,
  END,
}
}
