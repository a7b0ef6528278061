/*
 * Builds the column layout of an attachment container view from category metadata read through the
 * session. LoadView fetches the attachment category and the attached-file extender category, and
 * stops if either is missing. It then adds, in this order, an icon column from the system
 * category, a main-attachment image column from the extender, and five columns of attachment
 * attributes that share the remaining width. Columns appear in the grid in the order they are
 * added.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    public class AttachmentContainerViewLoader
    {
        #region Declarations and properties

        /// <summary>
        /// Supplies the categories manager used for every lookup and is set only by the
        /// constructor.
        /// </summary>
        private IJalmeZoSession Session
        {
            get;
            set;
        }

        #endregion

        #region Contructor

        public AttachmentContainerViewLoader(IJalmeZoSession session)
        {
            Session = session;
        }

        #endregion

        #region Interface

        public void LoadView(IAttachmentContainerView attachmentContainerView)
        {
            // The later code reads attachment attributes from index 0 and the extender's
            // MainAttachment attribute from index 1, so it relies on the result following this
            // order.
            DS.OID[] categoryOIDs = new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.CategoryOID, AttachedFileExtender.ID };
            ICategoryDescriptionHolder[] categories = Session.CategoriesManager.GetCategories(categoryOIDs);

            #region Check categories

            // This check runs before any column is added, so a missing category leaves the view
            // unchanged.
            if (categories == null || categories.Length != 2 || categories[0] == null || categories[1] == null)
            {
                throw new InvalidOperationException("Categories not found: ");
            }
            #endregion

            // The icon attribute comes from the system category, found by name, not from the two
            // attachment categories.
            ICategoryDescriptionHolder objectCategory = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];

            #region Icon column

            // The width is fixed at 20 and resizing is off so this narrow column stays narrow.
            IFieldSettings iconFieldSetting = (IFieldSettings)attachmentContainerView.ObjectContainerView.Columns.Add(objectCategory["Icon"], typeof(System.Windows.Forms.DataGridViewImageColumn));
            iconFieldSetting.Width = 20;
            iconFieldSetting.Resizable = false;
            iconFieldSetting.DisplayName = Resources.IconHeaderText;
            iconFieldSetting.DisplayFlags = DisplayFlags.Icon;

            #endregion

            #region Main attachment

            IDataGridViewFieldSettings mainAttachmentFieldSettings = attachmentContainerView.ObjectContainerView.Columns.Add(categories[1][AttachedFileExtender.Attributes.MainAttachment.Tag], typeof(System.Windows.Forms.DataGridViewImageColumn));
            // Cells whose value is null show the first image of the shared image list instead of
            // an empty cell.
            mainAttachmentFieldSettings.DataGridViewColumn.DefaultCellStyle.NullValue = IconManager.ImageList.Images[0];
            mainAttachmentFieldSettings.Width = 20;
            mainAttachmentFieldSettings.Resizable = false;
            mainAttachmentFieldSettings.DisplayName = Resources.MainAttachmentText;
            mainAttachmentFieldSettings.DisplayImage = Resources.Image_SetMainAttach;
            mainAttachmentFieldSettings.DisplayFlags = DisplayFlags.Icon;

            #endregion

            #region Other columns

            // The long file name gets a Fill column like the four below it. With default fill
            // weights, the five columns split the width left after the two 20-wide columns
            // equally.
            attachmentContainerView.ObjectContainerView.Columns.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME], typeof(System.Windows.Forms.DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;

            attachmentContainerView.ObjectContainerView.Columns.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID]).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;

            attachmentContainerView.ObjectContainerView.Columns.Add(categories[0][PropertyTags.ObjectSize]).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;

            attachmentContainerView.ObjectContainerView.Columns.Add(categories[0][PropertyTags.ObjectCreationTime]).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;

            attachmentContainerView.ObjectContainerView.Columns.Add(categories[0][PropertyTags.ObjectModificationTime]).DataGridViewColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;

            #endregion
        }

        #endregion
    }
}
