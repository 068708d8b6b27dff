using UnityEngine;

namespace Game.Component.Character
{
	public class Face
	{
		public enum State
		{
			Normal,
			Happy
		}

		public Transform transform;
		public Transform mouth;

		public Face(Transform transform)
		{
			this.transform = transform;
			mouth = transform.Find("Mouth");
		}

		// Per-frame face animation.
		public void LatedUpdate()
		{
		}
	}
}
