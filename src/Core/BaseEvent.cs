/*
 * Carries an event name and an optional parameter object. The name selects the handler list in
 * EventObject.Fire, and Fire fills sender with the dispatching object.
 */
namespace Game.Core
{
    public class BaseEvent
    {
        public object sender;
        protected string eventName;
        protected object parameters;

        /// <summary>
        /// Parameters default to null.
        /// </summary>
        public BaseEvent(string eventName) : this(eventName, null)
        {
        }

        public BaseEvent(string eventName, object parameters)
        {
            this.eventName = eventName;
            this.parameters = parameters;
        }
        public string EventName
        {
            get { return eventName; }
        }
        public object Parameters
        {
            get { return parameters; }
        }
    }
}
