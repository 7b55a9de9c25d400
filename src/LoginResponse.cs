/*
 * Login response whose Convert builds a Player from the buffer, passing CmdId so that Player picks
 * the matching field layout.
 */
using System;
using MELVANIA.Net;

[Serializable]
public class LoginResponse : BaseResponse {

    //玩家
    private Player player;

    public LoginResponse(Protocol p) : base(p) { }


    public Player Player {
        get { return player; }
    }

    public override void Convert(ByteBuffer buffer) {
        player = new Player(buffer, CmdId);
    }
}
