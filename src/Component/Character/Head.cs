using UnityEngine;

namespace Game.Component.Character
{
	/// <summary>
	/// A character's head sprite, at its z step (the baby gives -2).
	/// </summary>
	public class Head
	{
		public Transform transform;

		public Head(Transform transform, int z)
		{
			this.transform = transform;
			Body.SetZ(transform, z);
		}

		public void SetHead(Transform src)
		{
			Body.SetSprite(transform, src);
		}
	}
}
