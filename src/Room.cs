/*
 * Models a game room decoded from server messages, plus the order used to sort room lists. The
 * ByteBuffer constructor picks its layout from the command id. List and single-item messages read
 * only summary fields. Create, offline-room and call-up-join messages also read players, seats,
 * the day/night counters and the local seat number, and link each occupied seat to its player. The
 * helper methods derive a seat limit, a title image path and a voice id from the type, service id
 * and number.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 房间类.
/// </summary>
[Serializable]
public class Room {

	//房间号
	private int no;
	//是否需要密码
	private bool needPwd;
	//房间名称
	private string name;
	//密码
	private string pwd;
	//服务号
	private string serviceId;
	//服务等级
	private int serviceLevel;
	//女生数量
	private int womanCount;
	//男生数量
	private int manCount;
	//观战数量
	private int watchCount;
	//房间类型
	private RoomType type;
	//发言时间
	private int sayTime;
	//玩家字典
	private Dictionary<string, Player> playerDict;
	//座位字典
	private Dictionary<int, Seat> seatDict;
	//每个房间最大的成员数
	private int maxPerson;
	//房间状态
	private BattleStatus status;
	//倒计时
	private int countDownTime;
	//房间玩法
	private RoomPattern roomPattern;
	//当前时间
	private BattleTime currentTime;
	//当前座位号
	private int mySeatNo;
	//当前发言玩家Id
	private string currentSpeakId;

	public Room () {}

	/// <summary>
	/// Reads must follow exactly this order. Any other cmd leaves every field at its default.
	/// PlayerDict and SeatDict stay null except in the full-room branch.
	/// </summary>
	public Room (ByteBuffer buffer, int cmd) {
		if (cmd == CMD.RECEIVE_ROOM_LIST || cmd == CMD.RECEIVE_ROOM_ITEM) {
			No = buffer.ReadInt();
			// The password flag comes as a short and is turned into a bool by BoolUtils.
			NeedPwd = BoolUtils.Short2Bool(buffer.ReadShort());
			Name = buffer.ReadString();
			serviceId = buffer.ReadString();
			serviceLevel = buffer.ReadInt();
			ManCount = buffer.ReadInt();
			WomanCount = buffer.ReadInt();
			WatchCount = buffer.ReadInt();
			Status = (BattleStatus)buffer.ReadInt();
			Type = (RoomType)buffer.ReadInt();
			roomPattern = (RoomPattern)buffer.ReadShort();
		} else if (cmd == CMD.CREATE_ROOM || cmd == CMD.RECEIVE_OFFLINE_ROOM || cmd == CMD.JOIN_CALL_UP_ROOM) {
			// Both dictionaries are created before the loops below, because those loops add to
			// them.
			playerDict = new Dictionary<string, Player>();
			seatDict = new Dictionary<int, Seat>();
			No = buffer.ReadInt();
			NeedPwd = BoolUtils.Short2Bool(buffer.ReadShort());
			Name = buffer.ReadString();
			serviceId = buffer.ReadString();
			serviceLevel = buffer.ReadInt();
			ManCount = buffer.ReadInt();
			WomanCount = buffer.ReadInt();
			WatchCount = buffer.ReadInt();
			Status = (BattleStatus)buffer.ReadInt();
			Type = (RoomType)buffer.ReadInt();
			roomPattern = (RoomPattern)buffer.ReadShort();
			// Players come before seats in the stream, so each seat can be matched to a player
			// that is already loaded.
			int playerCount = buffer.ReadInt ();
			for (int i = 0; i < playerCount; i++) {
				Player p = new Player (buffer,cmd);
				// Dictionary.Add throws ArgumentException if two players share an id.
				playerDict.Add (p.Id,p);
			}
			//读取seat
			int seatCount = buffer.ReadInt ();
			for (int i = 0; i < seatCount; i++) {
				Seat s = new Seat (buffer,cmd);
				//如果座位上有人
				if (PlayerDict.ContainsKey (s.CurrentPlayerId)) {
					Player p = PlayerDict [s.CurrentPlayerId];
					p.SeatNo = s.No;
					s.CurrentPlayer = p;
				}
				// Dictionary.Add throws ArgumentException if two seats share a number.
				seatDict.Add (s.No, s);
			}
			// The day and night counters follow the seats, and the local seat number is read last.
			currentTime = new BattleTime ();
			currentTime.Day = buffer.ReadInt();
			currentTime.Night = buffer.ReadInt();
			MySeatNo = buffer.ReadInt ();
		} else if (cmd == CMD.RECEIVE_ROOM_DESTROY) {
			No = buffer.ReadInt ();
		}
	}

	/// <summary>
	/// Spectators are counted too, so 3 men, 2 women and 1 watcher give 6.
	/// </summary>
	public int TotalPerson {
		get {
			return  manCount + womanCount + watchCount;
		}
	}

	public int No {
		get {
			return no;
		}
		set {
			no = value;
		}
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public string Pwd {
		get {
			return pwd;
		}

		set {
			pwd = value;
		}
	}

	public string ServiceId {
		get {
			return serviceId;
		}

		set {
			serviceId = value;
		}
	}

	public int ServiceLevel {
		get {
			return serviceLevel;
		}

		set {
			serviceLevel = value;
		}
	}

	public int WomanCount {
		get {
			return womanCount;
		}

		set {
			womanCount = value;
		}
	}

	public int ManCount {
		get {
			return manCount;
		}

		set {
			manCount = value;
		}
	}

	public int WatchCount {
		get {
			return watchCount;
		}

		set {
			watchCount = value;
		}
	}

	public RoomType Type {
		get {
			return type;
		}

		set {
			type = value;
		}
	}

	public int SayTime {
		get {
			return sayTime;
		}

		set {
			sayTime = value;
		}
	}

	public Dictionary<int, Seat> SeatDict {
		get {
			return seatDict;
		}

		set {
			seatDict = value;
		}
	}

	public int MaxPerson {
		get {
			return maxPerson;
		}

		set {
			maxPerson = value;
		}
	}

	public int CountDownTime {
		get {
			return countDownTime;
		}

		set {
			countDownTime = value;
		}
	}

	public bool NeedPwd {
		get {
			return needPwd;
		}

		set {
			needPwd = value;
		}
	}

	public BattleStatus Status {
		get {
			return status;
		}

		set {
			status = value;
		}
	}

	public Dictionary<string, Player> PlayerDict {
		get {
			return playerDict;
		}

		set {
			playerDict = value;
		}
	}

	public int MySeatNo {
		get {
			return mySeatNo;
		}
		set {
			mySeatNo = value;
		}
	}

	public BattleTime CurrentTime {
		get {
			return currentTime;
		}

		set {
			currentTime = value;
		}
	}

	public string CurrentSpeakId {
		get {
			return currentSpeakId;
		}

		set {
			currentSpeakId = value;
		}
	}

	public RoomPattern RoomPattern {
		get {
			return roomPattern;
		}

		set {
			roomPattern = value;
		}
	}

	/// <summary>
	/// The two six-seat types give 6 and the two nine-seat types give 9. Every other type,
	/// including any type not listed here, gives 12.
	/// </summary>
	public int GetMaxValidSeat () {
		if (type == RoomType.ROOM_TYPE_6 || type == RoomType.ROOM_TYPE_6_1) {
			return 6;
		} else if (type == RoomType.ROOM_TYPE_9 || type == RoomType.ROOM_TYPE_9_1) {
			return 9;
		} else {
			return 12;
		}
	}

	public string GetRoomTitle () {
		// Adds an index to the prefix, so ROOM_TYPE_9_1 gives "Images/Room/Top/roomType_02". Types
		// not covered by the switch keep index 1.
		string path = "Images/Room/Top/roomType_0";
		int indexId = 1;
		switch (type) {
			case RoomType.ROOM_TYPE_6:
				indexId = 1;
				break;
			case RoomType.ROOM_TYPE_6_1:
				indexId = 1;
				break;
			case RoomType.ROOM_TYPE_9:
				indexId = 2;
				break;
			case RoomType.ROOM_TYPE_9_1:
				indexId = 2;
				break;
			case RoomType.ROOM_TYPE_12_1:
				indexId = 3;
				break;
			case RoomType.ROOM_TYPE_12_2:
				indexId = 4;
				break;
		}
		return path + indexId;
	}

	public string GetVoiceId () {
		// Joins the service id and room number with an underscore, so service id "a" and room 12
		// give "a_12".
		return ServiceId + "_" + No;
	}
}

/// <summary>
/// 房间排序：先按状态，再按人数从多到少，最后按房间号.
/// </summary>
public class RoomSort : IComparer<Room> {

	/// <summary>
	/// A negative result puts x first. Equal statuses compare totals with y first, so fuller rooms
	/// sort first: totals 5 against 3 give -1. Equal totals fall back to the room number,
	/// ascending.
	/// </summary>
	public int Compare (Room x, Room y) {
		if (x.Status == y.Status) {
			if (x.TotalPerson == y.TotalPerson) {
				return x.No.CompareTo(y.No);
			}
			return y.TotalPerson.CompareTo(x.TotalPerson);
		}
		// Status is compared by the enum's underlying value, so lower values come first.
		return x.Status.CompareTo(y.Status);
	}

	/// <summary>
	/// Rooms 1, 2, 3 and 5 tie on status and on a total of 10, so after the sort they keep
	/// ascending number order among themselves.
	/// </summary>
	public static void Test () {
		List<Room> list = new List<Room>();
		list.Add(new Room { Status = BattleStatus.UN_READY, ManCount = 10, No = 1 });
		list.Add(new Room { Status = BattleStatus.UN_READY, ManCount = 10, No = 2 });
		list.Add(new Room { Status = BattleStatus.UN_READY, ManCount = 10, No = 3 });
		list.Add(new Room { Status = BattleStatus.ING, ManCount = 20, No = 4 });
		list.Add(new Room { Status = BattleStatus.UN_READY, ManCount = 10, No = 5 });
		list.Sort(new RoomSort());
	}
}
