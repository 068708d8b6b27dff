/*
 * Acts as a baby character built from a body, head and face rig, with triggers on the head, face,
 * mouth and body. It swaps its tops when a BabyClothingItem is dropped on it and drops the garment
 * it was wearing back into the scene. Collision handling tries seats first, then baby beds it lies
 * on at 90 degrees, and only then the base character logic. Position reset, component reset,
 * height calculation and detail packing are overridden to do nothing. Per-frame work covers only
 * blinking, cure updates and the face.
 */
using Game.Component.Character;
using Game.Core;
using Game.Const;
using Game.Main.Model;
using Game.Main.View;
using Game.Manager;
using UnityEngine;

namespace Game.Component
{
	public class BabyItem : CharacterItem
	{
		public BabyItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
		}

		protected override void InitCharacter()
		{
			body = new Body(model.Find("Body"), 0, -1, 0, 0, 0);
			head = new Head(model.Find("Body/Head"), -2);
			face = new Face(model.Find("Body/Head/Face"));
			InitComponentTrigger(head.transform.gameObject, ItemComponentTrigger.Type.Head, null, null, OnComponentAttachItemTrigger);
			InitComponentTrigger(face.transform.gameObject, ItemComponentTrigger.Type.Face, null, null, OnComponentAttachItemTrigger);
			// Only the mouth gets enter and exit handlers. The head, face and body use the attach
			// handler for items dropped onto them.
			InitComponentTrigger(face.mouth.gameObject, ItemComponentTrigger.Type.Mouth, OnComponentEnterTrigger, OnComponentExitTrigger);
			InitComponentTrigger(body.transform.gameObject, ItemComponentTrigger.Type.Body, null, null, OnComponentAttachItemTrigger);
			InitTops(archiveData.topsId);
			InitBody(archiveData.bodyId, archiveData.bodyColor);
			InitHead(archiveData.headId);
			InitFace(archiveData.browId, archiveData.eyeId, archiveData.noseId, archiveData.mouthId, archiveData.featureId);
			ResetBlinkTime();
		}

		public override void InitBody(int id, Color32 color)
		{
			body.SetColor(color);
		}

		public bool ChangeTops(BabyClothingItem tops)
		{
			// A locked baby refuses the garment, so BabyClothingItem leaves it in the scene.
			if (isLock)
			{
				return false;
			}
			// The clothing item matching the current tops is created at the baby and dropped 0.4
			// units below. With no match, the old tops is simply replaced.
			ItemData oldClothingData = Singleton<SceneModel>.Instance.GetBabyClothingDataByTopsId(body.topsId);
			if (oldClothingData != null)
			{
				BaseItem oldClothing = Singleton<Scene>.Instance.CreateItem(oldClothingData.id, transform.position);
				oldClothing.DropDown(transform.position + new Vector3(0f, -0.4f, 0f));
			}
			InitTops(tops.itemData.topsId);
			Singleton<AudioManager>.Instance.PlaySound("sound_explode");
			Singleton<EffectManager>.Instance.ShowEffect(PathConst.EFFECT + "efc_explode_1", transform.position + new Vector3(0f, 0.4f, -0.003f), 1f);
			Singleton<EffectManager>.Instance.ShowEffect(PathConst.EFFECT + "efc_blink_1", transform.position + new Vector3(0f, 0.4f, -0.003f), 3f);
			return true;
		}

		public override void InitTops(int id)
		{
			Transform resource = Singleton<AssetBundleManager>.Instance.characterResource.transform;
			body.SetTops(id, resource.Find("Model/Body/BabyClothing/" + id));
		}

		protected override void ResetPosition()
		{
		}

		protected override void LateUpdateAction()
		{
			LateUpdateBlink();
			LateUpdateCure();
			face.LatedUpdate();
		}

		protected override void ResetBlinkTime()
		{
			// The next blink comes after a random 3 to 6 seconds.
			blinkTime = Random.Range(3f, 6f);
		}

		protected override void ResetComponentState()
		{
		}

		public override void CalculateHeight()
		{
		}

		protected override void CheckColls()
		{
			for (int i = 0; i < itemColls.Count; i++)
			{
				ColliderData colliderData = itemColls[i];
				// Items that cannot seat the baby, or that refuse AttachItem, are skipped. The
				// first item that accepts ends the method.
				if (colliderData == null || colliderData.item == null || !colliderData.item.CanSit() || !colliderData.item.AttachItem(this, DepthType.Front, AttachType.Sit, false))
				{
					continue;
				}
				// With sitType 1 the baby falls to the sit point, and with sitType 3 it snaps
				// there at zero local offset. Any other sitType tries a spot on the item's
				// platform and otherwise falls to the item's model position.
				if (colliderData.item.itemData.sitType == 1)
				{
					FreeFall(transform.position, colliderData.item.GetSitPoint().position);
				}
				else if (colliderData.item.itemData.sitType == 3)
				{
					SetArchiveDataPosition(colliderData.item.GetSitPoint().position);
					MoveToLocalPosition(Vector3.zero);
				}
				else
				{
					PlacePointData placePointData = CheckPlatform(transform.position, 10, colliderData.item.GetPlatform());
					if (placePointData.result)
					{
						FreeFall(transform.position, placePointData.position);
					}
					else
					{
						FreeFall(transform.position, colliderData.item.model.position);
					}
				}
				return;
			}
			for (int j = 0; j < platformColls.Count; j++)
			{
				ColliderData colliderData = platformColls[j];
				// A bed counts only when its platform collider is not above the baby's position
				// and it accepts a lying attach.
				if (colliderData.item.itemData.scriptType == ItemScriptTypeConst.BABY_BED && colliderData.coll.transform.position.y <= transform.position.y && colliderData.item.CanLie() && colliderData.item.AttachItem(this, DepthType.Ahead, AttachType.LieLeftPlace, false))
				{
					PlacePointData placePointData = CheckPlatform(transform.position, 10, colliderData.item.GetPlatform(), false, true, 90f);
					if (placePointData.result)
					{
						FreeFall(transform.position, placePointData.position);
					}
					else
					{
						FreeFall(transform.position, colliderData.item.model.position);
					}
					return;
				}
			}
			base.CheckColls();
		}

		public override void TouchDown(TouchEventData touchEventData)
		{
			base.TouchDown(touchEventData);
			// Picking the baby up switches its face to the happy animation.
			ChangeFaceAnimation(Face.State.Happy);
		}

		protected override int CalculateAngle()
		{
			if (attachType == AttachType.LieLeftPlace)
			{
				// Lying in a bed rotates the baby 90 degrees, matching the 90 passed to
				// CheckPlatform when it was laid down.
				return 90;
			}
			return base.CalculateAngle();
		}

		protected override void PackDetialData(SimpleJSON.JSONObject obj)
		{
		}
	}
}
