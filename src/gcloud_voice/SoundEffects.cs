namespace gcloud_voice
{
    public enum SoundEffects
    {
        /// <summary>
        /// GVSE_NO_EFFECT is 9, not 0. A zero value selects the church reverb, so clearing effects
        /// needs the explicit member.
        /// </summary>
        GVSE_REVB_CHURCH = 0,	/*教堂的混响效果，间隔-19.438ms, 衰减-23.8401dB*/
        GVSE_REVB_THEATER = 1,	/*礼堂的混响效果，间隔-11.1918ms, 衰减-23.8213dB*/
        GVSE_HELL = 2,			/*地狱音效*/
        GVSE_ROBOT_1 = 3,		/*机器人音效*/
        GVSE_MALE_TO_FEMALE = 4,/*男转女音效*/
        GVSE_FEMALE_TO_MALE = 5,/*女转男音效*/
        GVSE_DRUNK = 6,         /*醉酒效果*/
        GVSE_PAPI_JIANG = 7,	/*姜老师联动特效*/
        GVSE_SQUIRREL = 8,		/*松鼠版效果*/
        GVSE_NO_EFFECT = 9      /*无效果*/
    };
}
