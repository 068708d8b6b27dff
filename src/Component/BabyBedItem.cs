/*
 * Acts as a bed that reports that something can lie on it, which BabyItem checks before attaching
 * to a baby bed; otherwise it defers to the base item.
 */
using Game.Main.Model;

namespace Game.Component
{
	public class BabyBedItem : BaseItem
	{
		public BabyBedItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
		}

		public override bool CanLie()
		{
			return true;
		}

		protected override int CalculateAngle()
		{
			return base.CalculateAngle();
		}
	}
}
