using UnityEngine;

namespace Game.Component.Character
{
	public class Head
	{
		public Transform transform;
		// The number the character passes (the baby gives -2).
		private int n;

		public Head(Transform transform, int n)
		{
			this.transform = transform;
			this.n = n;
		}
	}
}
