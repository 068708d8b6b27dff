/*
 * Acts as a dispenser. Each quick tap spawns one item, picked at random from the configured create
 * ids, at the "CreatePoint" child and drops it with an effect. This continues until the number of
 * tracked creations reaches createAmount; after that a tap only plays an error sound. CheckState
 * shows the "Empty" child at that limit and hides it again below it. It runs after Init, after
 * each spawn and whenever a created item is removed, so the display follows the tracked count.
 */
using Game.Core;
using Game.Const;
using Game.Main.Model;
using Game.Main.View;
using Game.Manager;
using UnityEngine;

namespace Game.Component
{
	public class ATMItem : BaseItem
	{
		public enum State
		{
			Full,
			Empty
		}

		private State state;
		private Sprite fullSprite;

		public ATMItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			CheckState();
		}

		public override void QuicklyTouch(TouchEventData touchEventData)
		{
			base.QuicklyTouch(touchEventData);
			// A tap is refused when there is no id list or when createIndexs already holds
			// createAmount or more entries. For example, with createAmount 3 and three tracked
			// creations, a tap only plays the error sound.
			if (itemData.createIds == null || archiveData.createIndexs.Count >= itemData.createAmount)
			{
				Singleton<AudioManager>.Instance.PlaySound("sound_atm_error");
			}
			else
			{
				Transform createPoint = model.Find("CreatePoint");
				BaseItem item = Singleton<Scene>.Instance.CreateItem(itemData.createIds[UnityEngine.Random.Range(0, itemData.createIds.Length)], createPoint.position);
				if (item != null)
				{
					AddCreateItem(item);
					item.DropDown(transform.position);
					CheckState();
					Singleton<EffectManager>.Instance.ShowEffect(PathConst.EFFECT + "efc_explode_1", item.transform.position + new Vector3(0f, 0.4f, -0.0004f), 2);
				}
				Singleton<AudioManager>.Instance.PlaySound("sound_atm");
			}
		}

		private void CheckState()
		{
			// state starts as Full, the default enum value, so "Empty" is switched only when the
			// state actually changes. Repeated checks at the same count do nothing.
			if (archiveData.createIndexs.Count < itemData.createAmount)
			{
				if (state == State.Empty)
				{
					model.Find("Empty").gameObject.SetActive(false);
					state = State.Full;
				}
			}
			else if (state == State.Full)
			{
				model.Find("Empty").gameObject.SetActive(true);
				state = State.Empty;
			}
		}

		public override void RemoveCreateItem(BaseItem item)
		{
			base.RemoveCreateItem(item);
			CheckState();
		}
	}
}
