using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    /// <summary>
    /// Raised before a document card field of an object changes; setting Cancel keeps the old value.
    /// </summary>
    public class CancelFieldChangeEventArgs : CancelEventArgs
    {
        public CancelFieldChangeEventArgs(IObjectHolder dataObject, IDocumentCardField documentCardField, bool cancel)
            : base(cancel)
        {
            DataObject = dataObject;
            DocumentCardField = documentCardField;
        }

        public IObjectHolder DataObject { get; private set; }

        public IDocumentCardField DocumentCardField { get; private set; }
    }
}
