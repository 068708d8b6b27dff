/*
 * Acts as the ambulance vehicle, configured from comma-separated script params. Type 1 drives a
 * single leg. Type 2 drives two legs and carries a scene id to switch to. Each leg slides the
 * ambulance left over five seconds with its colliders off, while the container's tyres and lights
 * run. Type 2 reaches point 1 first; the container's DoorClosed call then sends it to point 2,
 * blocks touch input and, for a positive scene id, fires a change-scene event about two seconds
 * later.
 */
using Game.Const;
using Game.Core;
using Game.Main.Model;
using Game.XH;
using UnityEngine;

namespace Game.Component
{
	public class AmbulanceItem : BaseItem
	{
		private int type;
		private int curPointIndex;
		private float[] moveDists;
		private bool isPlayAnim;
		private float animTimer;
		private float startMoveX;
		private float targetMoveX;
		private float originalX;
		private float originalY;
		private float waitChangeSceneTimer;
		private int changeSceneId;
		private AmbulanceContainerItem container;

		public AmbulanceItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			// Type 1 reads "1,dist" and any other type reads "type,sceneId,dist1,dist2". For
			// example, "2,5,4.5,6" gives changeSceneId 5 and legs of 4.5 and 6.
			string[] args = data.itemData.scriptParams.Split(',');
			type = int.Parse(args[0]);
			if (type == 1)
			{
				moveDists = new float[1];
				moveDists[0] = float.Parse(args[1]);
			}
			else
			{
				changeSceneId = int.Parse(args[1]);
				moveDists = new float[2];
				moveDists[0] = float.Parse(args[2]);
				moveDists[1] = float.Parse(args[3]);
			}
		}

		public override void ResetState()
		{
			base.ResetState();
			// The position at reset is saved as the original, so PackData writes this spot rather
			// than a mid-drive position.
			originalX = transform.position.x;
			originalY = transform.position.y;
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			if (isPlayAnim)
			{
				// Dividing by 5 makes each leg take five seconds; a 6-unit leg moves 1.2 units per
				// second.
				animTimer += Time.deltaTime / 5f;
				XHTransform.SetX(transform, Mathf.Lerp(startMoveX, targetMoveX, animTimer));
				if (animTimer >= 1f)
				{
					if (container != null)
					{
						container.IsMove(false);
					}
					isPlayAnim = false;
					// Children are re-enabled after a type 1 leg or on arrival at point 1. After
					// the point 2 leg they stay disabled.
					if (curPointIndex <= 1)
					{
						SetChildsEnabled(true);
					}
				}
			}
			if (waitChangeSceneTimer > 0f)
			{
				// Halving the decrement makes the 1.0 set in DoorClosed last two seconds. The
				// event fires once, on the frame the timer crosses zero.
				waitChangeSceneTimer -= Time.deltaTime / 2f;
				if (waitChangeSceneTimer <= 0f)
				{
					GlobalEventSystem.Fire(new BaseEvent("game.change_scene_by_ambulance", changeSceneId));
				}
			}
		}

		protected override void SetChildItemLayer(BaseItem item, int layer, int mapId)
		{
			// The given map id is ignored, and child layers always use 102.
			base.SetChildItemLayer(item, layer, 102);
		}

		public void MoveToPoint0()
		{
			if (!isPlayAnim && type == 1)
			{
				// The ambulance first jumps right by the leg distance and then drives back left,
				// so it ends where it started.
				XHTransform.SetX(transform, transform.position.x + moveDists[0]);
				startMoveX = transform.position.x;
				targetMoveX = startMoveX - moveDists[0];
				animTimer = 0f;
				isPlayAnim = true;
				SetChildsEnabled(false);
				for (int i = 0; i < childItems.Count; i++)
				{
					BaseItem child = childItems[i];
					// Only the first container child is used. Its door is forced shut and its move
					// state switched on.
					if (child != null && child.itemData.scriptType == ItemScriptTypeConst.AMBULANCE_CONTAINER)
					{
						container = (AmbulanceContainerItem)child;
						container.SetState(AmbulanceContainerItem.State.Close);
						container.IsMove(true);
						break;
					}
				}
			}
		}

		public void MoveToPoint1()
		{
			// curPointIndex gates the legs, so point 1 runs once and point 2 only after it.
			if (!isPlayAnim && type == 2 && curPointIndex == 0)
			{
				startMoveX = transform.position.x;
				targetMoveX = startMoveX - moveDists[0];
				curPointIndex = 1;
				animTimer = 0f;
				isPlayAnim = true;
				SetChildsEnabled(false);
				for (int i = 0; i < childItems.Count; i++)
				{
					BaseItem child = childItems[i];
					if (child != null && child.itemData.scriptType == ItemScriptTypeConst.AMBULANCE_CONTAINER)
					{
						container = (AmbulanceContainerItem)child;
						container.SetState(AmbulanceContainerItem.State.Close);
						container.IsMove(true);
						break;
					}
				}
			}
		}

		public void MoveToPoint2()
		{
			if (!isPlayAnim && type == 2 && curPointIndex == 1)
			{
				startMoveX = transform.position.x;
				targetMoveX = startMoveX - moveDists[1];
				curPointIndex = 2;
				animTimer = 0f;
				isPlayAnim = true;
				SetChildsEnabled(false);
				// The container found by MoveToPoint1 is reused here. If none was found, this leg
				// runs without lights or tyre spin.
				if (container != null)
				{
					container.IsMove(true);
				}
			}
		}

		public void DoorClosed()
		{
			if (!isPlayAnim && type == 2)
			{
				// Touch on both the UI and the scene is switched off before the last leg. Nothing
				// in this class switches it back on.
				GlobalEventSystem.Fire(new BaseEvent("game.can_touch_ui", false));
				GlobalEventSystem.Fire(new BaseEvent("game.can_touch_scene", false));
				MoveToPoint2();
				if (changeSceneId > 0)
				{
					waitChangeSceneTimer = 1f;
				}
			}
		}

		private void SetChildsEnabled(bool val)
		{
			SetColliderEnabled(val);
			SetPlatformColliderEnable(val);
			for (int i = 0; i < childItems.Count; i++)
			{
				BaseItem child = childItems[i];
				// The container is skipped because it sets its own child colliders according to
				// its door state.
				if (child != null && child.itemData.scriptType != ItemScriptTypeConst.AMBULANCE_CONTAINER)
				{
					child.SetAllCollidersEnabled(val);
				}
			}
		}

		public override void PackData(SimpleJSON.JSONObject obj)
		{
			base.PackData(obj);
			obj["2"] = originalX.ToString("F5");
			obj["3"] = originalY.ToString("F5");
		}
	}
}
