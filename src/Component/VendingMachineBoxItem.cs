/*
 * Subclass of BaseItem with no members besides an empty constructor.
 */
namespace Game.Component
{
	public class VendingMachineBoxItem : BaseItem
	{
		public VendingMachineBoxItem()
		{
		}
	}
}
