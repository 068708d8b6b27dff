/*
 * An item type that relies entirely on BaseItem for its behaviour.
 */
namespace Game.Component
{
	public class Face1aSprayItem : BaseItem
	{
		public Face1aSprayItem()
		{
		}
	}
}
