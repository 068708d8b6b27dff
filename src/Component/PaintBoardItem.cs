using UnityEngine;

namespace Game.Component
{
	public class PaintBoardItem : BaseItem
	{
		// The colour of the brush that is up.
		public Color32 paintColor;

		public PaintBoardItem()
		{
		}
	}
}
