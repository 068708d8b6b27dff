/*
 * An item type with no members beyond those inherited from BaseItem.
 */
namespace Game.Component
{
	public class EyeMachineItem : BaseItem
	{
		public EyeMachineItem()
		{
		}
	}
}
