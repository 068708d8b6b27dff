/*
 * A BaseItem subclass declaring only a parameterless constructor with no body.
 */
namespace Game.Component
{
	public class OperationMachineItem : BaseItem
	{
		public OperationMachineItem()
		{
		}
	}
}
