namespace RoomsHost.Common.Helper
{
    //Keep consistent with ValleFen/ValleFen.h
    public enum ValleFenError
    {
        /// <summary>
        /// The values must match the native header in order, so members are neither reordered nor
        /// removed.
        /// </summary>
        PLAY_ERROR_DEFAULT = 0,                         //默认值
        PLAY_ERROR_403,                                 //403禁止访问错误
        PLAY_ERROR_OTHER,                               //其他错误
        PLAY_ERROR_MAX,
        // Names used by 004 (new members first, then names for existing values).
        PLAYER_401,
        PLAYER_403 = PLAY_ERROR_403,
    }
}
