/*
 * Puts a signature-record settings button on the toolbar of document-type forms and shows it only
 * for saved objects whose category is or inherits the document-type category. When the button is
 * pressed, it opens the signature-type dictionary record linked to that document type, or creates
 * one if there is none. InstallCommands looks up the action and adds the button at most once, and
 * Shutdown removes and disposes it. UpdateCommands caches the current selection and view site, and
 * the perform method reads them. The action must therefore have been made visible by an
 * UpdateCommands call with a non-empty selection before it can be performed.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.DigitalSignature;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.DocumentTypeCustomization
{
  class DocumentTypeCommandExt : Disposable, ICommandsExtension2
  {
    // Constructors
    public DocumentTypeCommandExt()
    { }

    // Installed
    bool _Installed;

    // Toolstrip provider
    IToolStripProvider _ToolStripProvider;

    // Buttons
    ToolStripItem _Button;

    /// <summary>
    /// Set only by UpdateCommands when the selection is non-empty, and kept as-is when the
    /// selection empties; the perform method reads both.
    /// </summary>
    IObjectHolder _SelectedObject;
    IViewSite _ViewSite;

    // Actions
    IAction _ActionSignatureRecordSettings;

    
    #region ICommandsExtension members
    public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
    {
      // Repeated calls return at once, so the button is added to the toolbar no more than once.
      if (_Installed)
        return true;

      // Other view contexts return true without installing, and _Installed stays false, so a later
      // call in a form context can still install.
      if (viewContext == ViewContext.InplaceForm || viewContext == ViewContext.WindowForm)
      {
        {// Проверяем что мы находимся в режиме вложенной формы - в этом случае ничего не добавляем
          IInplaceFormCollectionContainer context = selectionContext as IInplaceFormCollectionContainer;
          // A form nested inside a container gets no button, and _Installed is left false here
          // too.
          if (context != null && (context.FormContext & FormContext.InplaceContainer) != 0)
            return true;
        }

        // This is set before the action lookup, so if the action is not found, later calls still
        // skip installation.
        _Installed = true;

        _ToolStripProvider = toolStripProvider;        
        IActionManager actionManager = toolStripProvider.ActionManager;

        // The lookup uses the name declared in DocumentTypeCommandExtInfo; if it returns null, no
        // button is made and UpdateCommands returns early from then on.
        _ActionSignatureRecordSettings = actionManager.FindAction(DocumentTypeCommandExtInfo.SIGNATURE_RECORD_SETTINGS_UNIQ_NAME);
        if (_ActionSignatureRecordSettings != null)
        {
          _Button = _ActionSignatureRecordSettings.CreateToolStripButton();
          _Button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
          _ToolStripProvider.MainToolStrip.Items.Add(_Button);
        }
      }

      return true;
    }

    public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
    {
      // Without the action there is nothing to show or hide.
      if (_ActionSignatureRecordSettings == null)
        return;

      if (selectionContext[0] != null && selectionContext[0].Object != null)
      {
        _SelectedObject = selectionContext[0].Object;
        _ViewSite = viewSite;

        bool visible = false;

        // The button is visible only for a category that is or inherits the document-type category
        // and an object that is not new, so the perform method always has a stored Id to check.
        if (_SelectedObject.Category != null)
          if (_SelectedObject.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID))
            if (!_SelectedObject.IsNew)
              visible = true;

        if (_ActionSignatureRecordSettings != null)
          _ActionSignatureRecordSettings.Visible = visible;
        if (_Button != null)
          _Button.Visible = visible;
      }
      else
      {
        // An empty selection hides both the action and the button.
        if (_ActionSignatureRecordSettings != null)
          _ActionSignatureRecordSettings.Visible = false;
        if (_Button != null)
          _Button.Visible = false;
      }
    }

    public void Shutdown()
    {
      // Resetting the flag lets a later InstallCommands call add the button again.
      if (_Installed)
      {
        _ToolStripProvider.MainToolStrip.Items.Remove(_Button);
        Disposable.TryDisposeAndClear(ref _Button);
        _Installed = false;
      }
    }
    #endregion

    #region ICommandsExtension2 members

    public bool GetContextMenuCommands(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IViewSite viewSite, Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext, out System.Windows.Forms.ToolStripItem[] contextMenuItems)
    {
      contextMenuItems = null;
      // Returning false with null items adds no context-menu entries.
      return false;
    }

    #endregion
      

    #region ICommandExtension Members

    public void ActionPerform(string actionUniqueName)
    {
      // Names of other actions are ignored.
      if (actionUniqueName == DocumentTypeCommandExtInfo.SIGNATURE_RECORD_SETTINGS_UNIQ_NAME)
        _ActionSignatureRecordSettings_Perform();
    }

    #endregion

    // Методы-команды
    void _ActionSignatureRecordSettings_Perform()
    {
      // This relies on _SelectedObject and _ViewSite having been cached by UpdateCommands.
      Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session = _SelectedObject.Session;
      DS.OID selectedDocumentTypeOID = _SelectedObject.Id;

      // Make sure object exists
      if (!session.ObjectDataManager.GetExistance(selectedDocumentTypeOID))
        return;

      SignTypeManager SignTypeManager = new SignTypeManager(session, selectedDocumentTypeOID);

      // An empty or unspecified OID means no record is linked yet, which selects the create branch
      // below.
      DS.OID associatedSignTypeOID = SignTypeManager.GetAssociatedSignatureType(false);

      using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder typeToOpen = session.OpenObject(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID))
      {
        // The attribute description of the DSTypes attribute on the dictionary object is passed to
        // both the open and the create call.
        IAttributeDescriptionHolder attDescription = typeToOpen.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.DSTypes.Tag];

        IFormManager formManager = this._ViewSite.CreateFormManager();

        // Если ассоциированная запись есть - показываем окно

        if (associatedSignTypeOID.IsEmptyOrUnspecified() == false)
        {
          formManager.OpenForm( typeToOpen, attDescription, associatedSignTypeOID, null);
        }
        else // Если ассоциированной записи нет - создаем ее
        {
          Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder newRecord;
          // CreateNewForm returns the unsaved record through newRecord, and the using block
          // disposes the form once the modal dialog closes.
          using (IWindowForm wForm = formManager.CreateNewForm(typeToOpen, attDescription, attDescription.ContainedCategory, null, false, out newRecord))
          {
            // Вносим предложенные значения
            IObjectPropertyHolder property = _SelectedObject[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
            // The display name is copied only when the source property exists, so a missing name
            // leaves the new record's name untouched.
            if (property != null && property.Exists)
              newRecord[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = property.StringValue;

            // Writes the document type's OID as the only element of the new record's
            // AssociatedCategories attribute.
            newRecord[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.AssociatedCategories.Tag].OIDs = new OID[] { selectedDocumentTypeOID };

            // Показываем новую запись
            Control ownerForm = _ViewSite.ContextForm as Control;
            wForm.ShowModal(ownerForm);
          }
        }
      }
    }
  }
}
