/*
 * An item type whose state and behaviour are all inherited from BaseItem.
 */
namespace Game.Component
{
	public class LampItem : BaseItem
	{
		public LampItem()
		{
		}
	}
}
