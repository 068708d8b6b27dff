/*
 * Acts as a screen whose "Displayer" child shows an image chosen from the given character's tops
 * id, or is hidden when given null.
 */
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

		public void ShowDisplayer(CharacterItem item)
		{
			Transform displayer = model.Find("Displayer");
			if (item == null)
			{
				XHTransform.SetObjectActive(displayer, false);
			}
			else
			{
				XHTransform.SetObjectActive(displayer, true);
				int topsId = item.GetTopsId();
				int shownIndex = 2;
				// Tops ids 5 to 11 exclusive (6 to 11) pick child 0 or 1 at random, since
				// Random.Range with int bounds excludes the max. All other ids show child 2. Every
				// other child is hidden, so with fewer than three children a default id shows
				// none.
				if (topsId > 4 && topsId < 12)
				{
					shownIndex = UnityEngine.Random.Range(0, 2);
				}
				int childCount = displayer.childCount;
				for (int i = 0; i < childCount; i++)
				{
					if (i == shownIndex)
					{
						displayer.GetChild(i).gameObject.SetActive(true);
					}
					else
					{
						displayer.GetChild(i).gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
