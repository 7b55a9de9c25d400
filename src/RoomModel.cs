/*
 * Room-related messages. Each Receive or Response subclass decodes its payload in Convert by
 * reading fields from a ByteBuffer in a fixed order. Each Request subclass queues its fields with
 * CacheReadyWrite in its constructor and calls CacheWriteDone last. Room, Seat and Player decoding
 * is handed to their constructors along with the message's CmdId, so the command id decides which
 * layout is read. RoomModel has no members.
 */
using System.Collections.Generic;
using MELVANIA.Net;

public class RoomModel {
	public RoomModel () {
	}
}

/// <summary>
/// 房间列表.
/// </summary>
public class RoomListReceive : BaseReceive {
	private List<Room> rooms;

	public RoomListReceive (Protocol p) : base (p) {
	}

	public List<Room> Rooms {
		get {
			return rooms;
		}
	}

	/// <summary>
	/// Each Room is built with this message's CmdId, so a room-list command reads the summary
	/// layout. The list is replaced on every call, and a zero count gives an empty list.
	/// </summary>
	public override void Convert (ByteBuffer buffer) {
		rooms = new List<Room>();
		int count = buffer.ReadInt();
		for (int i = 0; i < count; i++) {
			rooms.Add(new Room(buffer, CmdId));
		}
	}
}

/// <summary>
/// 进入房间请求.
/// </summary>
public class RoomInRequest : BaseRequest {
	/// <summary>
	/// The room number is written first and then the password; the receiving side must read them in
	/// the same order.
	/// </summary>
	public RoomInRequest (int roomNo, string roompwd) {
		CacheReadyWrite(roomNo);
		CacheReadyWrite(roompwd);
		CacheWriteDone();
	}
}

/// <summary>
/// 创建房间请求.
/// </summary>
public class RoomCreateRequest : BaseRequest {
	public RoomCreateRequest (bool needPwd, string pwd, string roomName, RoomType roomType) {
		// The password is written only when needPwd is true, so the layout is: flag as short, an
		// optional password, the name, then the room type as int.
		CacheReadyWrite(BoolUtils.Bool2Short(needPwd));
		if (needPwd) {
			CacheReadyWrite(pwd);
		}
		CacheReadyWrite(roomName);
		CacheReadyWrite((int)roomType);
		CacheWriteDone();
	}
}

/// <summary>
/// 座位更新.
/// </summary>
public class SeatUpdateReceive : BaseReceive {
	private Seat seat;

	public SeatUpdateReceive (Protocol p) : base (p) {
	}

	public Seat Seat {
		get {
			return seat;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// The seat layout that is read depends on this message's CmdId, which is passed to Seat's
		// constructor.
		seat = new Seat(buffer, CmdId);
	}
}

/// <summary>
/// 房间内玩家更新.
/// </summary>
public class RoomPlayerUpdateReceive : BaseReceive {
	private Player player;

	public RoomPlayerUpdateReceive (Protocol p) : base (p) {
	}

	public Player Player {
		get {
			return player;
		}
	}

	public void Convert (ByteBuffer buffer, CodeType code) {
	}

	public override void Convert (ByteBuffer buffer) {
		// CmdId decides which Player layout is read. The CodeType overload above reads nothing.
		player = new Player(buffer, CmdId);
	}
}

/// <summary>
/// 房间操作的返回.
/// </summary>
public class RoomOpreateResponse : BaseResponse {
	private Room room;

	public RoomOpreateResponse (Protocol p) : base (p) {
	}

	public Room Room {
		get {
			return room;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// With create, offline-room or call-up-join commands this builds the full room with
		// players and seats. A destroy command reads only the number.
		room = new Room(buffer, CmdId);
	}
}

/// <summary>
/// 房间状态.
/// </summary>
public class RoomStatusReceive : BaseReceive {
	private BattleStatus status;
	private int countDownTime;

	public RoomStatusReceive (Protocol p) : base (p) {
	}

	public BattleStatus Status {
		get {
			return status;
		}
	}

	public int CountDownTime {
		get {
			return countDownTime;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// Status arrives as an int cast to BattleStatus, followed by the countdown value.
		status = (BattleStatus)buffer.ReadInt();
		countDownTime = buffer.ReadInt();
	}
}

/// <summary>
/// 准备状态.
/// </summary>
public class ReadyStatusReceive : BaseReceive {
	private bool isReady;

	public ReadyStatusReceive (Protocol p) : base (p) {
	}

	public bool IsReady {
		get {
			return isReady;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// The ready flag arrives as a short and is converted by BoolUtils.
		isReady = BoolUtils.Short2Bool(buffer.ReadShort());
	}
}

/// <summary>
/// 召集.
/// </summary>
public class CallUpReceive : BaseReceive {
	private string serviceId;
	private int serviceLevel;
	private int roomNo;
	private int roomType;
	private string nickName;

