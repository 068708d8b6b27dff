/*
 * Subclass of BaseItem with no members besides an empty constructor.
 */
namespace Game.Component
{
	public class TrashcanBItem : BaseItem
	{
		public TrashcanBItem()
		{
		}
	}
}
