namespace Game.Core
{
    /// <summary>
    /// Game-wide events from items to the controller, on one shared EventObject.
    /// </summary>
    public static class GlobalEventSystem
    {
        private static EventObject eventObject = new EventObject("GlobalEventSystem");

        public static bool Bind(string eventName, EventObjectHandler handler)
        {
            return eventObject.Bind(eventName, handler);
        }

        public static bool Fire(BaseEvent evt)
        {
            return eventObject.Fire(evt);
        }
    }
}
