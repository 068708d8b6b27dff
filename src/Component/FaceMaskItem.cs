/*
 * A BaseItem subclass with no fields, overrides or methods of its own.
 */
namespace Game.Component
{
	public class FaceMaskItem : BaseItem
	{
		public FaceMaskItem()
		{
		}
	}
}
