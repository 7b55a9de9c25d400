/// <summary>
/// 加载样式, 传给UIAssistCanvasControl.ShowLoading
/// </summary>
public static class LoadingStyle {
	public const int LOADING = 1;
}
