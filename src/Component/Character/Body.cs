using UnityEngine;

namespace Game.Component.Character
{
	/// <summary>
	/// A character's body part and its tops.
	/// </summary>
	public class Body
	{
		public Transform transform;
		public int topsId;
		// The five numbers the character passes (the baby gives 0, -1, 0, 0, 0); kept for the parts' layout.
		private int[] parts;

		public Body(Transform transform, int n1, int n2, int n3, int n4, int n5)
		{
			this.transform = transform;
			parts = new int[] { n1, n2, n3, n4, n5 };
		}

		public void SetColor(Color32 color)
		{
		}

		/// <summary>
		/// spriteSrc is the tops in the character resource, or null when there is none.
		/// </summary>
		public void SetTops(int id, Transform spriteSrc)
		{
			topsId = id;
		}
	}
}
