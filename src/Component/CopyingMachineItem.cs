/*
 * A BaseItem subclass that relies entirely on the base for behaviour.
 */
namespace Game.Component
{
	public class CopyingMachineItem : BaseItem
	{
		public CopyingMachineItem()
		{
		}
	}
}
