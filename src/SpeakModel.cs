/*
 * Decodes one speaking-turn update: the list of speaker seat numbers, then the current seat
 * number, then, only if that number is non-zero, the speak time, direction and type. CurrentSeat
 * is never read from the buffer; it is left for callers to set through its setter.
 */
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 发言信息.
/// </summary>
public class SpeakModel {
	//发言座位号列表
	private List<int> speakerSeatNoList;
	//当前发言座位号
	private int currentNo;
	//发言时间
	private int speakTime;
	//发言方向
	private SpeakDirection direction;
	//发言类型
	private SpeakType type;
	//当前发言座位
	private Seat currentSeat;

	public SpeakModel (ByteBuffer buffer) {
		speakerSeatNoList = new List<int>();
		int count = buffer.ReadInt();
		for (int i = 0; i < count; i++) {
			speakerSeatNoList.Add(buffer.ReadInt());
		}
		currentNo = buffer.ReadInt();
		// A current number of 0 stops the read here. speakTime stays 0, direction and type keep
		// their enum defaults, and no more bytes are consumed.
		if (currentNo == 0) {
			return;
		}
		speakTime = buffer.ReadInt();
		direction = (SpeakDirection)buffer.ReadInt();
		type = (SpeakType)buffer.ReadInt();
	}

	public List<int> SpeakerSeatNoList {
		get {
			return speakerSeatNoList;
		}
	}

	public int CurrentNo {
		get {
			return currentNo;
		}
	}

	public int SpeakTime {
		get {
			return speakTime;
		}
	}

	public SpeakDirection Direction {
		get {
			return direction;
		}
	}

	public SpeakType Type {
		get {
			return type;
		}
	}

	public Seat CurrentSeat {
		get {
			return currentSeat;
		}

		set {
			currentSeat = value;
		}
	}
}
