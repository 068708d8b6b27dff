/*
 * An item type whose behaviour comes wholly from the BaseItem class.
 */
namespace Game.Component
{
	public class FeederItem : BaseItem
	{
		public FeederItem()
		{
		}
	}
}
