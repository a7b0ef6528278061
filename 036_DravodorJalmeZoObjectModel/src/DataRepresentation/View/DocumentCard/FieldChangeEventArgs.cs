using System;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    /// <summary>
    /// Raised after a document card field of an object has changed.
    /// </summary>
    public class FieldChangeEventArgs : EventArgs
    {
        public FieldChangeEventArgs(IObjectHolder dataObject, IDocumentCardField documentCardField)
        {
            DataObject = dataObject;
            DocumentCardField = documentCardField;
        }

        public IObjectHolder DataObject { get; private set; }

        public IDocumentCardField DocumentCardField { get; private set; }
    }
}
