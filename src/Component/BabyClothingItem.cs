/*
 * Acts as a baby garment shown folded as an icon sprite or unfolded as a full body sprite from the
 * character resource bundle. It unfolds when picked up empty or when it rests on a hanger or
 * clothing machine, and it folds anywhere else, re-checking after reset and release. When dropped
 * empty onto a baby's body trigger and the baby accepts it through ChangeTops, it fires an event
 * asking for its own removal. While folded and empty it can take one item; unfolded, or already
 * holding one, it takes none.
 */
using BasicScript.Component;
using Game.Const;
using Game.Core;
using Game.Main.Model;
using Game.Manager;
using UnityEngine;

namespace Game.Component
{
	public class BabyClothingItem : BaseItem
	{
		public enum State
		{
			Fold,
			Unfold
		}

		/// <summary>
		/// state defaults to Fold, so SetState(Fold) on a fresh item changes nothing.
		/// </summary>
		public State state;
		public Transform body;
		public int topsIconId;
		private bool isInitBody;
		private SpriteAssets spriteAssets;
		private Transform icon;

		public BabyClothingItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			body = model.Find("Body");
			icon = model.Find("Icon");
			spriteAssets = transform.GetComponent<SpriteAssets>();
			// The icon sprite is looked up in the item's SpriteAssets by the tops id as a string.
			SetFoldSprite(itemData.topsId);
		}

		public void SetState(State val)
		{
			if (state != val)
			{
				state = val;
				if (state == State.Fold)
				{
					icon.gameObject.SetActive(true);
					body.gameObject.SetActive(false);
					SetPlatformColliderEnable(true);
				}
				else
				{
					icon.gameObject.SetActive(false);
					InitBody();
					body.gameObject.SetActive(true);
					SetPlatformColliderEnable(false);
				}
			}
		}

		public void InitBody()
		{
			if (!isInitBody)
			{
				isInitBody = true;
				// The body sprite is loaded on the first unfold only, from
				// "Model/Body/BabyClothing/" followed by the tops id.
				Transform resource = Singleton<AssetBundleManager>.Instance.characterResource.transform;
				ChangeSprite(body.Find("Sprite"), resource.Find("Model/Body/BabyClothing/" + itemData.topsId));
			}
		}

		public override bool CanAttatchItem()
		{
			if (childItems.Count > 0)
			{
				return false;
			}
			return base.CanAttatchItem();
		}

		public void SetFoldSprite(int id)
		{
			SpriteRenderer iconRenderer = icon.GetComponent<SpriteRenderer>();
			iconRenderer.sprite = spriteAssets.GetSprite(id.ToString());
			// The icon is raised by half its rendered height, so its bottom sits at the item's
			// origin.
			icon.localPosition = new Vector3(0f, iconRenderer.bounds.size.y / 2f, 0f);
		}

		private void ChangeSprite(Transform targetTrans, Transform spriteTrans)
		{
			if (spriteTrans == null)
			{
				// If the resource path finds nothing, the sprite is cleared and the body shows
				// nothing.
				targetTrans.GetComponent<SpriteRenderer>().sprite = null;
			}
			else
			{
				targetTrans.GetComponent<SpriteRenderer>().sprite = spriteTrans.GetComponent<SpriteRenderer>().sprite;
				targetTrans.localPosition = spriteTrans.localPosition;
			}
		}

		public override void ResetState()
		{
			base.ResetState();
			CheckState();
		}

		public override void TouchDown(TouchEventData touchEventData)
		{
			// Only an empty garment unfolds when grabbed; one holding an item keeps its current
			// state.
			if (childItems.Count < 1)
			{
				SetState(State.Unfold);
			}
			base.TouchDown(touchEventData);
		}

		public void CheckState()
		{
			gameObject.SetActive(true);
			// On a hanger-type parent or a clothing machine the garment unfolds; with any other
			// parent, or none, it folds.
			if (parentItem != null && (parentItem.itemData.type == ItemTypeConst.HANGER || parentItem.itemData.scriptType == ItemScriptTypeConst.CLOTHING_MACHINE))
			{
				SetState(State.Unfold);
			}
			else
			{
				SetState(State.Fold);
			}
		}

		public override void TouchUp(TouchEventData touchEventData)
		{
			base.TouchUp(touchEventData);
			CheckState();
		}

		protected override void OnTriggerEnter2D(Collider2D collision)
		{
			// While an unfolded garment is dragged, entering a character's left or right hand
			// trigger is not passed to the base handler.
			if (isDrag && state == State.Unfold && collision.gameObject.layer == LayerConst.ITEM_COMPONENT)
			{
				ItemComponentTrigger trigger = collision.gameObject.GetComponent<ItemComponentTrigger>();
				if (trigger != null && (trigger.type == ItemComponentTrigger.Type.LeftHand || trigger.type == ItemComponentTrigger.Type.RightHand))
				{
					return;
				}
			}
			base.OnTriggerEnter2D(collision);
		}

		protected override void CheckColls()
		{
			if (childItems.Count < 1)
			{
				for (int i = 0; i < itemCompColls.Count; i++)
				{
					ItemComponentTrigger.Type type = itemCompColls[i].trigger.type;
					// The first baby body that accepts the garment ends the check. Removal is
					// requested through game.remove_item with this item's archive index, and base
					// collision handling is skipped.
					if (type == ItemComponentTrigger.Type.Body && itemCompColls[i].trigger.owner.itemData.scriptType == ItemScriptTypeConst.BABY && ((BabyItem)itemCompColls[i].trigger.owner).ChangeTops(this))
					{
						GlobalEventSystem.Fire(new BaseEvent("game.remove_item", archiveData.index));
						return;
					}
				}
			}
			base.CheckColls();
		}

		public override bool CanPlaceItem(BaseItem item)
		{
			// Nothing can be placed on an unfolded garment or on one that already holds an item.
			if (state == State.Unfold || childItems.Count > 0)
			{
				return false;
			}
			return base.CanPlaceItem(item);
		}

		protected override bool CanPlaceOnPlatform(BaseItem item)
		{
			if (childItems.Count > 0 && item.itemData.type == ItemTypeConst.HANGER)
			{
				return false;
			}
			return base.CanPlaceOnPlatform(item);
		}

		public override void PackData(SimpleJSON.JSONObject obj)
		{
			base.PackData(obj);
			obj["17"] = topsIconId;
		}
	}
}
