/*
 * Holds one ranking entry read from a network buffer, with plain get/set properties over each
 * field. The constructor reads eight fields in a fixed order. No and RankingType are not in the
 * buffer and keep their defaults until a caller sets them. RankingItem reads RankingType to pick
 * which of wealth, charm or composite to show.
 */
using MELVANIA.Net;

public class Ranking
{
    private string accountId;
    private string choiseSkinId;
    private string nickName;
    private short sex;
    private long wealth;
    private long charm;
    private long composite;
    private int level;

    /// <summary>
    /// The display position; it is not read from the buffer.
    /// </summary>
    private int no;
    /// <summary>
    /// Tells RankingItem which score to display; it is not read from the buffer.
    /// </summary>
    private RankingType rankingType;

    public Ranking(ByteBuffer buffer)
    {
        // The reads must follow the sender's order exactly: three strings, a short, three longs,
        // then an int. Any shift misreads every later field.
        this.accountId = buffer.ReadString();
        this.choiseSkinId = buffer.ReadString();
        this.nickName = buffer.ReadString();
        this.sex = buffer.ReadShort();
        this.wealth = buffer.ReadLong();
        this.charm = buffer.ReadLong();
        this.composite = buffer.ReadLong();
        this.level = buffer.ReadInt();
    }

    public string AccountId
    {
        get
        {
            return accountId;
        }

        set
        {
            accountId = value;
        }
    }

    public string NickName
    {
        get
        {
            return nickName;
        }

        set
        {
            nickName = value;
        }
    }

    public short Sex
    {
        get
        {
            return sex;
        }

        set
        {
            sex = value;
        }
    }

    public long Wealth
    {
        get
        {
            return wealth;
        }

        set
        {
            wealth = value;
        }
    }

    public long Charm
    {
        get
        {
            return charm;
        }

        set
        {
            charm = value;
        }
    }

    public long Composite
    {
        get
        {
            return composite;
        }

        set
        {
            composite = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }

        set
        {
            level = value;
        }
    }

    public int No
    {
        get
        {
            return no;
        }

        set
        {
            no = value;
        }
    }

    public string ChoiseSkinId
    {
        get
        {
            return choiseSkinId;
        }

        set
        {
            choiseSkinId = value;
        }
    }

    public RankingType RankingType
    {
        get
        {
            return rankingType;
        }

        set
        {
            rankingType = value;
        }
    }
}
