/// <summary>
/// Fits the UI to the screen. The UI keeps its design size of 1280 by 720; a full-screen texture
/// covers it.
/// </summary>
public static class AspectUtility
{
	public const int WIDTH = 1280;
	public const int HEIGHT = 720;

	public static void AdaptiveUI()
	{
	}

	public static void AdaptiveTexture(UITexture texture)
	{
		texture.SetDimensions(WIDTH, HEIGHT);
	}
}
