/*
 * Implements IList<T> over an array allocated once at the capacity given to the constructor. Items
 * occupy the prefix [0, Count), and Count grows through Add or Insert up to that capacity; past it
 * both throw InvalidOperationException. Insert and removal shift later items by one slot so the
 * prefix stays contiguous. Reads, writes and searches are bounded by Count rather than by the
 * array length. A struct enumerator walks the list through its indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ShareLib.CustomCollections
{
    public class FixedSizeList<T> :
        IList<T> where T :
            new()
    {
        /// <summary>
        /// Struct enumerator that starts before the first item at -1 and reads each item through
        /// the owner's bounds-checked indexer, so it sees the list's contents as they are at each
        /// step.
        /// </summary>
        public struct Enumerator :
            IEnumerator<T>
        {
            FixedSizeList<T> owner;
            Int32 currentIndex;

            internal Enumerator(FixedSizeList<T> owner)
            {
                this.owner = owner;

                this.currentIndex = -1;
            }

            public T Current
            {
                get { return this.owner[this.currentIndex]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public void Dispose()
            {
                this.currentIndex = 0;
                this.owner = null;
            }

            public bool MoveNext()
            {
                ++this.currentIndex;

                // Once past the end, the index is clamped to Count, so further MoveNext calls keep
                // returning false without growing it.
                if (this.currentIndex >= owner.Count)
                {
                    this.currentIndex = owner.Count;

                    return false;
                }

                return true;
            }

            public void Reset()
            {
                this.currentIndex = -1;
            }
        }

        /// <summary>
        /// Maximum number of items; fixed for the object's lifetime and equal to the backing array
        /// length.
        /// </summary>
        readonly Int32 limitCapecity;
        /// <summary>
        /// Number of slots in use; slots at or beyond this value are outside the list.
        /// </summary>
        Int32 currentCount;
        /// <summary>
        /// Array typed as IList&lt;T&gt;; its length never changes, so Add and Insert cannot grow
        /// it.
        /// </summary>
        readonly IList<T> list;

        public FixedSizeList(Int32 limitCapecity)
        {
            this.limitCapecity = limitCapecity;

            // A negative capacity makes the array allocation throw OverflowException; a capacity
            // of zero gives a list on which every Add fails.
            this.list = new T[limitCapecity];
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator(this);
        }

        #region IList - collection

        public Int32 Count
        {
            get { return this.currentCount; }
        }

        public Int32 LimitCapecity
        {
            get { return this.limitCapecity; }
        }

        public Boolean IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            // Full check: with capacity 2 and Count 2 the add throws; otherwise the item lands at
            // index Count and Count increases by one.
            if (!(this.currentCount < this.limitCapecity))
                throw new InvalidOperationException("FixedSizeList.Add, alreay use max count");

            this.list[this.currentCount] = item;

            ++this.currentCount;
        }

        public void Clear()
        {
            // Resets only the used slots to default(T), so the array drops its references to the
            // cleared items; the capacity stays the same.
            for (Int32 i = 0; i < this.currentCount; ++i)
            {
                this.list[i] = default(T);
            }

            this.currentCount = 0;
        }

        public Boolean Contains(T item)
        {
            if (0 <= this.IndexOf(item))
                return true;

            return false;
        }

        public void CopyTo(T[] array)
        {
            this.CopyTo(array, 0);
        }

        public void CopyTo(T[] array, Int32 arrayIndex)
        {
            this.CopyTo(0, array, arrayIndex, currentCount);
        }

        /// <summary>
        /// Copies count items starting at list position index into array starting at arrayIndex.
        /// For example, with Count 3, index 1 and count 2 copies items 1 and 2, and array.Length -
        /// arrayIndex must be at least 2.
        /// </summary>
        public void CopyTo(Int32 index, T[] array, Int32 arrayIndex, Int32 count)
        {
            if (null == array)
                throw new ArgumentNullException("FixedSizeList.CopyTo, invalid input paramter, array is null");

            if (0 > index)
                throw new ArgumentOutOfRangeException("FixedSizeList.CopyTo, index is minus");

            if (0 > arrayIndex)
                throw new ArgumentOutOfRangeException("FixedSizeList.CopyTo, arrayIndex is minus");

            if (0 > count)
                throw new ArgumentOutOfRangeException("FixedSizeList.CopyTo, count is minus");

            if (index > this.currentCount)
                throw new ArgumentException("FixedSizeList.CopyTo, index is over then current count");

            // The source range must end at or before Count; for example, index 2 with count 2 on a
            // 3-item list is rejected.
            if (index + count > this.currentCount)
                throw new ArgumentException("FixedSizeList.CopyTo, copy count is over from list");

            if (count > array.Length - arrayIndex)
                throw new ArgumentException("FixedSizeList.CopyTo, not enough array length");

            var limitCopyIndex = index + count;

            for (Int32 srcIndex = index, arrIndex = arrayIndex; srcIndex < limitCopyIndex; ++srcIndex, ++arrIndex)
            {
                array[arrIndex] = this.list[srcIndex];
            }
        }

        public Boolean Remove(T item)
        {
            for (Int32 i = 0; i < this.currentCount; ++i)
            {
                // Compares with EqualityComparer<T>.Default, so null items match and only the
                // first equal item is removed.
                if (EqualityComparer<T>.Default.Equals(item, this.list[i]))
                {
                    this.RemoveImpl(i);

                    return true;
                }
            }

            return false;
        }

        public T this[int index]
        {
            get
            {
                // Access is limited to [0, Count), not the full capacity, so reserved but unused
                // slots cannot be read or written.
                if (0 > index)
                    throw new ArgumentOutOfRangeException("FixedSizeList.InsertImpl, index is minus");

                if (!(index < this.currentCount))
                    throw new ArgumentOutOfRangeException("FixedSizeList.[] get, invalid access index");

                return this.list[index];
            }
            set
            {
                if (0 > index)
                    throw new ArgumentOutOfRangeException("FixedSizeList.InsertImpl, index is minus");

                if (!(index < this.currentCount))
                    throw new ArgumentOutOfRangeException("FixedSizeList.[] set, invalid access index");

                this.list[index] = value;
            }
        }

        public Int32 IndexOf(T item)
        {
            for (Int32 i = 0; i < this.currentCount; ++i)
            {
                if (EqualityComparer<T>.Default.Equals(item, this.list[i]))
                    return i;
            }

            return -1;
        }

        public void Insert(int index, T item)
        {
            this.InsertImpl(index, item);
        }

        public void RemoveAt(int index)
        {
            this.RemoveImpl(index);
        }

        private void InsertImpl(Int32 index, T item)
        {
            if (0 > index)
                throw new ArgumentOutOfRangeException("FixedSizeList.InsertImpl, index is minus");

            // The index may equal Count, which appends at the end.
            if (index > this.currentCount)
                throw new ArgumentOutOfRangeException("FixedSizeList.InsertImpl, index is over from current count");

            if (!(this.currentCount < this.limitCapecity))
                throw new InvalidOperationException("FixedSizeList.InsertImpl, alreay use max count");

            // Count is raised first so the shift loop can move items right starting from the new
            // last slot. Example with capacity 4 holding [a,b,c]: Insert(1,x) makes Count 4,
            // copies c to slot 3 and b to slot 2, then writes x to slot 1, giving [a,x,b,c].
            ++this.currentCount;

            for (Int32 i = this.currentCount - 1; i > index; --i)
            {
                this.list[i] = this.list[i - 1];
            }

            this.list[index] = item;
        }

        private void RemoveImpl(Int32 index)
        {
            if (0 > index)
                throw new ArgumentOutOfRangeException("FixedSizeList.InsertImpl, index is minus");

            if (!(index < this.currentCount))
                throw new ArgumentOutOfRangeException("FixedSizeList.RemoveImpl, remove index is over from current count");

            // Count drops first, then each later item moves one slot left. For example, removing
            // index 1 from [a,x,b,c] copies b to slot 1 and c to slot 2, so the list reads
            // [a,b,c].
            --this.currentCount;

            for (Int32 i = index; i < this.currentCount; ++i)
            {
                this.list[i] = this.list[i + 1];
            }
        }

        #endregion
    }
}
