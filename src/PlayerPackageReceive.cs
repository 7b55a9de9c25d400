/*
 * Decodes the player's package message: an int count, then that many PackageProp records read one
 * after another from the same buffer.
 */
using System.Collections.Generic;

public class PlayerPackageReceive : BaseReceive {
	private List<PackageProp> packagePropList;

	public PlayerPackageReceive (MELVANIA.Net.Protocol p) : base (p) {
	}

	public List<PackageProp> PackagePropList {
		get {
			return packagePropList;
		}
	}

	public override void Convert (MELVANIA.Net.ByteBuffer buffer) {
		// A new list is made on every Convert call, so earlier results are replaced. A count of
		// zero leaves an empty list.
		packagePropList = new List<PackageProp>();
		int count = buffer.ReadInt ();
		for (int i = 0; i < count; i++) {
			PackagePropList.Add (new PackageProp(buffer));
		}
	}
}
