namespace RoomsHost.Common.Helper
{
    //Keep consistent with ValleFen/ValleFen.h
    public enum ValleFenState
    {
        /// <summary>
        /// Numbered in the native order; comparisons between states depend on these values.
        /// </summary>
        MEDIA_PLAYER_IDLE = 0,                 //播放初始化
        MEDIA_PLAYER_INITIALZED,               //播放器初始化完成
        MEDIA_PLAYER_PREPARINIT,               //开始准备数据
        MEDIA_PLAYER_PREPARING,                //正在准备数据中
        MEDIA_PLAYER_PREPARED,                 //准备完成
        MEDIA_PLAYER_FIRST_FRAME_SHOW,         //第一帧画面已渲染到屏幕
        MEDIA_PLAYER_STARTED,                  //播放开始
        MEDIA_PLAYER_PAUSED,                   //播放暂停
        MEDIA_PLAYER_STOPED,                   //播放停止
        MEDIA_PLAYER_COMPLETION,               //播放结束
        MEDIA_PLAYER_LOADING,                    //缓冲缓慢
        /// <summary>
        /// READY marks that buffering is done, with no error.
        /// </summary>
        MEDIA_PLAYER_READY,                      //视频缓冲加载时停止且缓冲加载已结束也没有异常结束（用该状态判断视频缓冲已结束）
        MEDIA_PLAYER_ERROR,                      //视频播放失败
        /// <summary>
        /// MAX is a count, not a state.
        /// </summary>
        MEDIA_PLAYER_MAX,
        // Names used by 004 (new members first, then names for existing values).
        HTML_PLAYER_STREAMRECOVER,
        HTML_PLAYER_IS_READY = MEDIA_PLAYER_READY,
        HTML_PLAYER_STREAMERROR = MEDIA_PLAYER_ERROR,
    }
}
