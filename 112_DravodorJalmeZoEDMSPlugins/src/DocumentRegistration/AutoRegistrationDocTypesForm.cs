/*
 * Provides an inplace list form for the settings attribute that holds the document types
 * registered automatically, along with the descriptor the form framework reads to find and build
 * it. The descriptor gives the inplace context, high priority, the settings category, the
 * attribute name and the standard form path this form replaces, and its CreateInstance builds the
 * form. The form binds its container to that attribute of the current object holder. After the
 * base class refreshes the action buttons, the form hides the create-object action so entries are
 * not added from this list.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using TL = Dravodor.TemplateLibrary;
using System;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;

using System.Linq;
using PO = Dravodor.JalmeZo.ObjectModel;





using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject;



using Dravodor.FUIS.ErrorUI;
using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;


namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
#region AutoRegistrationDocTypesForm

/// <summary>
/// Представляет встроенное окно со списком типов документов для автоматической регистрации.
/// </summary>
[ToolboxItem(false)]
[Browsable(false)]
public class AutoRegistrationDocTypesForm
	: ObjectContainerInplaceForm
{
    /// <summary>
    /// The descriptor's UniqueName returns this same constant, so the registered name and the form
    /// always agree.
    /// </summary>
    public const string UniqName = "AutoRegistrationDocTypesForm";

    private System.ComponentModel.IContainer components;

    public AutoRegistrationDocTypesForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns null while no object holder is attached; otherwise looks up the category attribute
    /// tagged as the document-types-for-auto-registration setting, which is the collection this
    /// list shows.
    /// </summary>
    public override IAttributeDescriptionHolder ContainerAttribute
    {
        get
        {
            if (ObjectHolder == null)
                return null;
            return ObjectHolder.Category[Settings.Attributes.DocumentTypesForAutoRegistration.Tag];
        }
    }

    /// <summary>
    /// The base refresh runs first so its visibility decisions are applied, and then only the
    /// create action is overridden. When no action manager exists, the lookup returns null and
    /// nothing is hidden.
    /// </summary>
    protected override void UpdateActionsButtons()
    {
        base.UpdateActionsButtons();

        IAction actionAddDoc = _FindActionByName(InplaceForm.Actions.CreateObject);
        
        // Only a visible action is changed; an already hidden one is left as it is.
        if ((actionAddDoc != null) && actionAddDoc.Visible)
            actionAddDoc.Visible = false;
        
        return;
    }

    /// <summary>
    /// Находит действия, в том числе среди доступных.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private IAction _FindActionByName(string name)
    {
        // Guards against calls made before the action manager exists, so callers must handle a
        // null result.
        if (_ActionManager == null) return null;
        return _ActionManager.FindAction(name);
    }

    public override void ActionPerform(string actionUniqueName)
    {
        base.ActionPerform(actionUniqueName);
    }

    /// <summary>
    /// Освобождает любые используемые ресурсы.
    /// </summary>
    /// <param name="disposing">
    /// Значение <b>true</b>, если управляемые ресурсы
    /// должны быть удалены; иначе значение <b>false</b>.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

	/// <summary>
	/// Метод для поддержки конструктора.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	}

}
#endregion


#region AutoRegistrationDocTypesFormInfo

/// <summary>
/// Descriptor read by the form framework. It names the context, priority, category and attribute
/// for which this form is offered, and the path of the generic form it replaces.
/// </summary>
public class AutoRegistrationDocTypesFormInfo : IFormInfoOverride
{

	#region IFormInfo Members

	public FormContext Context
	{
		get { return FormContext.Inplace; }
	}

	public FormPriority Priority
	{
		get { return FormPriority.High; }
	}

	public IForm CreateInstance()
	{
		return new AutoRegistrationDocTypesForm();
	}

	public IFormInfo Clone()
	{
		return null;
	}

	public System.Drawing.Image Icon
	{
		get { return null; }
	}

	public string UniqueName
	{
		get { return AutoRegistrationDocTypesForm.UniqName; }

	}

	public string Name
	{
		get { return Resources.AutoRegistrationDocTypesForm_Name; }
	}

	public string Description
	{
		get { return Resources.AutoRegistrationDocTypesForm_Name; }
	}

	public string[] CategoryNames
	{
		// This category name must match the settings schema text literally, and it also appears in
		// the override path below.
		get { return new string[] { "JalmeZo.Business logic.Document registration.Settings" }; }
	}

	#endregion

	#region IExtensionContextInfo Members

	public string[] GetCategoryAttributeNames(string categoryName)
	{
		// Returns the same attribute name for any category name passed in.
		return new string[] { "Document types for auto registration" };
	}

	#endregion

	#region IFormInfoEx Members

	public string[] OverridenFromsUniqueNames
	{
		get
		{
			// The path is built from the base form name, the category name and the attribute name,
			// separated by backslashes, and identifies the generic container form this one
			// replaces for that attribute.
			return new string[] {
				"JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Document registration.Settings\\Document types for auto registration"
					};
		}
	}

    #endregion

    #region ICommandsInfo Members

    public IActionInfo[] ActionInfos
    {
        get
        {
            List<IActionInfo> actionInfos = new List<IActionInfo>();

            // Only the standard container actions are exposed here; no form-specific action is
            // added.
            actionInfos.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

            return actionInfos.ToArray();
        }
    }

    #endregion
}


#endregion


} // namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
