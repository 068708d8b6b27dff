using Game.Component.Character;
using Game.Main.Model;
using SimpleJSON;
using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// A character built from body parts (Body, Head, Face) whose part colliders take items.
	/// </summary>
	public class CharacterItem : BaseItem
	{
		protected Body body;
		protected Head head;
		protected Face face;
		protected float blinkTime;
		// A locked character refuses a change of clothes.
		protected bool isLock;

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
		}

		public int GetTopsId()
		{
			return body != null ? body.topsId : archiveData.topsId;
		}

		public virtual void InitBody(int id, Color32 color)
		{
		}

		public virtual void InitTops(int id)
		{
		}

		protected void InitHead(int id)
		{
		}

		protected void InitFace(int browId, int eyeId, int noseId, int mouthId, int featureId)
		{
		}

		/// <summary>
		/// Marks go as this character's part of the given type, with the callbacks for items
		/// entering, leaving or dropped on it.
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
		}

		protected void OnComponentExitTrigger(ColliderData collData)
		{
		}

		protected void OnComponentAttachItemTrigger(ColliderData collData)
		{
		}

		protected virtual void ResetBlinkTime()
		{
		}

		protected virtual void ResetPosition()
		{
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			LateUpdateAction();
		}

		protected virtual void LateUpdateAction()
		{
		}

		protected void LateUpdateBlink()
		{
		}

		protected void LateUpdateCure()
		{
		}

		protected virtual void ResetComponentState()
		{
		}

		public virtual void CalculateHeight()
		{
		}

		protected void ChangeFaceAnimation(Face.State state)
		{
		}

		public override void PackData(JSONObject obj)
		{
			base.PackData(obj);
			PackDetialData(obj);
		}

		// Keys only a character saves.
		protected virtual void PackDetialData(JSONObject obj)
		{
		}
	}
}
