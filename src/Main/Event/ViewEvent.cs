namespace Game.Main.Event
{
    public class ViewEvent
    {
        public const string VIEW_OPEN = "view.open";
    }
}
