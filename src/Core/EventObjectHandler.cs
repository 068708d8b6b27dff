/*
 * Signature for event callbacks: takes the fired BaseEvent and returns nothing.
 */
namespace Game.Core
{
    public delegate void EventObjectHandler(BaseEvent evt);
}
