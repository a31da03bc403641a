/// <summary>
/// Names of the tutorial levels, in order.
/// </summary>
public static class Main
{
	public static readonly string[] TutorialLevelNames = { "Tutorial_01", "Tutorial_02", "Tutorial_03" };
}
