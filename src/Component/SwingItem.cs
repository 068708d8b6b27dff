/*
 * A BaseItem subclass that relies entirely on the base for behaviour.
 */
namespace Game.Component
{
	public class SwingItem : BaseItem
	{
		public SwingItem()
		{
		}
	}
}
