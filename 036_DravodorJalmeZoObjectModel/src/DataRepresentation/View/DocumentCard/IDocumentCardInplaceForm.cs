/*
 * Declares an in-place document card form that exposes its view and fields. It can be locked
 * behind a cancelable BeforeLocking event followed by AfterLocked, and it raises before and after
 * events around field changes. It also sets field errors, reloads all or chosen fields, and keeps
 * hidden and shown field tags.
 */
using System;
using ODATA = Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.FUIS.ControlsGrid;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public delegate void CancelFieldChangeEventHandler(object sender, CancelFieldChangeEventArgs e);
    public delegate void FieldChangeEventHandler(object sender, FieldChangeEventArgs e);

    public interface IDocumentCardInplaceForm
    {
        IDocumentCardView DocumentCardView { get; }
        IDocumentCardFieldCollection Fields { get; }
        bool Locked { get; set; }
        event CancelEventValueHandler BeforeLocking;
        event EventHandler AfterLocked;
        event CancelFieldChangeEventHandler BeforeFieldChanged;
        event FieldChangeEventHandler AfterFieldChanged;
        void SetError(IDocumentCardGridField documentCardGridField, string message);
        /// <summary>
        /// Перегружает карточку документа.
        /// </summary>
        void Reload();
        /// <summary>
        /// Reload() with no arguments binds to the parameterless overload, because C# prefers a
        /// normal form over an empty params form.
        /// </summary>
        void Reload(params TPropertyTag[] fields);
        void AddInHideFields(TPropertyTag[] hideFields);
        TPropertyTag[] ShowFields { get; set; }
    }
}
