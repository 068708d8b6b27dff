/*
 * An item type that adds nothing of its own to BaseItem.
 */
namespace Game.Component
{
	public class InfusionBagItem : BaseItem
	{
		public InfusionBagItem()
		{
		}
	}
}
