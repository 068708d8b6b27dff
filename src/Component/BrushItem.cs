/*
 * A BaseItem subclass holding a public Color32 paintColor and a two-value State enum.
 */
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

		public BrushItem()
		{
		}

		public void SetState(State val)
		{
		}
	}
}
