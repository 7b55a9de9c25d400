// Stand-in for the Tencent GCloud Voice engine (gcloud_voice): a local voice service and microphone: one team room at a time, mic and speaker state kept inside it, completions reported on Poll. Error codes are the ints of gcloud_voice.GCloudVoiceErr (declared in src/).
using System.Collections.Generic;

namespace gcloud_voice
{
    public static class GCloudVoice
    {
        private static IGCloudVoice engine;

        public static IGCloudVoice GetEngine()
        {
            if (engine == null)
            {
                engine = new IGCloudVoice();
            }
            return engine;
        }
    }

    public class IGCloudVoice
    {
        public enum GCloudVoiceCompleteCode
        {
            GV_ON_JOINROOM_SUCC = 1,
            GV_ON_QUITROOM_SUCC = 6
        }

        public delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        public delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        public event JoinRoomCompleteHandler OnJoinRoomComplete;

        public event QuitRoomCompleteHandler OnQuitRoomComplete;

        // gcloud_voice.GCloudVoiceErr values
        private const int GCLOUD_VOICE_SUCC = 0;
        private const int GCLOUD_VOICE_NEED_SETAPPINFO = 0x1002;
        private const int GCLOUD_VOICE_NEED_INIT = 0x1009;
        private const int GCLOUD_VOICE_REALTIME_STATE_ERR = 0x2001;
        private const int GCLOUD_VOICE_QUIT_ROOMNAME_ERR = 0x2003;
        private const int GCLOUD_VOICE_INTERNAL_USED = 0x5003;

        private string appId;
        private bool inited;
        private string room;
        private bool micOpen;
        private bool speakerOpen;

        /// <summary>
        /// Completions waiting for the next Poll: join (true) or quit (false), with the room name.
        /// </summary>
        private readonly Queue<KeyValuePair<bool, string>> completions = new Queue<KeyValuePair<bool, string>>();

        internal IGCloudVoice()
        {
        }

        public int SetAppInfo(string appID, string appKey, string openID)
        {
            appId = appID;
            return GCLOUD_VOICE_SUCC;
        }

        public int Init()
        {
            if (appId == null)
            {
                return GCLOUD_VOICE_NEED_SETAPPINFO;
            }
            inited = true;
            return GCLOUD_VOICE_SUCC;
        }

        /// <summary>
        /// Enters the room at once; OnJoinRoomComplete follows on the next Poll. Only one room at
        /// a time.
        /// </summary>
        public int JoinTeamRoom(string roomName, int msTimeout)
        {
            if (!inited)
            {
                return appId == null ? GCLOUD_VOICE_NEED_SETAPPINFO : GCLOUD_VOICE_NEED_INIT;
            }
            if (room != null)
            {
                return GCLOUD_VOICE_INTERNAL_USED;
            }
            room = roomName;
            completions.Enqueue(new KeyValuePair<bool, string>(true, roomName));
            return GCLOUD_VOICE_SUCC;
        }

        /// <summary>
        /// Leaves the room at once, closing mic and speaker; OnQuitRoomComplete follows on the
        /// next Poll.
        /// </summary>
        public int QuitRoom(string roomName, int msTimeout)
        {
            if (!inited)
            {
                return GCLOUD_VOICE_NEED_INIT;
            }
            if (room == null || room != roomName)
            {
                return GCLOUD_VOICE_QUIT_ROOMNAME_ERR;
            }
            room = null;
            micOpen = false;
            speakerOpen = false;
            completions.Enqueue(new KeyValuePair<bool, string>(false, roomName));
            return GCLOUD_VOICE_SUCC;
        }

        public int OpenMic()
        {
            if (room == null)
            {
                return GCLOUD_VOICE_REALTIME_STATE_ERR;
            }
            micOpen = true;
            return GCLOUD_VOICE_SUCC;
        }

        public int CloseMic()
        {
            if (room == null)
            {
                return GCLOUD_VOICE_REALTIME_STATE_ERR;
            }
            micOpen = false;
            return GCLOUD_VOICE_SUCC;
        }

        public int OpenSpeaker()
        {
            if (room == null)
            {
                return GCLOUD_VOICE_REALTIME_STATE_ERR;
            }
            speakerOpen = true;
            return GCLOUD_VOICE_SUCC;
        }

        public int CloseSpeaker()
        {
            if (room == null)
            {
                return GCLOUD_VOICE_REALTIME_STATE_ERR;
            }
            speakerOpen = false;
            return GCLOUD_VOICE_SUCC;
        }

        /// <summary>
        /// 1 when the mic is open, else 0.
        /// </summary>
        public int GetMicState()
        {
            return micOpen ? 1 : 0;
        }

        /// <summary>
        /// 1 when the speaker is open, else 0.
        /// </summary>
        public int GetSpeakerState()
        {
            return speakerOpen ? 1 : 0;
        }

        /// <summary>
        /// Reports the waiting completions. This one member is alone in the room, so memberID is
        /// always 0.
        /// </summary>
        public int Poll()
        {
            if (!inited)
            {
                return GCLOUD_VOICE_NEED_INIT;
            }
            while (completions.Count > 0)
            {
                KeyValuePair<bool, string> completion = completions.Dequeue();
                if (completion.Key)
                {
                    if (OnJoinRoomComplete != null)
                    {
                        OnJoinRoomComplete(GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, completion.Value, 0);
                    }
                }
                else
                {
                    if (OnQuitRoomComplete != null)
                    {
                        OnQuitRoomComplete(GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, completion.Value, 0);
                    }
                }
            }
            return GCLOUD_VOICE_SUCC;
        }
    }
}
