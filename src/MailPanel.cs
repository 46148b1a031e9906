/// <summary>
/// The mail panel, UI/Prefab/Mail/MailPanel, opened and closed by MailMediator.
/// </summary>
public class MailPanel : Panel
{
}

/// <summary>
/// Held by MailMediator by type only.
/// </summary>
public class MailScene
{
}

/// <summary>
/// Held by MailMediator by type only.
/// </summary>
public class MailView
{
}
