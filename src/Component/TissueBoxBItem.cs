/*
 * An item type whose behaviour comes entirely from BaseItem; the constructor is empty.
 */
namespace Game.Component
{
	public class TissueBoxBItem : BaseItem
	{
		public TissueBoxBItem()
		{
		}
	}
}
