/*
 * An item type declaring only a parameterless constructor with no body.
 */
namespace Game.Component
{
	public class RideItem : BaseItem
	{
		public RideItem()
		{
		}
	}
}
