/*
 * Preview variant of the in-place object container form. Virtuality is turned off. A
 * subclass-supplied table restriction is applied to the container control before base activation.
 * The open-objects and delete-references actions are switched off while the form is new. A
 * subclass hook runs before a created or selected object's form is shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm
{
  public class PreviewInplaceContainerForm : ObjectContainerInplaceForm
  {
    private System.ComponentModel.IContainer components;

    public PreviewInplaceContainerForm( )
    {
      InitializeComponent();
    }

    protected override void InitializeActionsButtons( )
    {
      base.InitializeActionsButtons();
    }

    /// <summary>
    /// Fixed at false for this form, whatever the base class would report.
    /// </summary>
    public override bool VirtualityEnabled
    {
      get { return false; }
    }

    protected ObjectContainerControl ObjectContainerControl
    {
      get { return this._ObjectContainerControl; }
    }

    /// <summary>
    /// Defaults to null, so ActivateRoutine restricts nothing; subclasses override it to narrow the
    /// container.
    /// </summary>
    protected virtual DS.TableRestriction? Restriction
    {
      get
      {
        return null;
      }
    }

    protected override void UpdateActionsButtons( )
    {
      base.UpdateActionsButtons();

      IAction openObjectsAction = this._FindActionByName( Actions.OpenObjects );
      IAction deleteObjectReferencesAction = this._FindActionByName( Actions.DeleteObjectsReferences );
      IAction createObjectsAction = this._FindActionByName( Actions.CreateObject );
      IAction appendObjectReferencesAction = this._FindActionByName( Actions.AppendReferences );

      // If the control or any of the four actions is missing, the button states set by the base
      // stay as they are.
      if( this._ObjectContainerControl == null || openObjectsAction == null || deleteObjectReferencesAction == null || createObjectsAction == null || appendObjectReferencesAction == null )
        return;

      // Only a new form changes anything; create and append keep whatever state the base gave
      // them.
      if( !this.IsNew )
        return;

      openObjectsAction.Enabled = false;
      deleteObjectReferencesAction.Enabled = false;
    }

    /// <summary>
    /// Yields null when there is no action manager, which UpdateActionsButtons treats the same as a
    /// missing action.
    /// </summary>
    private IAction _FindActionByName( string name )
    {
      if( this._ActionManager == null )
        return null;

      return this._ActionManager.FindAction( name );
    }

    protected override void ActivateRoutine( )
    {
      // The restriction goes on before base activation, so the base routine starts with the
      // container already restricted.
      if ( this.Restriction != null )
      {
        this._ObjectContainerControl.RestrictObjectContainer( this.Restriction.Value );
      }

      base.ActivateRoutine();
    }

    /// <summary>
    /// Empty by default; subclasses override it to adjust a child form before it is displayed.
    /// </summary>
    protected virtual void BeforeFormShowModal( IWindowForm windowForm )
    {
    }


    protected override void OnOpeningChildForm( OpeningChildFormEventArgs e )
    {
      base.OnOpeningChildForm( e );
    }

    protected override void OnCreatingFormShown( Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm createdForm, Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder openedObject )
    {
      // The hook runs before the base call, so its changes are in place when the form appears.
      this.BeforeFormShowModal( createdForm );
      base.OnCreatingFormShown( createdForm, openedObject );
    }

    protected override void OnSelectedObjectFormShown( Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm windowForm, Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder openedObject )
    {
      this.BeforeFormShowModal( windowForm );
      base.OnSelectedObjectFormShown( windowForm, openedObject );
    }

    public override void ActionPerform( string actionUniqueName )
    {
      base.ActionPerform( actionUniqueName );
    }

    protected override void Dispose(bool disposing)
    {
      // Designer components are released only on explicit disposal, not from a finalizer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // PreviewInplaseContainerForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "PreviewInplaseContainerForm";
      this.Size = new System.Drawing.Size(438, 370);
      this.ResumeLayout(false);

    }
  }
}
