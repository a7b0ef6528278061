/*
 * Grouped-views container form for a user's folder storage that seeds a default grouped view over
 * the Inbox once per storage object. ActivateRoutine compares the object's stored Version with
 * _CurrentVersion. When the stored version is lower, it turns off the welcome view, runs the base
 * activation and then calls _CreateDefaultView. That method creates and saves a view grouped by
 * delivery time, then stamps the version so later activations take the normal path.
 * _FillObjectNewReport also adds the Inbox as a source without children processing to each new
 * report the base form fills.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using t_PropId = System.Int32;
using OID = DS.OID;
using ObjectProperty = DS.ObjectProperty;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema;
using String = System.String;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme;

namespace Dravodor.JalmeZo.Messaging.Plugin.UserFoldersStorage
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class UserFolderStorageGroupedViewsContainerForm : GroupedViewsContainerForm
    {
        #region Private methods
        protected override void ActivateRoutine()
        {
            // -1 stands for no stored version. Example: a storage without the property gives -1,
            // and 1 <= -1 is false, so the default view is created. A storage stamped with 1 gives
            // 1 <= 1 and activates normally.
            t_PropId version = -1;
            if (ObjectHolder[Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version].Exists)
                version = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version].IntValue;
            if (_CurrentVersion <= version)
            {
                base.ActivateRoutine();
                return;
            }
            // Set before the base activation so the setting is already in effect while the base
            // form activates.
            NeedToAddWelcomeView = false;
            base.ActivateRoutine();
            _CreateDefaultView();
        }

        private void _CreateDefaultView()
        {
            //Заполнение группированного представления по умолчанию
            if (!ObjectHolder[RootMessagesFolder.PR_IPM_INBOX_OID].Exists)
                return;
            // New, unsaved objects are skipped. Because the version is stamped only at the end,
            // every early return here leaves creation to be retried on the next activation.
            if (ObjectHolder.IsNew)
                return;

            // Открываем Входящую папку для получения её категории
            using (IObjectHolder inboxHolder = ObjectHolder[RootMessagesFolder.PR_IPM_INBOX_OID].OpenObject())
            {
                // Извлекаем категории
                ICategoryDescriptionHolder[] categories = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetCategories(
                        new OID[] { GrouppedViewContainer.Category.OID, GropedView.Category.OID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.Categories.CategoryVirtualContainerFilterOID });
                // All three categories must be present, in the requested order: grouped-view
                // container, grouped view and virtual-container filter.
                if (categories == null || categories.Length != 3 || categories[0] == null || categories[1] == null || categories[2] == null)
                    return;

                IAttributeDescriptionHolder attr = categories[0][GrouppedViewContainer.Attributes.GroupedViews.Tag];
                if (attr == null)
                    return;
                IAttributeDescriptionHolder attrSources = categories[2][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterSourcesToNotProcessChildren];
                if (attrSources == null)
                    return;

                // Creates the view as a child in the container's grouped-views attribute with the
                // grouped-view category; the using block disposes the holder after saving.
                using (IObjectHolder viewPhysicalHolder = ObjectHolder.CreateObject(attr, categories[1]))
                {
                    // Group-by tags are stored as 64-bit values, so the 32-bit form of the
                    // delivery time tag is widened into a one-element array.
                    viewPhysicalHolder[GropedView.Attributes.GroupByTags.Tag].LongValues = new Int64[] { Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToInt32(InboundMessage.PR_MESSAGE_DELIVERY_TIME) };
                    viewPhysicalHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterContainerTag].IntValue = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToInt32(MessagesFolder.PR_CONTAINER_CONTENTS);
                    viewPhysicalHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = inboxHolder.DisplayName;
                    // The Inbox category icon is copied only when present; otherwise the image
                    // attribute is left unset.
                    Byte[] image1 = inboxHolder.Category.Category.Icon;
                    if (image1 != null)
                    {
                        viewPhysicalHolder[GropedView.Attributes.Image.Tag].BinaryValue = image1;
                    }
                    // Links the Inbox by id as the only source whose children are not processed,
                    // then saves the view.
                    viewPhysicalHolder.AddObjects(attrSources, new OID[] { inboxHolder.Id });
                    viewPhysicalHolder.SaveChanges();
                }
            }
            OID id = ObjectHolder.Id;
            // The version is written straight through the data manager, and only if it reports the
            // object as existing. The next activation then reads 1 and skips the default view.
            if (((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetExistance(id))
            {
                ObjectProperty prop = ObjectPropertyBuilder.Create(_CurrentVersion, Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema.PropertyTags.Version);
                ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetProperties(id, new ObjectProperty[] { prop });
            }
        }

        /// <summary>
        /// The base fill runs first. Then, if the storage has an Inbox, the new object's sources
        /// without children processing are set to just that Inbox, replacing any earlier value.
        /// </summary>
        protected override void _FillObjectNewReport(IObjectHolder createdObject)
        {
            base._FillObjectNewReport(createdObject);
            // Заполняем атрибут источники которые чилдрен обрабатывать точно не надо
            if (!ObjectHolder[RootMessagesFolder.PR_IPM_INBOX_OID].Exists)
                return;
            OID inboxFID = ObjectHolder[RootMessagesFolder.PR_IPM_INBOX_OID].OID;
            createdObject[GropedView.Attributes.SourceObjectsWithoutChildrenProcessing.Tag].OIDs = new OID[] { inboxFID };
        }
        #endregion Private methods
        #region Public methods
        public UserFolderStorageGroupedViewsContainerForm()
        {
            InitializeComponent();
        }

        /// <summary>Performs the specified operation over the current target object.</summary>
        /// <param name="actionUniqueName">The unique name of the action to perform.</param>
        public override void ActionPerform(String actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        #endregion Public methods
        #region Private fields
        /// <summary>
        /// Raising this value makes every storage stamped with a lower version create another
        /// default view on its next activation.
        /// </summary>
        private const int _CurrentVersion = 1;
        #endregion Private fields

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
