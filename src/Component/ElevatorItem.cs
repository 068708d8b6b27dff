namespace Game.Component
{
	public class ElevatorItem : BaseItem
	{
		public enum State
		{
			Close,
			Open
		}

		private State state;

		public ElevatorItem()
		{
		}

		public void SetState(State val)
		{
			state = val;
		}
	}
}
