/*
 * Pairs an item id with a count. The ByteBuffer constructor reads the id string and then the count
 * int, which is the order PlayerPackageReceive expects for each list entry.
 */
using MELVANIA.Net;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 服务端发来的背包里道具类.
/// </summary>
public class PackageProp {
	//道具ID
	private string itemId;
	//道具数量
	private int itemCount;

	public PackageProp (string itemId, int itemCount) {
		this.itemId = itemId;
		this.itemCount = itemCount;
	}

	public PackageProp (ByteBuffer buffer) {
		ItemId = buffer.ReadString();
		ItemCount = buffer.ReadInt();
	}

	public string ItemId {
		get {
			return itemId;
		}

		set {
			itemId = value;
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
}
