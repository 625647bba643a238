/*
 * A list paired with an integer timestamp that copies its source sequence on first use. Every
 * member reads or writes that private copy, so edits never reach the source.
 */
using System.Collections;
using System.Collections.Generic;

namespace Draravo.Model
{
    public interface ITimestampAndEnumerable<T> : IEnumerable<T>
    {
        int Timestamp { get; }
    }

    public class TimestampList<T> : IList<T>, ITimestampAndEnumerable<T>
    {
        private readonly IEnumerable<T> _inner;
        private List<T> _innerList;

        public int Timestamp { get; private set; }

        /// <summary>
        /// The source is only stored here, so changes to it before first access are still picked
        /// up.
        /// </summary>
        public TimestampList(IEnumerable<T> inner, int timestamp)
        {
            _inner = inner;
            Timestamp = timestamp;
        }

        /// <summary>
        /// Enumerates the source once, on first access; later changes to the source are not seen.
        /// </summary>
        private List<T> List
        {
            get
            {
                if (_innerList == null)
                {
                    _innerList = new List<T>(_inner);
                }
                return _innerList;
            }
        }

        /// <summary>
        /// The clone wraps this list and keeps the timestamp; it copies lazily, so edits made here
        /// before the clone is first read show up in it, and none after.
        /// </summary>
        public TimestampList<T> Clone()
        {
            return new TimestampList<T>(this, this.Timestamp);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }

        public void Add(T item)
        {
            List.Add(item);
        }

        public void Clear()
        {
            List.Clear();
        }

        public bool Contains(T item)
        {
            return List.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return List.Remove(item);
        }

        public int Count { get { return List.Count; } }
        /// <summary>
        /// Always writable; mutations change only the copied list.
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        public int IndexOf(T item)
        {
            return List.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            List.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            List.RemoveAt(index);
        }

        public T this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        public T Find(System.Predicate<T> func)
        {
            return List.Find(func);
        }
    }
}
