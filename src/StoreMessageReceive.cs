/*
 * Decodes the shop message: an int count, then that many StoreProp entries read one after another
 * from the same buffer.
 */
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 商店信息.
/// </summary>
public class StoreMessageReceive : BaseReceive {
	private List<StoreProp> storePropList;

	public StoreMessageReceive (Protocol p) : base (p) {
	}

	public List<StoreProp> StorePropList {
		get {
			return storePropList;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// A new list is made on every Convert call, so earlier entries are discarded.
		storePropList = new List<StoreProp>();
		int count = buffer.ReadInt();
		for (int i = 0; i < count; i++) {
			StorePropList.Add(new StoreProp(buffer));
		}
	}
}
