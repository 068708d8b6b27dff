/*
 * Adds nothing to BaseItem; the parameterless constructor has an empty body.
 */
namespace Game.Component
{
	public class ToothToolItem : BaseItem
	{
		public ToothToolItem()
		{
		}
	}
}
