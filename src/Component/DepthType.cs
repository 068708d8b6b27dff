namespace Game.Component
{
	/// <summary>
	/// Slot of a depth node under its parent, front to back: Front, Ahead, (the parent), Behind, Back.
	/// </summary>
	public enum DepthType
	{
		Front,
		Ahead,
		Behind,
		Back
	}
}
