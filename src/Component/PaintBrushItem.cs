/*
 * A BaseItem subclass that adds nothing of its own to BaseItem.
 */
namespace Game.Component
{
	public class PaintBrushItem : BaseItem
	{
		public PaintBrushItem()
		{
		}
	}
}
