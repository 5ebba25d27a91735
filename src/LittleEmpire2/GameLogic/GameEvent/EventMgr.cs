/*
 * Dispatches events by name. The handlers for each name are combined into one multicast delegate.
 * SendEvent only queues events whose name has a handler at send time, while HandleEvent calls the
 * handlers at once. Update drains the queue, then moves delayed events whose time has run out into
 * the queue, so they are handled on the following Update.
 */
using System.Collections.Generic;
using LBE.Utils;

namespace LittleEmpire2.GameLogic.GameEvent {
    public class EventMgr {
        public delegate void EventHandler(Event e);

        private Queue<Event> events = new Queue<Event>();
        /// <summary>
        /// Released slots are set to null during the countdown, then removed in one Compact call
        /// after the pass.
        /// </summary>
        private CompactArray<Event> delayedEvents = new CompactArray<Event>();
        private Dictionary<string, EventHandler> handlerDic = new Dictionary<string, EventHandler>();

        public EventMgr() {
            RegisterHandler("AutoRun", delegate(Event e) {
                AutoRunEvent ev = (AutoRunEvent)e;
                ev.Handler();
            });
        }

        /// <summary>
        /// Clears all handlers, including the built-in AutoRun one, so SendEvent drops every event
        /// sent after this.
        /// </summary>
        public void Shutdown() {
            events.Clear();
            handlerDic.Clear();
        }

        public void RegisterHandler(string name, EventHandler handler) {
            if(string.IsNullOrEmpty(name) || handler == null) {
                return;
            }

            // Adding a null entry first makes Delegate.Combine(null, handler) return the handler
            // itself. Registering the same handler twice makes it run twice per event.
            if(!handlerDic.ContainsKey(name)) {
                handlerDic.Add(name, null);
            }

            handlerDic[name] = (EventHandler)System.Delegate.Combine(handlerDic[name], handler);
        }

        public void UnRegisterHandler(string name, EventHandler handler) {
            if(string.IsNullOrEmpty(name) || handler == null) {
                return;
            }

            if(!handlerDic.ContainsKey(name)) {
                return;
            }

            // Delegate.Remove returns null once the last handler is gone; the key is then removed,
            // so ContainsKey in SendEvent and HandleEvent reflects only live handlers.
            handlerDic[name] = (EventHandler)System.Delegate.Remove(handlerDic[name], handler);
            if(handlerDic[name] == null) {
                handlerDic.Remove(name);
            }
        }

        public bool IsEventExist(Event e)
        {
            return handlerDic.ContainsKey(e.Name);
        }

        public void SendEvent(Event e) {
            if(e != null && handlerDic.ContainsKey(e.Name)) {
                if(e.delay > 0f) {
                    delayedEvents.Add(e);
                } else {
                    events.Enqueue(e);
                }
            }
        }

        public void HandleEvent(Event e) {
            if(e != null && handlerDic.ContainsKey(e.Name)) {
                handlerDic[e.Name](e);
            }
        }

        public void Update() {
            // Count is checked again on each pass, so events that handlers queue during this loop
            // are also dispatched in this Update.
            while(events.Count > 0) {
                Event e = events.Dequeue();
                HandleEvent(e);
            }

            if(delayedEvents.Count > 0) {
                int count = delayedEvents.Count;
                // For example, with delay 0.5 and deltaTime 0.016, an event waits about 32 frames,
                // is enqueued, and is handled at the start of the next Update.
                for(int i = 0; i < count; ++i) {
                    Event e = delayedEvents.Get(i);
                    e.delay -= UnityEngine.Time.deltaTime;
                    if(e.delay <= 0f) {
                        events.Enqueue(e);
                        delayedEvents.SetNull(i);
                    }
                }
                delayedEvents.Compact();
            }
        }
    }
}
