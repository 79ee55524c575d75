using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
/**
 * @brief 加入Webinar错误原因.
 */
public enum EWebinarError
{
    /**成功 */
    WEBINAR_ERROR_NONE = 0,
    /**URL不正确或者会议不存在*/
    WEBINAR_ERROR_INVALID_URL = 1,
    /**会议过时/已结束*/
    WEBINAR_ERROR_ENDED = 2,
    /**会议受限*/
    WEBINAR_ERROR_RESTRICT = 3,
    /**容量已满(io listener max limit) */
    WEBINAR_ERROR_CAPACITY_FULL = 4,
    /**服务器错误*/
    WEBINAR_ERROR_SERVER_ERROR = 5,
    /**主持人锁定会议房间*/
    WEBINAR_ERROR_HOST_LOCK_WEBINAR = 6,
    /**用户尝试用不支持的角色加入会议 */
    WEBINAR_ERROR_ROLE_NOT_SUPPORT = 7,
    /**邮箱不匹配(可能是嘉宾邮箱与Zoom账号邮箱不一致) */
    WEBINAR_ERROR_EMAIL_NOT_MATCH = 8,
    /**观众需要登录Zoom账号才能加入*/
    WEBINAR_ERROR_ATTENDEE_NEED_SIGN_IN = 9,
    /**嘉宾需要登录Zoom账号才能加入*/
    WEBINAR_ERROR_PANELIST_NEED_SIGN_IN = 10,
    /**密码错误*/
    WEBINAR_ERROR_PASSWORD_ERROR = 11,
    /**已加入同一webinar的其他session*/
    WEBINAR_ERROR_EXPIRED = 12,
    /** 观众邮箱不在白名单中 */
    WEBINAR_ERROR_RESTRICT_EMAIL_INVALID = 13,
    /** 使用了其他受限的登记链接或者投票链接 */
    WEBINAR_ERROR_RESTRICT_USE_OTHER_LINK = 14,
}
}
