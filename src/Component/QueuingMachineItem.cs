/*
 * A BaseItem subclass with no members beyond those it inherits.
 */
namespace Game.Component
{
	public class QueuingMachineItem : BaseItem
	{
		public QueuingMachineItem()
		{
		}
	}
}
