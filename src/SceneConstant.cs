/// <summary>
/// 场景编号
/// </summary>
public static class SceneConstant {
	public const int LOGIN_PAGE = 1;
}
