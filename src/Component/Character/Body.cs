using UnityEngine;

namespace Game.Component.Character
{
	/// <summary>
	/// A character's body sprite and its "Tops" child; the numbers are the z steps of the body, tops, pants, shoes
	/// and hands sprites (the baby gives 0, -1, 0, 0, 0): a lower step draws in front.
	/// </summary>
	public class Body
	{
		public Transform transform;
		public int topsId;
		private Transform tops;

		public Body(Transform transform, int bodyZ, int topsZ, int pantsZ, int shoesZ, int handZ)
		{
			this.transform = transform;
			tops = transform.Find("Tops");
			SetZ(transform, bodyZ);
			SetZ(tops, topsZ);
		}

		public static void SetZ(Transform t, int step)
		{
			if (t != null)
			{
				Vector3 p = t.localPosition;
				t.localPosition = new Vector3(p.x, p.y, step * 0.000001f);
			}
		}

		/// <summary>
		/// The sprite of src, a part in the character resource, on target; no src clears it.
		/// </summary>
		public static Sprite SetSprite(Transform target, Transform src)
		{
			SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
			sr.sprite = src == null ? null : src.GetComponent<SpriteRenderer>().sprite;
			return sr.sprite;
		}

		public void SetColor(Color32 color)
		{
			transform.GetComponent<SpriteRenderer>().color = color;
		}

		/// <summary>
		/// spriteSrc is the tops in the character resource (sprite and x/y), or null when there is none.
		/// </summary>
		public void SetTops(int id, Transform spriteSrc)
		{
			topsId = id;
			if (tops != null && SetSprite(tops, spriteSrc) != null)
			{
				tops.localPosition = new Vector3(spriteSrc.localPosition.x, spriteSrc.localPosition.y, tops.localPosition.z);
			}
		}
	}
}
