/*
 * A scene item with BaseItem's behaviour unchanged.
 */
namespace Game.Component
{
	public class BandageItem : BaseItem
	{
		public BandageItem()
		{
		}
	}
}
