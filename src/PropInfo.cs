/*
 * Holds one item definition taken from a delimited table row. Parser fills most fields from a
 * string array, and GetString joins some of them back together with hyphens. ItemCount and ShopId
 * are never set by Parser and change only through their setters.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系统里道具类.
/// </summary>
public class PropInfo {

	/// <summary>
	/// id
	/// </summary>
	private string id;

	/// <summary>
	/// 道具名称
	/// </summary>
	private string name;

	/// <summary>
	/// 道具类型
	/// </summary>
	private PropType type;

	/// <summary>
	/// 角色类型
	/// </summary>
	private RoleType role;

	/// <summary>
	/// 是否能够被使用
	/// </summary>
	private CanUse canUse;

	/// <summary>
	/// 原价
	/// </summary>
	private int price;

	/// <summary>
	/// 时长
	/// </summary>
	private int timeLimit;

	/// <summary>
	/// 道具图标
	/// </summary>
	private string icon;

	/// <summary>
	/// 特效id
	/// </summary>
	private string effects;

	/// <summary>
	/// 描述
	/// </summary>
	private string des;

	/// <summary>
	/// 特效编码
	/// </summary>
	private int effect;

	//增加的数量
	private int itemCount;

	//兑换码道具ID
	private int shopId;

	/// <summary>
	/// Every field keeps its default (null or 0) until Parser or the setters assign it.
	/// </summary>
	public PropInfo () {}

	public string Id {
		get {
			return id;
		}

		set {
			id = value;
		}
	}

	public string Name {
		get {
			return name;
		}

		set {
			name = value;
		}
	}

	public PropType Type {
		get {
			return type;
		}

		set {
			type = value;
		}
	}

	public RoleType Role {
		get {
			return role;
		}

		set {
			role = value;
		}
	}

	public CanUse CanUse {
		get {
			return canUse;
		}

		set {
			canUse = value;
		}
	}

	public int Price {
		get {
			return price;
		}

		set {
			price = value;
		}
	}

	public int TimeLimit {
		get {
			return timeLimit;
		}

		set {
			timeLimit = value;
		}
	}

	public string Icon {
		get {
			return icon;
		}

		set {
			icon = value;
		}
	}

	public string Effects {
		get {
			return effects;
		}

		set {
			effects = value;
		}
	}

	public string Des {
		get {
			return des;
		}

		set {
			des = value;
		}
	}
		
	public int Effect {
		get {
			return effect;
		}

		set {
			effect = value;
		}
	}

	public int ItemCount {
		get {
			return itemCount;
		}

		set {
			itemCount = value;
		}
	}

	public int ShopId {
		get {
			return shopId;
		}

		set {
			shopId = value;
		}
	}

	/// <summary>
	/// 获得字符串信息，返回表格中的文件
	/// </summary>
	/// <returns>The string.</returns>
	public string GetString () {
		// Joins id, name, type, role, canUse, price, timeLimit and des with "-". Icon, effects,
		// effect, itemCount and shopId are left out. Enum fields are written with their ToString
		// text.
		return id + "-" + name + "-" + type + "-" + role + "-" + canUse + "-" + price + "-" + timeLimit + "-" + des;
	}

	/// <summary>
	/// 解析数据
	/// </summary>
	/// <param name="array">Array.</param>
	public void Parser (string[] array) {
		// Needs at least 11 entries in column order; a shorter array throws
		// IndexOutOfRangeException. A non-numeric entry at index 2–6 or 10 makes int.Parse throw
		// FormatException, and numbers are cast to the enums without a range check.
		id = array[0];
		name = array[1];
		type = (PropType)int.Parse(array[2]);
		role = (RoleType)int.Parse(array[3]);
		canUse = (CanUse)int.Parse(array[4]);
		price = int.Parse(array[5]);
		timeLimit = int.Parse(array[6]);
		// Columns 7 to 9 are stored as raw strings with no trimming or validation.
		icon = array[7];
		effects = array[8];
		des = array[9];
		effect = int.Parse(array[10]);
	}
}
