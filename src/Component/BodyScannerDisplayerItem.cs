/*
 * A BaseItem subclass declaring only a parameterless constructor with no body.
 */
namespace Game.Component
{
	public class BodyScannerDisplayerItem : BaseItem
	{
		public BodyScannerDisplayerItem()
		{
		}
	}
}
