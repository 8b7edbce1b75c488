/*
 * Wraps a List<T> in a ReaderWriterLockSlim. Reads take the shared lock and changes take the
 * exclusive lock, so readers can run at the same time but never alongside a writer. Queries return
 * copies (arrays or lists), so callers enumerate them after the lock is released. A separate
 * extension method compares two objects property by property using reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Scalper.Connector
{
    public class ThreadSafeCollection<T>
    {
        /// <summary>
        /// NoRecursion means a predicate passed to AddOrUpdate, SingleOrDefault or Where that calls
        /// back into the same collection throws LockRecursionException.
        /// </summary>
        private readonly System.Threading.ReaderWriterLockSlim _RWLock = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.NoRecursion);
        private readonly List<T> _innerList = new List<T>();

        public int Count
        {
            get
            {
                _RWLock.EnterReadLock();
                try
                {
                    return _innerList.Count;
                }
                finally
                {
                    _RWLock.ExitReadLock();
                }
            }
        }

        public void Add(T item)
        {
            _RWLock.EnterWriteLock();
            try
            {
                _innerList.Add(item);
            }
            finally
            {
                _RWLock.ExitWriteLock();
            }
        }

        public void AddRange(IEnumerable<T> collection)
        {
            _RWLock.EnterWriteLock();
            try
            {
                _innerList.AddRange(collection);
            }
            finally
            {
                _RWLock.ExitWriteLock();
            }
        }

        public void Clear()
        {
            _RWLock.EnterWriteLock();
            try
            {
                _innerList.Clear();
            }
            finally
            {
                _RWLock.ExitWriteLock();
            }
        }

        public bool Contains(T item)
        {
            _RWLock.EnterReadLock();
            try
            {
                return _innerList.Contains(item);
            }
            finally
            {
                _RWLock.ExitReadLock();
            }
        }

        public bool Remove(T item)
        {
            _RWLock.EnterWriteLock();
            try
            {
                return _innerList.Remove(item);
            }
            finally
            {
                _RWLock.ExitWriteLock();
            }
        }

        public void AddOrUpdate(T item, System.Func<T, bool> predicate)
        {
            _RWLock.EnterWriteLock();
            try
            {
                // SingleOrDefault throws InvalidOperationException when more than one element
                // matches; the finally block still releases the lock.
                var oldValue = _innerList.SingleOrDefault(predicate);
                // With reference types, a match is replaced in place at its index, and no match
                // means the item is appended. For example, with [a, b] and a predicate that
                // matches b, the list becomes [a, item].
                if (oldValue != null)
                {
                    var index = _innerList.IndexOf(oldValue);
                    if (index != -1)
                    {
                        _innerList[index] = item;
                    }
                }
                else
                {
                    _innerList.Add(item);
                }
            }
            finally
            {
                _RWLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Same as the overload above, but also hands back the replaced element, or default when
        /// the item was appended.
        /// </summary>
        public void AddOrUpdate(T item, out T oldValue, System.Func<T, bool> predicate)
        {
            _RWLock.EnterWriteLock();
            try
            {
                oldValue = _innerList.SingleOrDefault(predicate);
                if (oldValue != null)
                {
                    var index = _innerList.IndexOf(oldValue);
                    if (index != -1)
                    {
                        _innerList[index] = item;
                    }
                }
                else
                {
                    _innerList.Add(item);
                }
            }
            finally
            {
                _RWLock.ExitWriteLock();
            }
        }

        public T SingleOrDefault(System.Func<T, bool> predicate)
        {
            _RWLock.EnterReadLock();
            try
            {
                return _innerList.SingleOrDefault(predicate);
            }
            finally
            {
                _RWLock.ExitReadLock();
            }
        }

        public IEnumerable<T> Where(System.Func<T, bool> predicate)
        {
            _RWLock.EnterReadLock();
            try
            {
                // ToArray runs the filter while the lock is held. Without it, the deferred Where
                // would run after ExitReadLock, with no protection.
                return _innerList.Where(predicate).ToArray();
            }
            finally
            {
                _RWLock.ExitReadLock();
            }
        }

        public T[] ToArray()
        {
            _RWLock.EnterReadLock();
            try
            {
                return _innerList.ToArray();
            }
            finally
            {
                _RWLock.ExitReadLock();
            }
        }

        public List<T> ToList()
        {
            _RWLock.EnterReadLock();
            try
            {
                return _innerList.ToList();
            }
            finally
            {
                _RWLock.ExitReadLock();
            }
        }

        /// <summary>
        /// The finalizer disposes the lock once the collection is collected.
        /// </summary>
        ~ThreadSafeCollection()
        {
            if (_RWLock != null)
                _RWLock.Dispose();
        }
    }

    public static class CollectionHelper
    {
        /// <summary>
        /// Compares the public, non-indexed instance properties declared on the static type T,
        /// skipping any names listed in ignore.
        /// </summary>
        public static bool PublicInstancePropertiesEqual<T>(this T self, T to, params string[] ignore) where T : class
        {
            if (self != null && to != null)
            {
                var type = typeof(T);
                var ignoreList = new List<string>(ignore);
                var unequalProperties =
                    from pi in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    where !ignoreList.Contains(pi.Name) && pi.GetIndexParameters().Length == 0
                    let selfValue = type.GetProperty(pi.Name).GetValue(self, null)
                    let toValue = type.GetProperty(pi.Name).GetValue(to, null)
                    where selfValue != toValue && (selfValue == null || !selfValue.Equals(toValue))
                    select selfValue;
                return !unequalProperties.Any();
            }
            // When either argument is null, the result is true only if both are null.
            return self == to;
        }
    }
}
