using Game.Const;
using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// Marks a part collider (layer 12) of an item, e.g. a character's head or mouth: an item's collider touching it
	/// goes to onEnter/onExit, an item dropped on it to onAttach.
	/// </summary>
	public class ItemComponentTrigger : MonoBehaviour
	{
		public enum Type
		{
			Body,
			Head,
			Face,
			Mouth,
			LeftHand,
			RightHand
		}

		public Type type;
		public BaseItem owner;
		public System.Action<ColliderData> onEnter;
		public System.Action<ColliderData> onExit;
		public System.Action<ColliderData> onAttach;

		private void OnTriggerEnter2D(Collider2D collision)
		{
			Tell(onEnter, collision);
		}

		private void OnTriggerExit2D(Collider2D collision)
		{
			Tell(onExit, collision);
		}

		// Only another item's main collider (layer 9, a child of the item) counts.
		private void Tell(System.Action<ColliderData> callback, Collider2D collision)
		{
			if (callback != null && collision.gameObject.layer == LayerConst.ITEM && collision.transform.parent != null)
			{
				BaseItem item = collision.transform.parent.GetComponent<BaseItem>();
				if (item != null && item != owner)
				{
					callback(Data(item, collision));
				}
			}
		}

		private ColliderData Data(BaseItem item, Collider2D coll)
		{
			ColliderData data = new ColliderData();
			data.trigger = this;
			data.item = item;
			data.coll = coll;
			return data;
		}

		/// <summary>
		/// An item let go on this part: the owner may take it; true when it did.
		/// </summary>
		public bool AttachItem(BaseItem item)
		{
			if (onAttach != null && item != owner)
			{
				onAttach(Data(item, GetComponent<Collider2D>()));
			}
			return item.parentItem == owner && owner != null;
		}
	}
}
