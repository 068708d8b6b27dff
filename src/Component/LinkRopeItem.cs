namespace Game.Component
{
	public class LinkRopeItem : BaseItem
	{
		public LinkRopeItem()
		{
		}
	}
}
