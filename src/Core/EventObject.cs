/*
 * Dispatches named events. Handlers are stored per event name in a Hashtable of synchronized
 * ArrayLists, Bind and UnBind edit those lists, and Fire calls every handler bound to the event's
 * name in binding order. Fire works on a copy of the list, so handlers may unbind themselves or
 * others while being called. After Destroy the table is gone, and no other method may be called.
 */
using System;
using System.Collections;

namespace Game.Core
{
    public class EventObject : IEventObject, IObject
    {
        /// <summary>
        /// Maps each event name to a synchronized ArrayList of EventObjectHandler delegates. A
        /// list, once created, stays in the table even after it is emptied.
        /// </summary>
        private Hashtable events;//字典集合
        private string name;

        public EventObject() : this("EventObject")
        {
        }

        public EventObject(string name)
        {
            this.name = name;
            events = new Hashtable();
        }
        /// <summary>
        /// 绑定事件处理方法
        /// </summary>
        /// <param name="eventName">事件名称</param>
        /// <param name="handler">事件处理方法</param>
        /// <returns>如果绑定成功则返回true，否则返回false</returns>
        public virtual bool Bind(string eventName, EventObjectHandler handler)
        {
            // Hashtable rejects a null key, so eventName must not be null here, nor in UnBind,
            // Fire or HasEvent.
            if (!events.ContainsKey(eventName))
            {
                //如果没有在集合中添加，合格的实例化队列
                events.Add(eventName, ArrayList.Synchronized(new ArrayList()));
            }
            //绑定事件
            ArrayList handlers = events[eventName] as ArrayList;
            //判断是否有合法的绑定
            if (!handlers.Contains(handler))
            {
                // Delegate equality compares target and method. Binding the same method on the
                // same instance twice therefore returns false, and the method still runs once per
                // Fire.
                handlers.Add(handler);
                return true;
            }

            return false;

        }

        /// <summary>
        /// 解除绑定事件
        /// </summary>
        /// <param name="eventName">事件名称</param>
        /// <param name="handler">事件处理方法</param>
        /// <returns>如果解除绑定成功则返回true，否则返回false</returns>
        public virtual bool UnBind(string eventName, EventObjectHandler handler)
        {
            if (events.ContainsKey(eventName))
            {
                ArrayList handlers = events[eventName] as ArrayList;
                //存储绑索引
                int index = handlers.IndexOf(handler);
                // Removes only the first match. The list stays in the table even when it becomes
                // empty, so HasEvent keeps returning true and Fire returns true while calling
                // nobody.
                if (index > -1)
                {
                    //删除绑定事件
                    handlers.RemoveAt(index);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 触发指定的事件
        /// </summary>
        /// <param name="evt">事件对象</param>
        /// <returns>触发事件成功则返回true，否则返回false</returns>
        public virtual bool Fire(BaseEvent evt)
        {
            string eventName = evt.EventName;
            //判断有没有对应的事件名字
            if (!events.ContainsKey(eventName))
            {
                // False means no handler list was ever created for this name. True does not mean
                // any handler ran.
                return false;
            }

            // The copy is taken before any handler is called, so handlers bound or unbound during
            // this dispatch do not change who is called this time.
            ArrayList handlers = (events[eventName] as ArrayList).Clone() as ArrayList;
            int numHandlers = handlers.Count;
            // Sender is overwritten on every Fire, so an event object reused across dispatchers
            // reports the last one.
            evt.sender = this;
            EventObjectHandler evtHandler;
            //循环通知所有的观察者
            for (int i = 0; i < numHandlers; ++i)
            {
                evtHandler = handlers[i] as EventObjectHandler;
                // An exception from a handler propagates out of Fire, and the remaining handlers
                // are skipped.
                evtHandler(evt);
            }
            evtHandler = null;

            return true;
        }

        public virtual bool HasEvent(string eventName)
        {
            return events.ContainsKey(eventName);
        }

        public virtual string Name
        {
            get { return name; }
        }

        public virtual void Init()
        {
        }

        public virtual void Destroy()
        {
            // After this, events is null, so Bind, UnBind, Fire and HasEvent throw
            // NullReferenceException.
            events.Clear();
            events = null;
            name = null;
        }
    }
}
