/*
 * Base for analytics back-ends. The constructor subscribes to the manager's EventAdded and
 * AnalyticEventsFired events. AddEvent keeps only events whose membership matches this back-end,
 * and firing hands the queue to the subclass while holding the lock.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AnalyticsImplementation
{
    private AnalyticInterface interfaces;
    protected abstract void EventQueueFire(Queue<AnalyticEvent> queue);
    private Queue<AnalyticEvent> eventQueue = new Queue<AnalyticEvent>();

    private object modifyingQueueLock = new object();

    public AnalyticsImplementation(
        AnalyticsManager parent,
        AnalyticInterface validInterfaces)
    {
        parent.AnalyticEventsFired += FireAnalyticsEvents;
        parent.EventAdded += AddEvent;

        interfaces = validInterfaces;
    }

    private void AddEvent(AnalyticEvent analyticEvent)
    {
        lock (modifyingQueueLock)
        {
            // This is a bitwise test: an event is kept when its membership flags share at least
            // one bit with this back-end's interfaces.
            if ((analyticEvent.membership & interfaces) != 0)
            {
                eventQueue.Enqueue(analyticEvent);
            }
        }
    }

    private void FireAnalyticsEvents()
    {
        lock (modifyingQueueLock)
        {
            EventQueueFire(eventQueue);
        }
    }
}
