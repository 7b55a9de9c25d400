/*
 * Reads one int from the buffer as a role type and exposes it.
 */
using MELVANIA.Net;

public class RobIdentity {

    private RoleType roleType;
    public RobIdentity(ByteBuffer buffer) {
        this.RoleType = (RoleType)buffer.ReadInt();
    }
    public RoleType RoleType {
        get { return roleType; }
        set { roleType = value; }
    }
}
