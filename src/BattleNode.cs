/*
 * Holds one battle node action, read as a short from the buffer and cast to BattleNodeType.
 */
using MELVANIA.Net;

public class BattleNode {

    private BattleNodeType nodeAction;

    public BattleNode(ByteBuffer buffer) {
        nodeAction = (BattleNodeType)buffer.ReadShort();
    }

    public BattleNodeType NodeAction {
        get { return nodeAction; }
        set { nodeAction = value; }
    }
}
