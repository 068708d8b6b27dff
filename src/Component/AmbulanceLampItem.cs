/*
 * Acts as a switch that, on each quick tap, toggles the flashing lights of the scene's ambulance
 * container. The container is found by script type on first use and cached. If no container
 * exists, the tap does nothing and the lookup is retried on the next tap.
 */
using Game.Const;
using Game.Core;
using Game.Main.Model;
using Game.Main.View;

namespace Game.Component
{
	public class AmbulanceLampItem : BaseItem
	{
		private AmbulanceContainerItem container;

		public AmbulanceLampItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
		}

		public override void QuicklyTouch(TouchEventData touchEventData)
		{
			base.QuicklyTouch(touchEventData);
			if (container == null)
			{
				BaseItem itemByScriptType = Singleton<Scene>.Instance.GetItemByScriptType(ItemScriptTypeConst.AMBULANCE_CONTAINER);
				if (itemByScriptType != null)
				{
					container = (AmbulanceContainerItem)itemByScriptType;
				}
			}
			if (container != null)
			{
				container.ChangeLampState();
			}
		}
	}
}
