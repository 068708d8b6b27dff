/*
 * A BaseItem subclass declaring a Close/Open State enum and a public SetState method.
 */
namespace Game.Component
{
	public class ElevatorItem : BaseItem
	{
		public enum State
		{
			Close,
			Open
		}

		public ElevatorItem()
		{
		}

		public void SetState(State val)
		{
		}
	}
}
