/*
 * Holds fixed strings and server settings shared across the game. PrefsKey holds key names, and
 * Server holds a mutable host and port plus web URL helpers; setting IsDebug rewrites the host and
 * port for every later reader.
 */
using UnityEngine;

public class GameConstant {
	public static class PrefsKey {
		public const string LOGIN_TOKEN_KEY = "login_token_key";
		public const string LOGIN_TYPE_KEY = "login_type_key";
		public const string LOGIN_NAME_KEY = "login_name_key";
		public const string LOGIN_AUDIO_KEY = "login_audio_key";
		public const string LOGIN_BGM_KEY = "login_BGM_key";
	}

	public static class Server {
		public static string IP = "www.gameserver.example";
		public static int PORT = 8088;

		/// <summary>
		/// Write-only switch: true selects the LAN host and false the public host. PORT is 8088
		/// either way.
		/// </summary>
		public static bool IsDebug {
			set {
				if (value == true) {
					IP = "192.168.0.188";
					PORT = 8088;
				} else {
					IP = "www.gameserver.example";
					PORT = 8088;
				}
			}
		}
		public const string COMMON_LOGIC_KEY = "common_server_logic";

		/// <summary>
		/// The id is appended unescaped. For example, id "42" yields WEB_BASE_URL plus the fragment
		/// route ending in userId=42.
		/// </summary>
		public static string GetPersonalUrl (string id) {
			return WEB_BASE_URL + "index.html#/NetKillRing?userId=" + id;
		}
		public const string WEB_BASE_URL = "http://www.gameserver.example:8700/";
        public const int HEART_BEAT_REPEAT_TIME = 3000;
	}
}