	public CallUpReceive (Protocol p) : base (p) {
	}

	public string ServiceId {
		get {
			return serviceId;
		}
	}

	public int ServiceLevel {
		get {
			return serviceLevel;
		}
	}

	public int RoomNo {
		get {
			return roomNo;
		}
	}

	public string NickName {
		get {
			return nickName;
		}
	}

	public int RoomType {
		get {
			return roomType;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// Read order is service id, service level, room number, room type, nickname. The room type
		// is kept as a raw int.
		serviceId = buffer.ReadString();
		serviceLevel = buffer.ReadInt();
		roomNo = buffer.ReadInt();
		roomType = buffer.ReadInt();
		nickName = buffer.ReadString();
	}
}

/// <summary>
/// 发言.
/// </summary>
public class SpeakReceive : BaseReceive {
	private SpeakModel speak;

	public SpeakReceive (Protocol p) : base (p) {
	}

	public SpeakModel Speak {
		get {
			return speak;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// SpeakModel reads its own variable-length layout from the buffer.
		speak = new SpeakModel(buffer);
	}
}

/// <summary>
/// 赠送礼物.
/// </summary>
public class GiveGiftReceive : BaseReceive {
	private string fromId;
	private string toId;
	private string itemId;
	private int count;

	public GiveGiftReceive (Protocol p) : base (p) {
	}

	public string FromId {
		get {
			return fromId;
		}
	}

	public string ToId {
		get {
			return toId;
		}
	}

	public string ItemId {
		get {
			return itemId;
		}
	}

	public int Count {
		get {
			return count;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// Sender id, receiver id and item id are strings, followed by an int count.
		fromId = buffer.ReadString();
		toId = buffer.ReadString();
		itemId = buffer.ReadString();
		count = buffer.ReadInt();
	}
}

/// <summary>
/// 兑换码奖励.
/// </summary>
public class CDKReceive : BaseReceive {
	/// <summary>
	/// The list is created once with the object and Convert only appends to it, so calling Convert
	/// twice on the same instance would combine both payloads.
	/// </summary>
	private List<CDKModel> cdkList = new List<CDKModel>();

	public CDKReceive (Protocol p) : base (p) {
	}

	public List<CDKModel> CdkList {
		get {
			return cdkList;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		int count = buffer.ReadInt();
		for (int i = 0; i < count; i++) {
			cdkList.Add(new CDKModel(buffer));
		}
	}
}

/// <summary>
/// 是否显示兑换码.
/// </summary>
public class ReceiveShowCDK : BaseReceive {
	private int isShow;

	public ReceiveShowCDK (Protocol p) : base (p) {
	}

	public int IsShow {
		get {
			return isShow;
		}

		set {
			isShow = value;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// The show flag is kept as a raw int, not converted to a bool.
		isShow = buffer.ReadInt();
	}
}

/// <summary>
/// 支付.
/// </summary>
public class PayReceive : BaseReceive {
	private int count;
	private string orderId;
	private double amount;
	private string montyType;
	private string payType;

	public PayReceive (Protocol p) : base (p) {
	}

	public int Count {
		get {
			return count;
		}
	}

	public string OrderId {
		get {
			return orderId;
		}
	}

	public double Amount {
		get {
			return amount;
		}
	}

	public string MontyType {
		get {
			return montyType;
		}
	}

	public string PayType {
		get {
			return payType;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// The amount is read after the money type, not in the order the fields are declared; the
		// buffer order is count, order id, money type, amount, pay type.
		count = buffer.ReadInt();
		orderId = buffer.ReadString();
		montyType = buffer.ReadString();
		amount = buffer.ReadDouble();
		payType = buffer.ReadString();
	}
}

/// <summary>
/// 邀请结果.
/// </summary>
public class InviteResultReceive : BaseReceive {
	private int canReceivedCode;
	private List<int> alreadyReceivedCodes;
	private List<int> schedules;

	public InviteResultReceive (Protocol p) : base (p) {
	}

	public int CanReceivedCode {
		get {
			return canReceivedCode;
		}
	}

	public List<int> AlreadyReceivedCodes {
		get {
			return alreadyReceivedCodes;
		}
	}

	public List<int> Schedules {
		get {
			return schedules;
		}
	}

	public override void Convert (ByteBuffer buffer) {
		// After the single code come two lists, each an int count followed by that many ints. For
		// example, 2, 5, 7 gives [5, 7], and a zero count gives an empty list.
		canReceivedCode = buffer.ReadInt();
		int receivedCount = buffer.ReadInt();
		alreadyReceivedCodes = new List<int>();
		for (int i = 0; i < receivedCount; i++) {
			alreadyReceivedCodes.Add(buffer.ReadInt());
		}
		int scheduleCount = buffer.ReadInt();
		schedules = new List<int>();
		for (int i = 0; i < scheduleCount; i++) {
			schedules.Add(buffer.ReadInt());
		}
	}
}
