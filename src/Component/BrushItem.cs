using Game.Main.Model;
using UnityEngine;

namespace Game.Component
{
	public class BrushItem : BaseItem
	{
		public enum State
		{
			Default,
			Up
		}

		public Color32 paintColor;
		private State state;

		public BrushItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			paintColor = itemData.color;
		}

		public void SetState(State val)
		{
			state = val;
		}
	}
}
