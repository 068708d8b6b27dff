using Game.Main.Model;
using Game.XH;
using UnityEngine;

namespace Game.Component
{
	public class BMachineDisplayerItem : BaseItem
	{
		public BMachineDisplayerItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
		}

		/// <summary>
		/// A null item hides the screen. Otherwise one child is shown: index 2 by default, or 0 or
		/// 1 at random when the tops id is between 5 and 11.
		/// </summary>
		public void ShowDisplayer(CharacterItem item)
		{
			Transform transform = model.Find("Displayer");
			if (item == null)
			{
				XHTransform.SetObjectActive(transform, false);
			}
			else
			{
				XHTransform.SetObjectActive(transform, true);
				int topsId = item.GetTopsId();
				int num = 2;
				if (topsId > 4 && topsId < 12)
				{
					num = UnityEngine.Random.Range(0, 2);
				}
				int childCount = transform.childCount;
				for (int i = 0; i < childCount; i++)
				{
					if (i == num)
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
					else
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
