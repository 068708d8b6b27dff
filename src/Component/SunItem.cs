namespace Game.Component
{
	/// <summary>
	/// Close is full daylight; Open is night.
	/// </summary>
	public class SunItem : BaseItem
	{
		public enum State
		{
			Close,
			Open
		}

		public State state;

		public SunItem()
		{
		}
	}
}
