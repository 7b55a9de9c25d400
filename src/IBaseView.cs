/// <summary>
/// Style argument for ShowToast, the one method IBaseView gives its derived views.
/// </summary>
public enum ToastStyle{
	DEFAULT,
	ERROR
}

/** Toast  */
public interface IBaseView {
	void ShowToast (string content,ToastStyle style);
}
