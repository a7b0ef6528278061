/*
 * Adds a toolbar button to JalmeZo object forms that opens an EDI settings dialog for a saved
 * document type object and writes the chosen settings back to it as object properties.
 * DocumentTypeCommandExtInfo describes the extension and its single action, and it creates
 * DocumentTypeCommandExt instances. InstallCommands looks up that action by unique name and places
 * a button for it on the main tool strip. UpdateCommands then records the first selected object
 * and shows the button only when that object qualifies. ActionPerform sends the action to the
 * dialog handler, which works on the object recorded by the last UpdateCommands call, so that call
 * must come first.
 */
namespace Dravodor.JalmeZo.EDI.Plugin
{
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using static Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.TemplateLibrary;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using JalmeZoDocumentType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
    
    /// <summary>
    /// State lives in fields between host calls: _Installed stops the button from being added
    /// twice, and _SelectedObject carries the selection seen in UpdateCommands over to the later
    /// dialog.
    /// </summary>
    public class DocumentTypeCommandExt : Disposable, ICommandsExtension2
    {
        private bool _Installed;
        private IToolStripProvider _ToolStripProvider;
        private ToolStripItem _Button;
        private IObjectHolder _SelectedObject;
        private IViewSite _ViewSite;
        private IAction _ActionEDIDocumentTypeSettings;

        public DocumentTypeCommandExt()
        {
        }
        
        /// <summary>
        /// Shows the settings dialog for _SelectedObject and, on OK, turns the form's modes into
        /// two lists: tags to write with new values and tags to remove. Nothing changes when the
        /// dialog is cancelled.
        /// </summary>
        private void _ActionEDIDocumentTypeSettings_Perform()
        {
            using (DocumentTypeSettingsForm form = new DocumentTypeSettingsForm(_SelectedObject))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                
                var properties = new List<DS.ObjectProperty>();
                var propertiesToDel = new List<DS.TPropertyTag>();
                // In manual mode the universal-template flag is dropped, and the template code and
                // owner are always written. The version and unique field names are written only
                // when present and are removed otherwise, so stale values do not remain.
                if (form.UseManualSettingsEDI)
                {
                    // установка атрибутов для создания транспортного контейнера
                    propertiesToDel.Add(UseUniversalTemplate.Tag);

                    properties.Add(ObjectPropertyBuilder.Create(form.TemplateCode, TemplateCode.Tag));

                    if (!string.IsNullOrEmpty(form.TemplateVersion))
                    {
                        properties.Add(ObjectPropertyBuilder.Create(form.TemplateVersion, TemplateVersion.Tag));
                    }
                    else
                    {
                        propertiesToDel.Add(TemplateVersion.Tag);
                    }

                    properties.Add(ObjectPropertyBuilder.Create(form.EDRPOUTemplateOwner, EDRPOUTemplateOwner.Tag));

                    if (form.CheckedFields != null && form.CheckedFields.Length > 0)
                    {
                        properties.Add(ObjectPropertyBuilder.Create(form.CheckedFields, UniqueFieldNames.Tag));
                    }
                    else
                    {
                        propertiesToDel.Add(UniqueFieldNames.Tag);
                    }
                }

                // Not-used mode removes every EDI tag this method handles except
                // AcceptanceRequiresRegistration, which is still written below.
                if (form.NotUsedEDI)
                {
                    propertiesToDel.Add(TemplateCode.Tag);
                    propertiesToDel.Add(TemplateVersion.Tag);
                    propertiesToDel.Add(EDRPOUTemplateOwner.Tag);
                    propertiesToDel.Add(UniqueFieldNames.Tag);
                    propertiesToDel.Add(UseUniversalTemplate.Tag);

                    propertiesToDel.Add(TemplateCodesForCategoryConvertation.Tag);
                }

                // The flag is written as true; because deletions run before writes, this value
                // holds even if an earlier branch queued the same tag for removal.
                if (form.UseUniversalTemplateEDI)
                {
                    properties.Add(ObjectPropertyBuilder.Create(true, UseUniversalTemplate.Tag));
                }

                // Written after every confirmed dialog, whatever mode was chosen, so properties
                // always holds at least this entry.
                properties.Add(ObjectPropertyBuilder.Create(form.AcceptanceRequiresRegistration, AcceptanceRequiresRegistration.Tag));

                // A null or empty code list removes the tag instead of writing an empty array. For
                // example, with NotUsedEDI and two codes entered, the tag is queued for deletion
                // but then written again with both codes.
                if (form.CodesForIncomingConvertation != null && form.CodesForIncomingConvertation.Length > 0)
                {
                    properties.Add(ObjectPropertyBuilder.Create(form.CodesForIncomingConvertation, TemplateCodesForCategoryConvertation.Tag));
                }
                else
                {
                    propertiesToDel.Add(TemplateCodesForCategoryConvertation.Tag);
                }

                // часть атрибутов надо не устанавливать, а удалять
                if (propertiesToDel.Count > 0)
                {
                    // Deletion runs before SetProperties, so a tag found in both lists, such as
                    // UseUniversalTemplate, is first removed and then set, ending with the new
                    // value. The call takes parallel arrays, one tag array per object ID; here
                    // there is a single object.
                    _SelectedObject.Session.ObjectDataManager.DeleteProperties(new DS.OID[] { _SelectedObject.Id }, new DS.TPropertyTag[][] { propertiesToDel.ToArray() });
                }

                if (properties.Count > 0)
                {
                    _SelectedObject.Session.ObjectDataManager.SetProperties(_SelectedObject.Id, properties.ToArray());
                }
            }
        }

