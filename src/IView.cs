/// <summary>
/// Minimal view that shows or hides loading and refreshes from a TestModel.
/// </summary>
public interface IView {
	void ShowLoading ();
	void HideLoading ();
	void UpdateUI (TestModel model);
}
