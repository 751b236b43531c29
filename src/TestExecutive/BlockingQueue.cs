/*
 * Producers call enQ and consumers call deQ under one lock on the inner queue; enQ wakes one
 * waiting reader after each add, and size reads the count under that same lock.
 */
using System.Collections.Generic;
using System.Threading;

namespace SWTools
{
    /* Thread-safe FIFO queue: deQ waits while the queue is empty */
    public class BlockingQueue<T>
    {
        Queue<T> queue = new Queue<T>();

        public void enQ(T msg)
        {
            lock (queue)
            {
                queue.Enqueue(msg);
                Monitor.Pulse(queue);
            }
        }

        public T deQ()
        {
            lock (queue)
            {
                // Loops so a woken reader rechecks the count before dequeuing.
                while (queue.Count == 0)
                    Monitor.Wait(queue);
                return queue.Dequeue();
            }
        }

        public int size()
        {
            lock (queue)
            {
                return queue.Count;
            }
        }
    }
}
