/*
 * A BaseItem subclass whose behaviour comes wholly from the base class.
 */
namespace Game.Component
{
	public class OperationECGItem : BaseItem
	{
		public OperationECGItem()
		{
		}
	}
}
