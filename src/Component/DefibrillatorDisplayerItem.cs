/*
 * A BaseItem subclass whose behaviour comes wholly from the base class.
 */
namespace Game.Component
{
	public class DefibrillatorDisplayerItem : BaseItem
	{
		public DefibrillatorDisplayerItem()
		{
		}
	}
}
