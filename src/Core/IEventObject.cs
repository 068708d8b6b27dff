/*
 * Contract for named events: handlers bind and unbind by event name, and Fire delivers a
 * BaseEvent.
 */
namespace Game.Core
{
    public interface IEventObject
    {
        bool Bind(string eventName, EventObjectHandler handler);
        bool UnBind(string eventName, EventObjectHandler handler);
        bool Fire(BaseEvent evt);
        bool HasEvent(string eventName);
    }
}
