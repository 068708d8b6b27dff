using UnityEngine;

namespace Game.Component.Character
{
	/// <summary>
	/// A character's face: its part sprites (Brow, Eye, Nose, Mouth, Feature children, where present), the blink of the
	/// eyes and the expression of the mouth.
	/// </summary>
	public class Face
	{
		public enum State
		{
			Normal,
			Happy
		}

		private static readonly string[] PARTS = { "Brow", "Eye", "Nose", "Mouth", "Feature" };
		private const float BLINK_TIME = 0.15f;
		private const float HAPPY_TIME = 1.5f;

		public Transform transform;
		public Transform mouth;
		private Transform eye;
		private Sprite eyeOpen;
		private Sprite eyeClose;
		private Sprite mouthNormal;
		private Sprite mouthHappy;
		private State state;
		private float stateTimer;
		private float blinkTimer;

		public Face(Transform transform)
		{
			this.transform = transform;
			mouth = transform.Find("Mouth");
			eye = transform.Find("Eye");
		}

		/// <summary>
		/// partsSrc is the resource's face node: a part's sprite is at Part/id, the closed eye at Eye/id/Close, the happy
		/// mouth at Mouth/id/Happy.
		/// </summary>
		public void SetParts(Transform partsSrc, int[] ids)
		{
			for (int i = 0; i < PARTS.Length; i++)
			{
				Transform part = transform.Find(PARTS[i]);
				if (part == null || part.GetComponent<SpriteRenderer>() == null)
				{
					continue;
				}
				Transform src = partsSrc == null ? null : partsSrc.Find(PARTS[i] + "/" + ids[i]);
				Sprite sprite = Body.SetSprite(part, src);
				if (i == 1)
				{
					eyeOpen = sprite;
					eyeClose = Other(src, "Close", sprite);
				}
				else if (i == 3)
				{
					mouthNormal = sprite;
					mouthHappy = Other(src, "Happy", sprite);
				}
			}
			ShowState();
		}

		// The part's other look (src/name, e.g. the closed eye), else sprite.
		private static Sprite Other(Transform src, string name, Sprite sprite)
		{
			Transform t = src == null ? null : src.Find(name);
			Sprite other = t == null ? null : t.GetComponent<SpriteRenderer>().sprite;
			return other != null ? other : sprite;
		}

		public void Blink()
		{
			blinkTimer = BLINK_TIME;
			ShowState();
		}

		public void SetState(State val)
		{
			state = val;
			stateTimer = HAPPY_TIME;
			ShowState();
		}

		private void ShowState()
		{
			if (eye != null && eyeOpen != null)
			{
				eye.GetComponent<SpriteRenderer>().sprite = blinkTimer > 0f ? eyeClose : eyeOpen;
			}
			if (mouthNormal != null)
			{
				mouth.GetComponent<SpriteRenderer>().sprite = state == State.Happy ? mouthHappy : mouthNormal;
			}
		}

		// Per-frame face animation: the blink ends after BLINK_TIME, an expression after HAPPY_TIME.
		public void LatedUpdate()
		{
			if (blinkTimer > 0f && (blinkTimer -= Time.deltaTime) <= 0f)
			{
				ShowState();
			}
			if (state != State.Normal && (stateTimer -= Time.deltaTime) <= 0f)
			{
				state = State.Normal;
				ShowState();
			}
		}
	}
}
