/*
 * Holds one icon id and count, either passed in directly or read from a ByteBuffer as a string
 * followed by an int.
 */
using MELVANIA.Net;

public class CDKModel {
	private string iconId;
	private int iconCount;

	public CDKModel (ByteBuffer buffer) {
		iconId = buffer.ReadString();
		iconCount = buffer.ReadInt();
	}

	public CDKModel (string iconId, int iconCount) {
		this.iconId = iconId;
		this.iconCount = iconCount;
	}

	public string IconId {
		get {
			return iconId;
		}
	}

	public int IconCount {
		get {
			return iconCount;
		}
	}
}
