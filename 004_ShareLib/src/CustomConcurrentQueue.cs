/*
 * Wraps a Queue<T> so every operation runs under one private lock object, letting several threads
 * enqueue and dequeue. TryDequeue checks the count and removes the item inside the same lock, so
 * two callers can't both take the last item. Count and Peek reflect the queue only at the moment
 * of the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ShareLib
{
    public class CustomConcurrentQueue<ITEM_TYPE>
    {
        Queue<ITEM_TYPE> m_Queue;
        readonly object m_Lock;

        public CustomConcurrentQueue()
        {
            this.m_Queue = new Queue<ITEM_TYPE>();
            this.m_Lock = new object();
        }

        public int Count
        {
            get
            {
                lock (m_Lock)
                {
                    return this.m_Queue.Count;
                }
            }
        }

        public ITEM_TYPE Peek()
        {
            lock (m_Lock)
            {
                // Throws InvalidOperationException when the queue is empty, as Queue<T>.Peek does.
                return this.m_Queue.Peek();
            }
        }

        public void Enqueue(ITEM_TYPE item)
        {
            lock (m_Lock)
            {
                this.m_Queue.Enqueue(item);
            }
        }

        public bool TryDequeue(out ITEM_TYPE result)
        {
            lock(m_Lock)
            {
                if( 0 < this.m_Queue.Count)
                {
                    result = m_Queue.Dequeue();
                    return true; 
                }
            }

            result = default(ITEM_TYPE);
            return false;
        }
    }
}
