/*
 * Voice roles where ANCHOR is on stage and AUDIENCE listens, with values starting at 1.
 */
namespace gcloud_voice
{
    public enum GCloudVoiceRole
    {
        ANCHOR = 1,		//舞台上的角色
        AUDIENCE = 2,		//听众角色
    };
}
