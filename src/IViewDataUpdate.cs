/// <summary>
/// A view that takes new data: refreshes what it shows; args as the view reads them.
/// </summary>
public interface IViewDataUpdate
{
	bool UpdateData(params object[] args);
}
