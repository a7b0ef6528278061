/*
 * Declares an extended list contract on top of IList<T>, adding capacity control, range add,
 * insert and remove, array interchange, reversing, sorting, searching, predicate queries and
 * per-item actions. Most operations come as overload families whose wider forms add an
 * IComparer<T> or Comparison<T> and a window given by start index and count, while shorter forms
 * drop trailing parameters. The contract fixes only signatures and return types, so bounds checks
 * and behaviour on null or empty input rest with each implementer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravodor.TemplateLibrary.Collections {
    /// <summary>
    /// Because it extends IList&lt;T&gt;, the inherited Add, Insert, RemoveAt, the indexer,
    /// IndexOf(T) and CopyTo(T[], int) sit alongside the members below.
    /// </summary>
    public interface IListEx<T> : IList<T> {
        #region capacity

        void EnsureCapacity(int capacity);

        /// <summary>
        /// This overload takes a float ratio, unlike the parameterless TrimExcess below; the
        /// contract leaves the ratio's meaning to the implementer.
        /// </summary>
        void TrimExcess(float ratio);

        void TrimExcess();

        #endregion capacity

        #region getrange

        /// <summary>
        /// Returns IListEx&lt;T&gt; rather than a plain list, so a range result supports the same
        /// extended operations.
        /// </summary>
        IListEx<T> GetRange(int startIndex, int count);

        #endregion getrange

        #region addrange

        void AddRange(IEnumerable<T> collection);

        /// <summary>
        /// In these overloads, offset and count address the source list or array, and the shorter
        /// overloads name only the source.
        /// </summary>
        void AddRange(IListEx<T> list, int offset, int count);
        void AddRange(IListEx<T> list);
        void AddRange(T[] array, int offset, int count);
        void AddRange(T[] array);

        #endregion addrange

        #region insertrange

        /// <summary>
        /// startIndex is the position in this list, while offset and count in the wider overloads
        /// address the source.
        /// </summary>
        void InsertRange(int startIndex, IEnumerable<T> collection);
        void InsertRange(int startIndex, IListEx<T> list, int offset, int count);
        void InsertRange(int startIndex, IListEx<T> list);
        void InsertRange(int startIndex, T[] array, int offset, int count);
        void InsertRange(int startIndex, T[] array);

        #endregion insertrange

        #region removerange

        void RemoveRange(int startIndex, int count);

        #endregion removerange

        #region copy

        /// <summary>
        /// The bool attach parameter is absent from the single-argument overload, so its behaviour
        /// there is the implementer's choice.
        /// </summary>
        void FromArray(T[] array, bool attach);
        void FromArray(T[] array);
        T[] ToArray();

        /// <summary>
        /// DangerousGetArray and ToArraySegment return array-based results alongside ToArray; the
        /// signatures alone do not say whether they share storage with the list.
        /// </summary>
        T[] DangerousGetArray();
        ArraySegment<T> ToArraySegment();
        void CopyTo(T[] array);
        void CopyTo(int startIndex, T[] array, int arrayIndex, int count);
        /// <summary>
        /// Produces an IListEx&lt;TOutput&gt; from a Converter&lt;T, TOutput&gt;, so the converted
        /// result keeps the extended contract.
        /// </summary>
        IListEx<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter);

        #endregion copy

        #region reverse

        void Reverse(int startIndex, int count);
        void Reverse();

        #endregion reverse

        #region sort

        void Sort(int startIndex, int count);
        void Sort();
        void Sort(IComparer<T> comparer, int startIndex, int count);
        void Sort(IComparer<T> comparer);
        void Sort(Comparison<T> comparer, int startIndex, int count);
        void Sort(Comparison<T> comparer);

        #endregion sort

        #region indexof

        /// <summary>
        /// IndexOf, LastIndexOf and BinarySearch each offer plain, IComparer&lt;T&gt; and
        /// Comparison&lt;T&gt; forms, with or without a startIndex and count window.
        /// </summary>
        int IndexOf(T item, int startIndex, int count);
        int IndexOf(T item, int startIndex);
        int IndexOf(T item, IComparer<T> comparer, int startIndex, int count);
        int IndexOf(T item, IComparer<T> comparer, int startIndex);
        int IndexOf(T item, IComparer<T> comparer);
        int IndexOf(T item, Comparison<T> comparer, int startIndex, int count);
        int IndexOf(T item, Comparison<T> comparer, int startIndex);
        int IndexOf(T item, Comparison<T> comparer);

        #endregion indexof

        #region lastindexof

        int LastIndexOf(T item, int startIndex, int count);
        int LastIndexOf(T item, int startIndex);
        /// <summary>
        /// LastIndexOf(T) is declared here, whereas the plain IndexOf(T) comes from IList&lt;T&gt;.
        /// </summary>
        int LastIndexOf(T item);

        int LastIndexOf(T item, IComparer<T> comparer, int startIndex, int count);
        int LastIndexOf(T item, IComparer<T> comparer, int startIndex);
        int LastIndexOf(T item, IComparer<T> comparer);
        int LastIndexOf(T item, Comparison<T> comparer, int startIndex, int count);
        int LastIndexOf(T item, Comparison<T> comparer, int startIndex);
        int LastIndexOf(T item, Comparison<T> comparer);

        #endregion lastindexof

        #region binarysearch

        int BinarySearch(T item, int startIndex, int count);
        int BinarySearch(T item, int startIndex);
        int BinarySearch(T item);
        int BinarySearch(T item, IComparer<T> comparer, int startIndex, int count);
        int BinarySearch(T item, IComparer<T> comparer, int startIndex);
        int BinarySearch(T item, IComparer<T> comparer);
        int BinarySearch(T item, Comparison<T> comparer, int startIndex, int count);
        int BinarySearch(T item, Comparison<T> comparer, int startIndex);
        int BinarySearch(T item, Comparison<T> comparer);

        #endregion binarysearch

        #region find

        bool Exists(Predicate<T> match);

        IListEx<T> FindAll(Predicate<T> match, int startIndex, int count);
        IListEx<T> FindAll(Predicate<T> match, int startIndex);
        IListEx<T> FindAll(Predicate<T> match);

        /// <summary>
        /// Returns the positions of matches as an IListEx&lt;int&gt; instead of the matching
        /// elements.
        /// </summary>
        IListEx<int> FindAllIndex(Predicate<T> match, int startIndex, int count);
        IListEx<int> FindAllIndex(Predicate<T> match, int startIndex);
        IListEx<int> FindAllIndex(Predicate<T> match);

        int FindFirstIndex(Predicate<T> match, int startIndex, int count);
        int FindFirstIndex(Predicate<T> match, int startIndex);
        int FindFirstIndex(Predicate<T> match);

        int FindLastIndex(Predicate<T> match, int startIndex, int count);
        int FindLastIndex(Predicate<T> match, int startIndex);
        int FindLastIndex(Predicate<T> match);

        #endregion find

        #region remove

        /// <summary>
        /// Returns an int and can be limited to a window by startIndex and count.
        /// </summary>
        int RemoveAll(Predicate<T> match, int startIndex, int count);
        int RemoveAll(Predicate<T> match, int startIndex);
        int RemoveAll(Predicate<T> match);

        #endregion remove

        #region true and false for all

        bool TrueForAll(Predicate<T> match, int startIndex, int count);
        bool TrueForAll(Predicate<T> match, int startIndex);
        bool TrueForAll(Predicate<T> match);
        
        /// <summary>
        /// FalseForAll mirrors TrueForAll, taking the same predicate and window parameters.
        /// </summary>
        bool FalseForAll(Predicate<T> match, int startIndex, int count);
        bool FalseForAll(Predicate<T> match, int startIndex);
        bool FalseForAll(Predicate<T> match);

        #endregion true and false for all

        #region foreach

        void ForEach(Action<T> action, int startIndex, int count);
        void ForEach(Action<T> action, int startIndex);
        void ForEach(Action<T> action);

        /// <summary>
        /// These forms add a Predicate&lt;T&gt; filter next to the Action&lt;T&gt;.
        /// </summary>
        void ForEach(Action<T> action, Predicate<T> match, int startIndex, int count);
        void ForEach(Action<T> action, Predicate<T> match, int startIndex);
        void ForEach(Action<T> action, Predicate<T> match);

        #endregion foreach

        #region simple properties

        int Capacity { get; set; }
        /// <summary>
        /// First and Last are read-only; the contract does not fix their result on an empty list.
        /// </summary>
        T First { get; }
        T Last { get; }

        /// <summary>
        /// These settable flags declare whether adding, removing and changing are allowed;
        /// enforcing them falls to implementers.
        /// </summary>
        bool IsAddAllowed { get; set; }
        bool IsRemoveAllowed { get; set; }
        bool IsChangeAllowed { get; set; }

        #endregion simple properties
    }
}