        #region ICommandsExtension Members

        /// <summary>
        /// Returns true on every path. Only inplace and window forms get the button. A form
        /// collection container acting as a selection provider is skipped without setting
        /// _Installed, so a later call may still install.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext,
            IToolStripProvider toolStripProvider)
        {
            if (_Installed)
            {
                return true;
            }

            if (viewContext == ViewContext.InplaceForm || viewContext == ViewContext.WindowForm)
            {
                IInplaceFormCollectionContainer inplaceCollectionContainer = selectionContext as IInplaceFormCollectionContainer;
                if (inplaceCollectionContainer != null
                    && ((inplaceCollectionContainer.FormContext & FormContext.SelectionProvider) != 0))
                {
                    return true;
                }
                
                // _Installed is set before the action lookup. If no action with that name exists,
                // no button is made, later calls return at once, and UpdateCommands does nothing
                // because the action field stays null.
                _Installed = true;
                _ToolStripProvider = toolStripProvider;

                IActionManager actionManager = toolStripProvider.ActionManager;
                _ActionEDIDocumentTypeSettings = actionManager.FindAction(DocumentTypeCommandExtInfo.EDI_DOCUMENT_TYPE_SETTINGS_UNIQ_NAME);
                if (_ActionEDIDocumentTypeSettings != null)
                {
                    _Button = _ActionEDIDocumentTypeSettings.CreateToolStripButton();
                    _Button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    _ToolStripProvider.MainToolStrip.Items.Add(_Button);
                }
            }

            return true;
        }

        /// <summary>
        /// Runs when the selection changes. It needs InstallCommands to have found the action, and
        /// it caches the first selected object for the dialog handler.
        /// </summary>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            if (_ActionEDIDocumentTypeSettings == null)
            {
                return;
            }

            if (selectionContext[0] != null && selectionContext[0].Object != null)
            {
                _SelectedObject = selectionContext[0].Object;
                _ViewSite = viewSite;

                // The command is visible only for an already saved object whose category is the
                // JalmeZo document type category or derives from it. A new object, or one with no
                // category, hides it.
                bool visible = false;
                if ((_SelectedObject.Category != null) 
                    && _SelectedObject.Category.IsOrInheritedFrom(JalmeZoDocumentType.Category.OID) &&
                    !_SelectedObject.IsNew)
                {
                    visible = true;
                }

                if (_ActionEDIDocumentTypeSettings != null)
                {
                    _ActionEDIDocumentTypeSettings.Visible = visible;
                }
                if (_Button != null)
                {
                    _Button.Visible = visible;
                }
            }
            else
            {
                // With no first selected object, both the action and the button are hidden, but
                // the previously cached _SelectedObject is kept.
                if (_ActionEDIDocumentTypeSettings != null)
                {
                    _ActionEDIDocumentTypeSettings.Visible = false;
                }
                if (_Button != null)
                {
                    _Button.Visible = false;
                }
            }
        }

        /// <summary>
        /// Undoes InstallCommands only when installation got past its checks. It removes the button
        /// from the main tool strip, hands the field by reference to be disposed, and clears
        /// _Installed so a later InstallCommands can add a new button.
        /// </summary>
        public void Shutdown()
        {
            if (_Installed)
            {
                _ToolStripProvider.MainToolStrip.Items.Remove(_Button);
                TryDisposeAndClear(ref _Button);
                _Installed = false;
            }
        }

        #endregion

        #region Context menu

        /// <summary>
        /// Contributes no context menu items, returning false with a null array.
        /// </summary>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite,
            ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Only the EDI settings action name opens the dialog; any other name is ignored.
        /// </summary>
        public void ActionPerform(string actionUniqueName)
        {
            if (actionUniqueName == DocumentTypeCommandExtInfo.EDI_DOCUMENT_TYPE_SETTINGS_UNIQ_NAME)
            {
                _ActionEDIDocumentTypeSettings_Perform();
            }
        }

        #endregion
    }

    /// <summary>
    /// Describes the extension to the host and serves as its factory.
    /// </summary>
    public class DocumentTypeCommandExtInfo : ICommandsExtensionInfo
    {
        // Unique names
        public const string EDI_DOCUMENT_TYPE_SETTINGS_UNIQ_NAME = "EDIDocumentTypesSettings";

        public const string UNIQ_NAME = "EDI.DocumentTypeCommandExt";

        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Returns a new extension on each call, so each one keeps its own install state and
        /// selection.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new DocumentTypeCommandExt();
        }

        public Image Icon
        {
            get { return Resource.image_edi; }
        }

        public string UniqueName
        {
            get { return UNIQ_NAME; }
        }

        public string Name
        {
            get { return Resource.ManagementFormName; }
        }

        public string Description
        {
            get { return Resource.ManagementFormDescription; }
        }

        public string[] CategoryNames
        {
            // Builds a new array on each read, naming a single category.
            get { return new string[] { "JalmeZo.EDI.Document type" }; }
        }

        /// <summary>
        /// Returns null for any category name.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Builds a new one-item array on each read. Its unique name is the one InstallCommands
        /// looks up and ActionPerform compares against, and Resource.ManagementFormName is passed
        /// twice as display strings.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                return new IActionInfo[]
                {
                    new ActionInfo(EDI_DOCUMENT_TYPE_SETTINGS_UNIQ_NAME, Resource.ManagementFormName,
                        Resource.ManagementFormName, Resource.image_edi, 20, ToolStripItemDisplayStyle.ImageAndText, true,
                        StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 10)
                };
            }
        }

        #endregion
    }
}
