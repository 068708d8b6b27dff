using Game.Component.Character;
using Game.Core;
using Game.Main.Model;
using Game.Manager;
using SimpleJSON;
using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// A character built from body parts (Body, Head, Face) whose part triggers take items: one dropped on the head,
	/// face or body is put on there, a medicine (canEat) held at the mouth cures it. It blinks now and then.
	/// </summary>
	public class CharacterItem : BaseItem
	{
		private const float CURE_TIME = 1f;
		private const float SIT_DROP = 0.5f;

		protected Body body;
		protected Head head;
		protected Face face;
		protected float blinkTime;
		// A locked character (one being cured) refuses a change of clothes.
		protected bool isLock;
		private BaseItem medicine;
		private float cureTimer;

		public CharacterItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			InitCharacter();
		}

		protected virtual void InitCharacter()
		{
			body = new Body(model.Find("Body"), 0, -1, 0, 0, 0);
			head = new Head(model.Find("Body/Head"), -2);
			face = new Face(model.Find("Body/Head/Face"));
			InitComponentTrigger(head.transform.gameObject, ItemComponentTrigger.Type.Head, null, null, OnComponentAttachItemTrigger);
			InitComponentTrigger(face.transform.gameObject, ItemComponentTrigger.Type.Face, null, null, OnComponentAttachItemTrigger);
			InitComponentTrigger(face.mouth.gameObject, ItemComponentTrigger.Type.Mouth, OnComponentEnterTrigger, OnComponentExitTrigger);
			InitComponentTrigger(body.transform.gameObject, ItemComponentTrigger.Type.Body, null, null, OnComponentAttachItemTrigger);
			InitTops(archiveData.topsId);
			InitBody(archiveData.bodyId, archiveData.bodyColor);
			InitHead(archiveData.headId);
			InitFace(archiveData.browId, archiveData.eyeId, archiveData.noseId, archiveData.mouthId, archiveData.featureId);
			ResetBlinkTime();
		}

		// A part of the character library: "Model/Body/Tops/<id>", "Model/Head/<id>", "Model/Face".
		private static Transform Res(string path)
		{
			return Singleton<AssetBundleManager>.Instance.characterResource.transform.Find(path);
		}

		public int GetTopsId()
		{
			return body.topsId;
		}

		public virtual void InitBody(int id, Color32 color)
		{
			body.SetColor(color);
		}

		public virtual void InitTops(int id)
		{
			body.SetTops(id, Res("Model/Body/Tops/" + id));
		}

		protected void InitHead(int id)
		{
			head.SetHead(Res("Model/Head/" + id));
		}

		protected void InitFace(int browId, int eyeId, int noseId, int mouthId, int featureId)
		{
			face.SetParts(Res("Model/Face"), new int[] { browId, eyeId, noseId, mouthId, featureId });
		}

		/// <summary>
		/// Marks go as this character's part of the given type, with the callbacks for items entering, leaving or
		/// dropped on it.
		/// </summary>
		protected void InitComponentTrigger(GameObject go, ItemComponentTrigger.Type type, System.Action<ColliderData> onEnter, System.Action<ColliderData> onExit, System.Action<ColliderData> onAttach = null)
		{
			ItemComponentTrigger trigger = go.GetComponent<ItemComponentTrigger>();
			if (trigger == null)
			{
				trigger = go.AddComponent<ItemComponentTrigger>();
			}
			trigger.type = type;
			trigger.owner = this;
			trigger.onEnter = onEnter;
			trigger.onExit = onExit;
			trigger.onAttach = onAttach;
		}

		protected void OnComponentEnterTrigger(ColliderData collData)
		{
			if (collData.item.itemData.canEat && medicine == null)
			{
				medicine = collData.item;
				cureTimer = 0f;
				isLock = true;
			}
		}

		protected void OnComponentExitTrigger(ColliderData collData)
		{
			if (collData.item == medicine)
			{
				medicine = null;
				isLock = false;
			}
		}

		/// <summary>
		/// An item let go on the head, face or body is put on there (at its put offset from the part) if it may be.
		/// </summary>
		protected void OnComponentAttachItemTrigger(ColliderData collData)
		{
			ItemData d = collData.item.itemData;
			bool can = d.canPutBody;
			Vector3 put = new Vector3(d.putBodyX, d.putBodyY, d.putBodyAngle);
			if (collData.trigger.type == ItemComponentTrigger.Type.Head)
			{
				can = d.canPutHead;
				put = new Vector3(d.putHeadX, d.putHeadY, d.putHeadAngle);
			}
			else if (collData.trigger.type == ItemComponentTrigger.Type.Face)
			{
				can = d.canPutFace;
				put = new Vector3(d.putFaceX, d.putFaceY, d.putFaceAngle);
			}
			if (can && AttachItem(collData.item, DepthType.Front, AttachType.Place, false))
			{
				Vector3 p = transform.InverseTransformPoint(collData.trigger.transform.position) + put;
				collData.item.SetLocalPosition(p.x, p.y);
				collData.item.transform.localEulerAngles = new Vector3(0f, 0f, put.z);
			}
		}

		protected virtual void ResetBlinkTime()
		{
			blinkTime = Random.Range(2f, 5f);
		}

		// Seated, the figure drops by its folded legs; otherwise it stands on the item's origin.
		protected virtual void ResetPosition()
		{
			model.localPosition = new Vector3(0f, attachType == AttachType.Sit ? -SIT_DROP : 0f, model.localPosition.z);
		}

		public override void ResetState()
		{
			base.ResetState();
			ResetPosition();
			ResetComponentState();
			CalculateHeight();
		}

		public override void TouchDown(TouchEventData touchEventData)
		{
			base.TouchDown(touchEventData);
			ResetComponentState();
			ResetPosition();
		}

		public override void TouchUp(TouchEventData touchEventData)
		{
			base.TouchUp(touchEventData);
			ResetPosition();
			CalculateHeight();
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			LateUpdateAction();
		}

		protected virtual void LateUpdateAction()
		{
			LateUpdateBlink();
			LateUpdateCure();
			face.LatedUpdate();
		}

		protected void LateUpdateBlink()
		{
			if ((blinkTime -= Time.deltaTime) <= 0f)
			{
				face.Blink();
				ResetBlinkTime();
			}
		}

		// A medicine held at the mouth for CURE_TIME cures the character, who looks happy.
		protected void LateUpdateCure()
		{
			if (medicine != null && cureTimer < CURE_TIME && (cureTimer += Time.deltaTime) >= CURE_TIME)
			{
				ChangeFaceAnimation(Face.State.Happy);
			}
		}

		// Drops a cure in progress.
		protected virtual void ResetComponentState()
		{
			medicine = null;
			cureTimer = 0f;
			isLock = false;
		}

		// The item collider reaches from the feet to the top of the head.
		public virtual void CalculateHeight()
		{
			BoxCollider2D box = coll as BoxCollider2D;
			SpriteRenderer sr = head.transform.GetComponent<SpriteRenderer>();
			if (box != null && sr != null && sr.sprite != null)
			{
				float h = box.transform.InverseTransformPoint(sr.bounds.max).y;
				box.size = new Vector2(box.size.x, h);
				box.offset = new Vector2(box.offset.x, h / 2f);
			}
		}

		protected void ChangeFaceAnimation(Face.State state)
		{
			face.SetState(state);
		}

		public override void PackData(JSONObject obj)
		{
			archiveData.topsId = GetTopsId();
			base.PackData(obj);
			PackDetialData(obj);
		}

		// Keys only some characters save; those of this content keep everything in the common keys.
		protected virtual void PackDetialData(JSONObject obj)
		{
		}
	}
}
