/*
 * Request carrying sex and nickname. The constructor passes both to CacheReadyWrite in that order,
 * then calls CacheWriteDone.
 */
using UnityEngine;
using MELVANIA.Net;
public class CompletionRequest : BaseRequest {
	private short sex;
	private string nickName;

	public CompletionRequest (short sex, string nickName) {
		this.sex = sex;
		this.nickName = nickName;
		CacheReadyWrite (sex);
		CacheReadyWrite (nickName);
		CacheWriteDone ();
	}

	public short Sex {
		get {
			return sex;
		}
		set {
			sex = value;
		}
	}

	public string NickName {
		get {
			return nickName;
		}
		set {
			nickName = value;
		}
	}
}
