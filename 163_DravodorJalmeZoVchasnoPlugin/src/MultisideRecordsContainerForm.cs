/*
 * Shows the records attached to a document inside the document's view, built on
 * PreviewInplaceContainerForm. ContainerAttribute chooses which of the document's attributes the
 * container lists: the Records attribute of the holder's category. CreateObject adds a guard
 * before the base creation logic. It refuses while the document is still new. Otherwise it saves
 * the document and creates the record only when that save did not fail.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

using DS;


namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// !!! - Закладка Многосторонние отправления - !!!
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class MultisideRecordsContainerForm : PreviewInplaceContainerForm
    {
        /// <summary>
        /// Uses the full name of this type, the same value
        /// MultisideRecordsContainerFormInfo.UniqueName computes, so the form and its registration
        /// agree on one key.
        /// </summary>
        public static string UniqueName = typeof(MultisideRecordsContainerForm).FullName;

        private IContainer components = null;

        public MultisideRecordsContainerForm()
        {
            this.InitializeComponent();
        }

        public override JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Returns null while no ObjectHolder is attached; otherwise it looks up the
                // attribute description in the holder's category by the Records tag.
                return (ObjectHolder == null)
                    ? null
                    : ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Document.Attributes.Records.Tag];
            }
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        public override void CreateObject()
        {
            // Если документ (категория) не создан, сообщит об ошибке
            if (this.IsNew)
            {
                // A new document gets only the warning; the method returns without saving anything
                // or calling base.CreateObject.
                MessageBox.Show(Parent, Resource.MustSaveDocumentBeforeCreateText,
                                Resource.CreateCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The document is saved before the record is created, and any status other than
                // Failed counts as success, so base.CreateObject runs for every other ActionStatus
                // value.
                if (ObjectSite.SaveObject() != ActionStatus.Failed)
                {
                    base.CreateObject();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only after InitializeComponent has run, and Dispose releases
            // it only when disposing is true.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the components container that Dispose later releases and sets font-based
        /// scaling; no child controls are added, so the base class supplies the visible content.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            
        }

        #endregion


    }
}
