/*
 * A BaseItem subclass that adds nothing of its own to BaseItem.
 */
namespace Game.Component
{
	public class StethoscopeItem : BaseItem
	{
		public StethoscopeItem()
		{
		}
	}
}
