/*
 * An item type that relies entirely on BaseItem for its behaviour.
 */
namespace Game.Component
{
	public class BodyScannerItem : BaseItem
	{
		public BodyScannerItem()
		{
		}
	}
}
