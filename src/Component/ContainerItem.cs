/*
 * An item type declaring only a parameterless constructor with no body.
 */
namespace Game.Component
{
	public class ContainerItem : BaseItem
	{
		public ContainerItem()
		{
		}
	}
}
