/// <summary>
/// The daily login rewards' view of the reward tabs. The daily login gifts have a panel of their
/// own here (DailyLoginGiftView), so this view shows nothing and has nothing to refresh.
/// </summary>
public class LoginAwardView : UIViewBase
{
	public void UpdatePanel()
	{
	}
}
