/*
 * An item type that inherits everything from BaseItem and adds nothing.
 */
namespace Game.Component
{
	public class WindBellItem : BaseItem
	{
		public WindBellItem()
		{
		}
	}
}
