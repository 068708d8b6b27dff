namespace Game.Main.Event
{
    public class LoadEvent
    {
        public const string LOAD_COMPLETE = "load.complete";
    }
}
