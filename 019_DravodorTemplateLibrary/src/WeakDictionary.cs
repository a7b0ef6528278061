using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// A dictionary that holds its keys weakly: an entry whose key has been collected drops
    /// out and no longer shows in Count, Keys or enumeration.
    /// </summary>
    public class WeakDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>> where TKey : class
    {
        private readonly IEqualityComparer<TKey> _Comparer;
        private readonly Dictionary<WeakKey, TValue> _Items;

        public WeakDictionary()
            : this(EqualityComparer<TKey>.Default)
        {
        }

        public WeakDictionary(IEqualityComparer<TKey> comparer)
        {
            _Comparer = comparer;
            _Items = new Dictionary<WeakKey, TValue>(new WeakKeyComparer(comparer));
        }

        public TValue this[TKey key]
        {
            get { return _Items[new WeakKey(key, _Comparer)]; }
            set
            {
                _RemoveCollected();
                _Items[new WeakKey(key, _Comparer)] = value;
            }
        }

        public bool Remove(TKey key)
        {
            return _Items.Remove(new WeakKey(key, _Comparer));
        }

        public int Count
        {
            get
            {
                _RemoveCollected();
                return _Items.Count;
            }
        }

        /// <summary>
        /// A snapshot of the keys still alive.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get
            {
                List<TKey> keys = new List<TKey>();
                foreach (KeyValuePair<TKey, TValue> pair in this)
                    keys.Add(pair.Key);
                return keys;
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            List<KeyValuePair<TKey, TValue>> pairs = new List<KeyValuePair<TKey, TValue>>();
            foreach (KeyValuePair<WeakKey, TValue> pair in _Items)
            {
                TKey key = pair.Key.Target;
                if (key != null)
                    pairs.Add(new KeyValuePair<TKey, TValue>(key, pair.Value));
            }
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void _RemoveCollected()
        {
            List<WeakKey> collected = null;
            foreach (WeakKey key in _Items.Keys)
            {
                if (key.Target == null)
                    (collected ?? (collected = new List<WeakKey>())).Add(key);
            }
            if (collected != null)
                foreach (WeakKey key in collected)
                    _Items.Remove(key);
        }

        /// <summary>
        /// Keeps the key's hash code so a collected key can still be found and removed.
        /// </summary>
        private sealed class WeakKey
        {
            private readonly WeakReference _Reference;
            public readonly int HashCode;

            public WeakKey(TKey key, IEqualityComparer<TKey> comparer)
            {
                _Reference = new WeakReference(key);
                HashCode = comparer.GetHashCode(key);
            }

            public TKey Target
            {
                get { return (TKey)_Reference.Target; }
            }
        }

        private sealed class WeakKeyComparer : IEqualityComparer<WeakKey>
        {
            private readonly IEqualityComparer<TKey> _Comparer;

            public WeakKeyComparer(IEqualityComparer<TKey> comparer)
            {
                _Comparer = comparer;
            }

            public bool Equals(WeakKey x, WeakKey y)
            {
                if (ReferenceEquals(x, y))
                    return true;
                TKey xTarget = x.Target;
                TKey yTarget = y.Target;
                if (xTarget == null || yTarget == null)
                    return false;
                return _Comparer.Equals(xTarget, yTarget);
            }

            public int GetHashCode(WeakKey key)
            {
                return key.HashCode;
            }
        }
    }
}
