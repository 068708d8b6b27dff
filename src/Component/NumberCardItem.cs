/*
 * An item type with no fields, overrides or methods of its own.
 */
namespace Game.Component
{
	public class NumberCardItem : BaseItem
	{
		public NumberCardItem()
		{
		}
	}
}
