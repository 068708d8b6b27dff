/*
 * An item type with no code of its own beyond BaseItem.
 */
namespace Game.Component
{
	public class ThermometerBItem : BaseItem
	{
		public ThermometerBItem()
		{
		}
	}
}
