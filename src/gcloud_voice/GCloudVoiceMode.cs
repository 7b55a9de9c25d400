namespace gcloud_voice
{
    public enum GCloudVoiceMode
    {
        /// <summary>
        /// Zero is RealTime, the default mode.
        /// </summary>
        RealTime = 0,		/**< 实时模式 */
        Messages = 1,			/**< 语音消息 */
        Translation	= 2,	/**< 语音转文本 */
		RSTT = 3, /**< 识别+翻译模式 */
		HIGHQUALITY = 4, /**< 高音质模式*/
    };
}
