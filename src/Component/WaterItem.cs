/*
 * Subclass of BaseItem with no members besides an empty constructor.
 */
namespace Game.Component
{
	public class WaterItem : BaseItem
	{
		public WaterItem()
		{
		}
	}
}
