/*
 * An item type whose state and behaviour are all inherited from BaseItem.
 */
namespace Game.Component
{
	public class BreathingMaskItem : BaseItem
	{
		public BreathingMaskItem()
		{
		}
	}
}
