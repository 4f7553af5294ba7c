/*
 * Stand-in for Silverlight's System.Windows.Threading.Dispatcher, the browser's UI thread. It is a
 * SynchronizationContext: callbacks posted to it and timers that fall due run in order on the
 * thread that runs its loop. It counts operations started and not yet completed (WebClient's
 * downloads report through it), so the host can run it until nothing is pending.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher : SynchronizationContext
    {
        private class Timer
        {
            public int Id;
            public DateTime Due;
            public Action Callback;
        }

        private readonly object sync = new object();
        private readonly Queue<KeyValuePair<SendOrPostCallback, object>> posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();
        private readonly List<Timer> timers = new List<Timer>();
        private int lastTimerId = 0;
        private int operations = 0;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (sync)
            {
                posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
                Monitor.PulseAll(sync);
            }
        }

        public override void OperationStarted()
        {
            lock (sync)
            {
                operations++;
            }
        }

        public override void OperationCompleted()
        {
            lock (sync)
            {
                operations--;
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>
        /// Runs the callback once, on the loop, after the given number of milliseconds; returns
        /// the timer's id.
        /// </summary>
        public int SetTimeout(int milliseconds, Action callback)
        {
            lock (sync)
            {
                Timer t = new Timer() { Id = ++lastTimerId, Due = DateTime.UtcNow.AddMilliseconds(milliseconds), Callback = callback };
                timers.Add(t);
                Monitor.PulseAll(sync);
                return t.Id;
            }
        }

        public void ClearTimeout(int id)
        {
            lock (sync)
            {
                timers.RemoveAll(t => t.Id == id);
            }
        }

        /// <summary>
        /// Host side: runs posted callbacks and due timers on the calling thread until none is
        /// queued, no timer is set and no operation is pending.
        /// </summary>
        public void RunUntilIdle()
        {
            while (true)
            {
                Action next = null;
                lock (sync)
                {
                    Timer first = null;
                    foreach (Timer t in timers)
                        if (first == null || t.Due < first.Due)
                            first = t;
                    if (posted.Count > 0)
                    {
                        KeyValuePair<SendOrPostCallback, object> p = posted.Dequeue();
                        next = () => p.Key(p.Value);
                    }
                    else if (first != null && first.Due <= DateTime.UtcNow)
                    {
                        timers.Remove(first);
                        next = first.Callback;
                    }
                    else if (first != null)
                        Monitor.Wait(sync, (int)Math.Max(0, (first.Due - DateTime.UtcNow).TotalMilliseconds) + 1);
                    else if (operations > 0)
                        Monitor.Wait(sync);
                    else
                        return;
                }
                if (next != null)
                    next();
            }
        }
    }
}
