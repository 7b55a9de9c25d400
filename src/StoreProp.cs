/*
 * Describes one shop entry decoded from a ByteBuffer. The constructor reads the shop id, item id,
 * name, type, shop type, gold type, price and discount price, in that order. Des, RoleType and
 * Icon are never read from the buffer and keep their defaults until they are set through their
 * setters.
 */
using MELVANIA.Net;

/// <summary>
/// 商店里的道具类.
/// </summary>
public class StoreProp {
	//商品ID
	private string shopId;
	//道具ID
	private string itemId;
	//道具名称
	private string name;
	//道具类型
	private PropType type;
	private int shopType;
	private int goldType;
	//原价
	private int price;
	//折扣价
	private int discountPrice;
	//描述
	private string des;
	//角色类型
	private RoleType roleType;
	//道具图标
	private string icon;

	/// <summary>
	/// Each entry consumes exactly eight values. StoreMessageReceive reads entries back to back, so
	/// adding or reordering a read here shifts every entry that follows.
	/// </summary>
	public StoreProp (ByteBuffer buffer) {
		shopId = buffer.ReadString();
		itemId = buffer.ReadString();
		name = buffer.ReadString();
		// The type arrives as an int and is cast to PropType without a range check.
		type = (PropType)buffer.ReadInt();
		shopType = buffer.ReadInt();
		goldType = buffer.ReadInt();
		price = buffer.ReadInt();
		discountPrice = buffer.ReadInt();
	}

	public string ShopId {
		get {
			return shopId;
		}

		set {
			shopId = value;
		}
	}

	public string ItemId {
		get {
			return itemId;
		}

		set {
			itemId = value;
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

	public int ShopType {
		get {
			return shopType;
		}

		set {
			shopType = value;
		}
	}

	public int GoldType {
		get {
			return goldType;
		}

		set {
			goldType = value;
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

	public int DiscountPrice {
		get {
			return discountPrice;
		}

		set {
			discountPrice = value;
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

	public PropType Type {
		get {
			return type;
		}

		set {
			type = value;
		}
	}

	public RoleType RoleType {
		get {
			return roleType;
		}

		set {
			roleType = value;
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
}
