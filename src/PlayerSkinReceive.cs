/*
 * Decodes a message that carries the player's current skin as a single string, which ChoiceSkin
 * returns after Convert runs.
 */
using MELVANIA.Net;

/// <summary>
/// 玩家当前的换装.
/// </summary>
public class PlayerSkinReceive : BaseReceive {
	private string choiceSkin;

	public PlayerSkinReceive (Protocol p) : base (p) {
	}

	public string ChoiceSkin {
		get {
			return choiceSkin;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		choiceSkin = buffer.ReadString();
	}
}
