/*
 * A BaseItem subclass with public SetStarVisible and InitStars methods and no fields.
 */
namespace Game.Component
{
	public class StarItem : BaseItem
	{
		public StarItem()
		{
		}

		public void SetStarVisible(bool val)
		{
		}

		public void InitStars()
		{
		}
	}
}
