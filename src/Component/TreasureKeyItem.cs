/*
 * An item type with no code of its own beyond BaseItem.
 */
namespace Game.Component
{
	public class TreasureKeyItem : BaseItem
	{
		public TreasureKeyItem()
		{
		}
	}
}
