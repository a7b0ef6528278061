/*
 * Declares an enumerable collection of grid fields. It adds fields from attribute holders, finds
 * them by position or TPropertyTag, and reports changes through CollectionChanged.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    /// <summary>
    /// It mirrors IList members without inheriting IList or ICollection, so it cannot be passed
    /// where those interfaces are expected.
    /// </summary>
    public interface IDocumentCardFieldCollection : IEnumerable<IDocumentCardGridField>
    {
        IDocumentCardGridField Add(IAttributeDescriptionHolder attribute);
        IDocumentCardGridField[] AddRange(IAttributeDescriptionHolder[] attributes);
        IDocumentCardGridField this[int index] { get; }
        IDocumentCardGridField this[TPropertyTag tag] { get; }
        int IndexOf(IDocumentCardGridField item);
        void RemoveAt(int index);

        int Count { get; }
        void Clear();
        bool Contains(IDocumentCardGridField item);
        bool Remove(IDocumentCardGridField item);
        void CopyTo(IDocumentCardGridField[] array, int arrayIndex);

        event EventHandler CollectionChanged;
    }
}
