namespace gcloud_voice
{
    public enum GCloudVoiceErr
    {
        /// <summary>
        /// Only success is 0. Codes are grouped by leading hex digit: 0x1xxx common, 0x2xxx
        /// realtime, 0x3xxx network, 0x5xxx internal, then 0x6001 and 0x7001.
        /// </summary>
        GCLOUD_VOICE_SUCC = 0,				/**< 操作成功 */

        /* Common error */
        GCLOUD_VOICE_PARAM_NULL = 0x1001,     /**< 参数为NULL */
        GCLOUD_VOICE_NEED_SETAPPINFO = 0x1002,/**< 没有设置app info */
        GCLOUD_VOICE_INIT_ERR = 0x1003,       /**< 引擎未初始化 */
        GCLOUD_VOICE_RECORDING_ERR = 0x1004,  /**< 录音设备故障 */

        GCLOUD_VOICE_POLL_BUFF_ERR = 0x1005,  /**< poll buf不够 */
        GCLOUD_VOICE_MODE_STATE_ERR = 0x1006, /**< 当前模式不能调用指定函数 */
        GCLOUD_VOICE_PARAM_INVALID = 0x1007,  /**< 无效参数 */
        /// <summary>
        /// This code carries no description; only the name identifies it.
        /// </summary>
        GCLOUD_VOICE_OPENFILE_ERR = 0x1008,

        GCLOUD_VOICE_NEED_INIT = 0x1009, /**< 需要初始化 */
        GCLOUD_VOICE_ENGINE_ERR = 0x100a, /**< 引擎错误 */
        GCLOUD_VOICE_POLL_MSG_PARSE_ERR = 0x100b, /**< 消息解析错误 */
        GCLOUD_VOICE_POLL_MSG_NO = 0x100c, /**< 消息列表为空 */

        /* Realtime error */
        GCLOUD_VOICE_REALTIME_STATE_ERR = 0x2001, /**< 实时模式错误 */
        GCLOUD_VOICE_JOIN_ERR = 0x2002,      /**< 加入房间失败 */
        GCLOUD_VOICE_QUIT_ROOMNAME_ERR = 0x2003, /**<退出房间失败 */
        GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR = 0x2004, /**< 打开麦失败 */

        /* Network error */
        GCLOUD_VOICE_AUTHKEY_ERR = 0x3001, /**< Authkey错误 */
        GCLOUD_VOICE_PATH_ACCESS_ERR = 0x3002, /**< 文件地址无效 */
        GCLOUD_VOICE_PERMISSION_MIC_ERR = 0x3003,  /**< 麦克风权限错误 */

        GCLOUD_VOICE_NEED_AUTHKEY = 0x3004,  /**< 需要authkey */
        GCLOUD_VOICE_UPLOAD_ERR = 0x3005,  /**< 上传文件失败 */
        GCLOUD_VOICE_HTTP_BUSY = 0x3006, /**< 文件传输请求排队满 */

        GCLOUD_VOICE_DOWNLOAD_ERR = 0x3007,  /**< 下载文件失败 */
        GCLOUD_VOICE_SPEAKER_ERR = 0x3008,     /**< 扬声器错误 */

        GCLOUD_VOICE_TVE_PLAYSOUND_ERR = 0x3009, /**< 操作音频失败 */
        /// <summary>
        /// Listed among the errors but named as a waiting step, so a non-zero result does not
        /// always mean failure.
        /// </summary>
        GCLOUD_VOICE_AUTHING = 0x300A, /**< 等待流程 */

        /* Internal error */
        GCLOUD_VOICE_INTERNAL_TVE_ERR = 0x5001, /**< TVE内部接口错误 */
        GCLOUD_VOICE_INTERNAL_VISIT_ERR = 0x5002, /**< 非法访问 */
        /// <summary>
        /// Returned for a repeated join.
        /// </summary>
        GCLOUD_VOICE_INTERNAL_USED = 0x5003, /**< 重复join */

        GCLOUD_VOICE_BADSERVER = 0x6001,   /**< 流转失败 */
        GCLOUD_VOICE_STTING = 0x7001,   /**< 连接识别服务器失败 */
    };
}
