/*
 * Acts as a rope-linked machine that tracks character body triggers touching it. It tells the
 * scene's displayer item to show the most recently entered character, or to clear when none
 * remain. Triggers are kept in entry order, and when the current target leaves, the latest one
 * still touching becomes the target. Touch down and touch up both clear the list, and release also
 * clears the displayer.
 */
using Game.Const;
using Game.Core;
using Game.Main.Model;
using Game.Main.View;
using System.Collections.Generic;

namespace Game.Component
{
	public class BMachineItem : LinkRopeItem
	{
		private ItemComponentTrigger target;
		private BaseItem displayer;
		private List<ItemComponentTrigger> triggers = new List<ItemComponentTrigger>();

		public BMachineItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
		}

		protected override void OnItemCompTriggerEnter(ColliderData collData)
		{
			base.OnItemCompTriggerEnter(collData);
			// Only Body triggers owned by character-type items count, and each trigger is added
			// once.
			if (collData.trigger != null && collData.trigger.type == ItemComponentTrigger.Type.Body && collData.trigger.owner.itemData.scriptType == ItemScriptTypeConst.CHARACTER && !triggers.Contains(collData.trigger))
			{
				triggers.Add(collData.trigger);
				target = collData.trigger;
				CheckDisplayerState();
			}
		}

		protected override void OnItemCompTriggerExit(ColliderData collData)
		{
			base.OnItemCompTriggerExit(collData);
			triggers.Remove(collData.trigger);
			if (collData.trigger == target)
			{
				if (triggers.Count > 0)
				{
					// The target falls back to the latest remaining entry. For example, if A, B
					// and C enter and C leaves, B becomes the target.
					target = triggers[triggers.Count - 1];
				}
				else
				{
					target = null;
				}
				CheckDisplayerState();
			}
		}

		public override void TouchDown(TouchEventData touchEventData)
		{
			base.TouchDown(touchEventData);
			// Picking the machine up resets tracking. Triggers entered during the drag refill the
			// list until release clears it again.
			triggers.Clear();
			target = null;
		}

		public override void TouchUp(TouchEventData touchEventData)
		{
			base.TouchUp(touchEventData);
			triggers.Clear();
			target = null;
			CheckDisplayerState();
		}

		private void CheckDisplayerState()
		{
			if (target != null)
			{
				if (GetDisplayer() != null && target.owner != null)
				{
					((BMachineDisplayerItem)GetDisplayer()).ShowDisplayer((CharacterItem)target.owner);
				}
			}
			else if (GetDisplayer() != null)
			{
				((BMachineDisplayerItem)GetDisplayer()).ShowDisplayer(null);
			}
		}

		private BaseItem GetDisplayer()
		{
			// The displayer is cached after the first successful lookup. CheckDisplayerState casts
			// it to BMachineDisplayerItem.
			if (displayer == null)
			{
				displayer = Singleton<Scene>.Instance.GetItemByScriptType(ItemScriptTypeConst.B_MACHINE_DISPLAYER);
			}
			return displayer;
		}
	}
}
