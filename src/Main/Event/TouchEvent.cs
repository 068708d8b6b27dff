namespace Game.Main.Event
{
    public class TouchEvent
    {
        public enum TouchEvt
        {
            TOUCH_DOWN,
            TOUCH_MOVE,
            TOUCH_UP
        }
    }
}
