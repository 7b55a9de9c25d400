/*
 * Holds the signed-in user's sex, icon, id and name. A User is built from direct values, from a
 * '#'-separated string, or from an authorization result table.
 */
using System.Collections;

/// <summary>
/// 登录用户信息.
/// </summary>
public class User {
	private SexType sex;
	private string icon;
	private string id;
	private string name;

	public User (SexType sex, string icon, string id, string name) {
		this.sex = sex;
		this.icon = icon;
		this.id = id;
		this.name = name;
	}

	/// <summary>
	/// 解析以 # 分隔的用户信息.
	/// </summary>
	public User (string text) {
		// Index 0 is skipped and indexes 1–4 hold sex, icon, id and name, so "x#1#h#42#n" gives
		// male, icon "h", id "42" and name "n". Fewer than five parts throws
		// IndexOutOfRangeException.
		string[] parts = text.Split('#');
		// Only the exact string "1" means male; any other value means female.
		sex = parts[1].Equals("1") ? SexType.MALE : SexType.FEMALE;
		icon = parts[2];
		id = parts[3];
		name = parts[4];
	}

	/// <summary>
	/// 解析授权返回的用户信息.
	/// </summary>
	public User (Hashtable result) {
		// Icon is not set here and stays null. A missing key makes the Hashtable return null, and
		// ToString on that null throws NullReferenceException.
		id = result["openid"].ToString();
		name = result["nickname"].ToString();
		sex = result["sex"].ToString().Equals("1") ? SexType.MALE : SexType.FEMALE;
	}

	public SexType Sex {
		get {
			return sex;
		}
	}

	public string Icon {
		get {
			return icon;
		}
	}

	public string Id {
		get {
			return id;
		}
	}

	public string Name {
		get {
			return name;
		}
	}
}
