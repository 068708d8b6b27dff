using Game.Core;
using Game.Main.Model;
using Game.Main.View;
using UnityEngine;

namespace Game.Component
{
	/// <summary>
	/// An item on a cable: its "Rope" child (a sprite one unit long) is stretched each frame from the item's model to
	/// the model of the item it is linked to, the first of the script type in scriptParams, while both are on the floor.
	/// </summary>
	public class LinkRopeItem : BaseItem
	{
		private Transform rope;
		private int linkScriptType;
		private BaseItem link;

		public LinkRopeItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			rope = transform.Find("Rope");
			int.TryParse(itemData.scriptParams, out linkScriptType);
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			if (rope == null)
			{
				return;
			}
			if (link == null && linkScriptType > 0)
			{
				link = Singleton<Scene>.Instance.GetItemByScriptType(linkScriptType);
			}
			bool show = link != null && archiveData.layer == 0 && link.archiveData.layer == 0;
			rope.gameObject.SetActive(show);
			if (show)
			{
				Vector3 from = model.position;
				Vector3 d = link.model.position - from;
				rope.position = new Vector3(from.x + d.x / 2f, from.y + d.y / 2f, from.z);
				rope.eulerAngles = new Vector3(0f, 0f, (float)System.Math.Atan2(d.y, d.x) * Mathf.Rad2Deg);
				float s = transform.lossyScale.x;
				rope.localScale = new Vector3(((Vector2)d).magnitude / (s == 0f ? 1f : s), 1f, 1f);
			}
		}
	}
}
