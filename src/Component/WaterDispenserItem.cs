/*
 * An item type with no code of its own beyond BaseItem.
 */
namespace Game.Component
{
	public class WaterDispenserItem : BaseItem
	{
		public WaterDispenserItem()
		{
		}
	}
}
