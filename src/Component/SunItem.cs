using Game.Main.Model;
using SimpleJSON;

namespace Game.Component
{
	/// <summary>
	/// Close is full daylight; Open is night.
	/// </summary>
	public class SunItem : BaseItem
	{
		public enum State
		{
			Close,
			Open
		}

		public State state;

		public SunItem()
		{
		}

		public override void Init(ItemArchiveData data)
		{
			base.Init(data);
			state = (State)data.state;
		}

		public override void PackData(JSONObject obj)
		{
			base.PackData(obj);
			obj["33"] = (int)state;
		}
	}
}
