public static class InputController
{
	/// <summary>
	/// False while a view transition plays.
	/// </summary>
	public static bool IsAllowed()
	{
		return UXViewTransition.playing == 0;
	}
}
