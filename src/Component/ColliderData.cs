using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// A contact of an item: the other collider, the item owning it, and its part trigger if any.
	/// </summary>
	public class ColliderData
	{
		public ItemComponentTrigger trigger;
		public BaseItem item;
		public Collider2D coll;
	}
}
