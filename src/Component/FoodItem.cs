/*
 * An item type declaring only a parameterless constructor with no body.
 */
namespace Game.Component
{
	public class FoodItem : BaseItem
	{
		public FoodItem()
		{
		}
	}
}
