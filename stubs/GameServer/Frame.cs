// Stand-in for the game's server: one frame received from the game client.
using System.Text;

namespace GameServer
{
    /// <summary>A frame as the client sent it: protocol type, command id and the body bytes.</summary>
    public class Frame
    {
        public short Type;
        public int Cmd;
        public byte[] Body;

        public Frame(short type, int cmd, byte[] body)
        {
            Type = type;
            Cmd = cmd;
            Body = body;
        }

        /// <summary>cmd, type, body length, the body in hex and as UTF-8 text (control bytes as '.').</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("cmd ").Append(Cmd).Append(" type ").Append(Type).Append(" body ").Append(Body.Length);
            if (Body.Length > 0)
            {
                sb.Append(':');
                foreach (byte b in Body)
                {
                    sb.Append(' ').Append(b.ToString("x2"));
                }
                sb.Append("  |");
                foreach (char c in Encoding.UTF8.GetString(Body))
                {
                    sb.Append(char.IsControl(c) ? '.' : c);
                }
                sb.Append('|');
            }
            return sb.ToString();
        }
    }
}
