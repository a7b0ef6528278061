using System;

namespace Dravodor.TemplateLibrary.Collections
{
    /// <summary>
    /// A list over an array that can be used as an I/O buffer: data is written straight into
    /// DangerousGetArray() up to Capacity and then made part of the list by raising Count.
    /// </summary>
    public class ListEx<T>
    {
        private T[] _Items;
        private int _Count;

        public ListEx()
            : this(0)
        {
        }

        public ListEx(int capacity)
        {
            _Items = new T[capacity];
        }

        /// <summary>
        /// Raising Count takes in the slots already written in the storage; it cannot pass
        /// Capacity.
        /// </summary>
        public int Count
        {
            get { return _Count; }
            set
            {
                if (value < 0 || value > _Items.Length)
                    throw new ArgumentOutOfRangeException("value");
                _Count = value;
            }
        }

        /// <summary>
        /// Setting keeps the first Count items; it cannot go below Count.
        /// </summary>
        public int Capacity
        {
            get { return _Items.Length; }
            set
            {
                if (value < _Count)
                    throw new ArgumentOutOfRangeException("value");
                Array.Resize(ref _Items, value);
            }
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= _Count)
                    throw new ArgumentOutOfRangeException("index");
                return _Items[index];
            }
            set
            {
                if (index < 0 || index >= _Count)
                    throw new ArgumentOutOfRangeException("index");
                _Items[index] = value;
            }
        }

        /// <summary>
        /// The storage itself, not a copy; slots past Count may hold anything.
        /// </summary>
        public T[] DangerousGetArray()
        {
            return _Items;
        }
    }
}
