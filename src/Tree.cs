/// <summary>
/// Pairs a number with the Player currently assigned to it; both are plain settable properties.
/// </summary>
public class Tree {
	private int no;
	private Player currentPlayer;
	public Tree () {
	}

	public int No {
		get {
			return no;
		}

		set {
			no = value;
		}
	}

	public Player CurrentPlayer {
		get {
			return currentPlayer;
		}

		set {
			currentPlayer = value;
		}
	}
}
