/// <summary>
/// 界面处理参数, 传给UIAssistCanvasControl.ShowLoading
/// </summary>
public static class HandleConstant {
	public const int SHOW_LOADING = 1;
}
