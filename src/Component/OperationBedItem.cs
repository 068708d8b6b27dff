/*
 * A BaseItem subclass whose state and behaviour are all inherited.
 */
namespace Game.Component
{
	public class OperationBedItem : BaseItem
	{
		public OperationBedItem()
		{
		}
	}
}
