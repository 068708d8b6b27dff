/*
 * Acts as the ambulance's rear compartment. A tap slides its door over one second between its
 * original local x and 3.24 units further, moving the collider offset along with it. When the door
 * is closed, the platform and child colliders are disabled. Taps are ignored while the vehicle
 * moves or the door animates. The owning AmbulanceItem drives IsMove, which spins both tyres and
 * turns the flashing lights on or off, and AmbulanceLampItem toggles the lights through
 * ChangeLampState. When a close animation finishes, the scene's ambulance is notified through
 * DoorClosed.
 */
using BasicScript.Component;
using Game.Const;
using Game.Core;
using Game.Main.Model;
using Game.Main.View;
using Game.Manager;
using Game.XH;
using UnityEngine;

namespace Game.Component
{
	public class AmbulanceContainerItem : BaseItem
	{
		public enum State
		{
			Close,
			Open
		}

		private enum Anim
		{
			Static,
			Close,
			Open
		}

		private Transform door;
		private float originalDoorX;
		private float endDoorX;
		private Anim anim;
		private float animTimer;
		private float doorX;
		/// <summary>
		/// Init only stores the loaded state. ResetState applies it through SetState, which
		/// positions the door and sets the colliders.
		/// </summary>
		private State state;
		private AmbulanceItem ambulance;
		private FrameAnimation light1Anim;
		private FrameAnimation light2Anim;
		private Transform leftTyre;
		private Transform rightTyre;
		private bool isMove;
		private bool isLampOpen;
		private float moveTimer;

		public AmbulanceContainerItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			door = model.Find("Door");
			originalDoorX = door.localPosition.x;
			endDoorX = originalDoorX + 3.24f;
			leftTyre = model.Find("LeftTyre");
			rightTyre = model.Find("RightTyre");
			light1Anim = model.Find("Light1").GetComponent<FrameAnimation>();
			light2Anim = model.Find("Light2").GetComponent<FrameAnimation>();
			state = (State)data.state;
		}

		public override void ResetState()
		{
			base.ResetState();
			SetState(state);
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			if (isMove)
			{
				moveTimer += Time.deltaTime;
				// Tyres turn at 180 degrees per second of accumulated movement time. moveTimer is
				// not reset in this class, so rotation continues from the last angle.
				XHTransform.SetLocalRotationZ(leftTyre, moveTimer * 180f);
				XHTransform.SetLocalRotationZ(rightTyre, moveTimer * 180f);
			}
			if (anim != Anim.Static)
			{
				animTimer += Time.deltaTime;
				if (anim == Anim.Open)
				{
					// animTimer rises by 1 per second, so the slide takes one second; at 0.5 s the
					// door sits at originalDoorX + 1.62. Mathf.Lerp clamps t at 1, so the last
					// frame lands exactly on the end.
					doorX = Mathf.Lerp(originalDoorX, endDoorX, animTimer);
					SetDoorLocalX(doorX);
					SetCollOffsetX(doorX);
					if (animTimer >= 1f)
					{
						anim = Anim.Static;
					}
					return;
				}
				// Closing lerps back the other way. The ambulance is told through DoorClosed only
				// once the door is fully shut.
				doorX = Mathf.Lerp(endDoorX, originalDoorX, animTimer);
				SetDoorLocalX(doorX);
				SetCollOffsetX(doorX);
				if (animTimer >= 1f)
				{
					anim = Anim.Static;
					AmbulanceItem ambulanceItem = GetAmbulanceItem();
					if (ambulanceItem != null)
					{
						ambulanceItem.DoorClosed();
					}
				}
			}
		}

		private AmbulanceItem GetAmbulanceItem()
		{
			if (ambulance == null)
			{
				// The ambulance is looked up lazily and cached. If the scene has none, the result
				// stays null and the lookup is retried on the next call.
				BaseItem itemByScriptType = Singleton<Scene>.Instance.GetItemByScriptType(ItemScriptTypeConst.AMBULANCE);
				if (itemByScriptType != null)
				{
					ambulance = (AmbulanceItem)itemByScriptType;
				}
			}
			return ambulance;
		}

		public void IsMove(bool val)
		{
			isMove = val;
			// Starting to move always lights the lamps and stopping always darkens them,
			// overriding any manual toggle.
			if (isMove)
			{
				IsLampOpen(true);
			}
			else
			{
				IsLampOpen(false);
			}
		}

		public void ChangeLampState()
		{
			IsLampOpen(!isLampOpen);
		}

		public void IsLampOpen(bool val)
		{
			// The guard prevents duplicate sound and animation calls. Switching off returns both
			// light animations to their first frame before stopping them.
			if (isLampOpen != val)
			{
				isLampOpen = val;
				if (isLampOpen)
				{
					PlayDragSound();
					light1Anim.Play();
					light2Anim.Play();
				}
				else
				{
					StopDragSound();
					light1Anim.GotoFirstFrame();
					light1Anim.Stop();
					light2Anim.GotoFirstFrame();
					light2Anim.Stop();
				}
			}
		}

		public override void QuicklyTouch(TouchEventData touchEventData)
		{
			base.QuicklyTouch(touchEventData);
			// Taps are ignored while driving or mid-animation, so the door never reverses partway.
			if (isMove || anim != Anim.Static)
			{
				return;
			}
			if (state == State.Open)
			{
				anim = Anim.Close;
				// SetState switches the state and colliders at once. The door position it sets is
				// overwritten over the next second by the animation in LateUpdate.
				SetState(State.Close);
			}
			else if (state == State.Close)
			{
				anim = Anim.Open;
				SetState(State.Open);
			}
			Singleton<AudioManager>.Instance.PlaySound("sound_ambulance_door");
			animTimer = 0f;
		}

		public void SetState(State val)
		{
			state = val;
			if (state == State.Close)
			{
				SetDoorLocalX(originalDoorX);
				SetCollOffsetX(originalDoorX);
				SetPlatformColliderEnable(false);
				SetChildsColliderEnabled(false);
			}
			else
			{
				SetDoorLocalX(endDoorX);
				SetCollOffsetX(endDoorX);
				SetPlatformColliderEnable(true);
				SetChildsColliderEnabled(true);
			}
		}

		public override bool AttachItem(BaseItem item, DepthType depthType, AttachType attachType, bool updatePosition)
		{
			bool result = base.AttachItem(item, depthType, attachType, updatePosition);
			// Items attached while the door is closed have all their colliders disabled, matching
			// the disabled child colliders of the closed state.
			if (result && state == State.Close)
			{
				item.SetAllCollidersEnabled(false);
			}
			return result;
		}

		private void SetDoorLocalX(float x)
		{
			if (door != null)
			{
				XHTransform.SetLocalX(door, x);
			}
		}

		private void SetCollOffsetX(float x)
		{
			if (coll != null)
			{
				// The collider's x offset follows the door's local x, so the collider moves with
				// the sliding door.
				coll.offset = new Vector2(x, coll.offset.y);
			}
		}

		public override void PackData(SimpleJSON.JSONObject obj)
		{
			base.PackData(obj);
			obj["33"] = (int)state;
		}
	}
}
