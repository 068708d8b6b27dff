/*
 * Acts as a two-state alarm lamp toggled by quick taps. While open, it alternates its red and
 * green lamp children every 0.3 seconds and plays the drag sound. While closed, it shows green and
 * stops the sound. Init restores the state from archive data, and PackData writes it back under
 * key "33".
 */
using Game.Core;
using Game.Main.Model;
using Game.Main.View;
using UnityEngine;

namespace Game.Component
{
	public class AlertorItem : BaseItem
	{
		private enum State
		{
			Close,
			Open
		}

		private State state;
		private GameObject red;
		private GameObject green;
		private int curIndex;
		private float waitTimer;

		public AlertorItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			red = model.Find("Red").gameObject;
			green = model.Find("Green").gameObject;
			SetState((State)data.state);
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			if (state != State.Open)
			{
				return;
			}
			waitTimer += Time.deltaTime;
			if (waitTimer > 0.3f)
			{
				waitTimer = 0f;
				curIndex++;
				// curIndex parity picks the lamp: an even value shows red and an odd value shows
				// green, so each 0.3 s tick flips it.
				SetLampState(curIndex % 2 == 0);
			}
		}

		public override void QuicklyTouch(TouchEventData touchEventData)
		{
			base.QuicklyTouch(touchEventData);
			if (state == State.Close)
			{
				SetState(State.Open);
				// Starting at 1 makes the first lamp green, and the first tick 0.3 s later turns
				// it red.
				curIndex = 1;
				waitTimer = 0f;
				SetLampState(curIndex % 2 == 0);
			}
			else
			{
				SetState(State.Close);
				curIndex = 0;
				SetLampState(curIndex % 2 == 0);
			}
		}

		private void SetLampState(bool isRed)
		{
			red.SetActive(isRed);
			green.SetActive(!isRed);
		}

		private void SetState(State val)
		{
			// Only a real change starts or stops the sound. Init calls SetState but does not set
			// the lamps.
			if (state != val)
			{
				state = val;
				if (state == State.Open)
				{
					PlayDragSound();
				}
				else
				{
					StopDragSound();
				}
			}
		}

		public void SetModelEnabled(bool val)
		{
			if (model != null)
			{
				model.gameObject.SetActive(val);
			}
		}

		public override void PackData(SimpleJSON.JSONObject obj)
		{
			base.PackData(obj);
			obj["33"] = (int)state;
		}
	}
}
