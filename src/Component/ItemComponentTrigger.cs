using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// Marks a part collider (layer 12) of an item, e.g. a character's head or mouth, with the
	/// owner's callbacks for items touching it or dropped on it.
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
	}
}
