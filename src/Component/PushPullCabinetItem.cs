/*
 * An item type whose behaviour comes wholly from the BaseItem class.
 */
namespace Game.Component
{
	public class PushPullCabinetItem : BaseItem
	{
		public PushPullCabinetItem()
		{
		}
	}
}
