/*
 * Provides an in-place properties form that hosts an entry control inside a group box, plus a
 * descriptor the host uses to create and categorize that form. The form forwards each lifecycle
 * call (site, new or loaded object, save, activation, container install, shutdown) to its base
 * first and then to the inner control. It merges the two parts' Dirty and CanSave states. The
 * inner control's dirty changes are raised again as this form's own event. Shutdown queries run in
 * the opposite order, with the inner control answering first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal
{
  [Browsable(false)]
  [ToolboxItem(false)]
  public class EntryInplaceForm : BasePropertiesControl
  {
    /// <summary>
    /// Holds the same value as EntryInplaceFormInfo.UniqueName, the full type name of this form, so
    /// the form and its descriptor share one key.
    /// </summary>
    public static string UniqueName = typeof(EntryInplaceForm).FullName;

    private IContainer components = null;

    private EntryInplaceControl _EntryInplaceControl;
    private GroupBox _GroupBox;



    public EntryInplaceForm()
    {
      InitializeComponent();

      // This must follow InitializeComponent, because that is where _EntryInplaceControl is
      // created.
      _EntryInplaceControl.DirtyChanged += new EventHandler(_EntryInplaceControl_DirtyChanged);
    }



    #region BasePropertiesControl Members

    protected override string FormUniqueName
    {
      get { return UniqueName; }
    }


    protected override string CreationFormText
    {
      get { return Resources.EntryInplaceFormName; }
    }


    protected override string[] StandardActionNamesToHide
    {
      get
      {
        // Removes the standard delete-object action from this form's commands.
        return new string[] {Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionDeleteObject};
      }
    }


    public override bool CanSave
    {
      // While the form is not activated this is always true; once activated, both the base and the
      // inner control must allow saving.
      get { return Activated ? base.CanSave && _EntryInplaceControl.CanSave : true; }
    }

    
    public override bool Dirty
    {
      // The form counts as changed if either the base or the inner control reports a change.
      get { return base.Dirty || _EntryInplaceControl.Dirty; }
    }


    public override void SetSite(IViewSite viewSite)
    {
      base.SetSite(viewSite);
      // The inner control gets the same view site, after the base has stored it.
      _EntryInplaceControl.SetSite(viewSite);
    }


    public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
    {
      base.InitNewObject(newObject, contextContainerAttribute, objectSite);
      _EntryInplaceControl.InitNewObject(newObject, contextContainerAttribute, objectSite);
    }


    public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
    {
      base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
      _EntryInplaceControl.LoadObject(loadedObject, contextContainerAttribute, objectSite);
    }


    protected override void SaveRoutine()
    {
      base.SaveRoutine();

      // The inner control saves after the base routine, and the assignment below then reads its
      // RecieverEmployee value.
      _EntryInplaceControl.Save();
      // Текст из сальдирующего управления также записываем и в поле сущности.
      ObjectHolder[Entry.Attributes.LocationAsText.Tag].StringValue = _EntryInplaceControl.RecieverEmployee;
    }


    public override void SaveCompleted()
    {
      base.SaveCompleted();
      _EntryInplaceControl.SaveCompleted();
    }


    public override void Activate()
    {
      base.Activate();
      _EntryInplaceControl.Activate();
    }
    public override void Deactivate()
    {
      base.Deactivate();
      _EntryInplaceControl.Deactivate();
    }


    public override void InstallInContainerComplete(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView inplaceFormView)
    {
      base.InstallInContainerComplete(inplaceFormView);
      _EntryInplaceControl.InstallInContainerComplete(inplaceFormView);
    }


    public override void Shutdown()
    {
      base.Shutdown();
      _EntryInplaceControl.Shutdown();
    }


    public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
    {
      // If the inner control returns any status other than Done, that status is returned and the
      // base is never queried.
      ShutdownStatus shutdownStatus = _EntryInplaceControl.QueryShutdown(shutdownMode);
      if (shutdownStatus != ShutdownStatus.Done)
        return shutdownStatus;

      return base.QueryShutdown(shutdownMode);
    }

    #endregion BasePropertiesControl Members



    /// <summary>
    /// Subscribed in the constructor; the same EventArgs instance is passed on.
    /// </summary>
    private void _EntryInplaceControl_DirtyChanged(object sender, EventArgs e)
    {
      // Транслируем событие в форму, содержащую все эти сальдирующие формы:
      RaiseDirtyChanged(e);
    }


    public override void ActionPerform(string actionUniqueName)
    {
      // Only delegates to the base; this form handles no extra actions of its own.
      base.ActionPerform(actionUniqueName);
    }




    protected override void Dispose(bool disposing)
    {
      // components is only disposed on an explicit Dispose, not during finalization.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryInplaceForm));
      this._EntryInplaceControl = new Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.EntryInplaceControl();
      this._GroupBox = new System.Windows.Forms.GroupBox();
      this._GroupBox.SuspendLayout();
      this.SuspendLayout();
      resources.ApplyResources(this._EntryInplaceControl, "_EntryInplaceControl");
      this._EntryInplaceControl.FormManager = null;
      this._EntryInplaceControl.Name = "_EntryInplaceControl";
      this._EntryInplaceControl.ShowRetunedData = true;
      this._GroupBox.Controls.Add(this._EntryInplaceControl);
      resources.ApplyResources(this._GroupBox, "_GroupBox");
      this._GroupBox.Name = "_GroupBox";
      this._GroupBox.TabStop = false;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._GroupBox);
      this.Name = "EntryInplaceForm";
      this._GroupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion Windows Form Designer generated code
  }




  /// <summary>
  /// Registers the form with the host as an in-place form of normal priority. Its display name and
  /// description come from Resources.
  /// </summary>
  public class EntryInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
  {
    public static readonly string UniqueName = typeof(EntryInplaceForm).FullName;


    #region IFormInfo Members
    public FormContext Context
    {
      get { return FormContext.Inplace; }
    }


    public FormPriority Priority
    {
      get { return FormPriority.Normal; }
    }


    /// <summary>
    /// Each call builds a separate form instance.
    /// </summary>
    public IForm CreateInstance()
    {
      return new EntryInplaceForm();
    }


    public IFormInfo Clone()
    {
      return null;
    }
    #endregion IFormInfo Members




    #region IExtensionContextInfo Members
    public System.Drawing.Image Icon
    {
      get { return null; }
    }


    /// <summary>
    /// These explicit interface members expose the static UniqueName and the resource name without
    /// adding public members of the same name.
    /// </summary>
    string IExtensionContextInfo.UniqueName
    {
      get { return UniqueName; }
    }
    
    string IExtensionContextInfo.Name
    {
      get { return Resources.EntryInplaceFormName; }
    }
    
    public string Description
    {
      get { return Resources.EntryInplaceFormDescription; }
    }
    
    public string[] CategoryNames
    {
      get
      {
        // The form is listed under a single category.
        return new string[] {
          "JalmeZo.Business logic.Documents transfer journal.Entry"
        };
      }
    }


    public string[] GetCategoryAttributeNames(string categoryName)
    {
      return null;
    }
    #endregion IExtensionContextInfo Members




    #region ICommandsInfo Members
    public IActionInfo[] ActionInfos
    {
      get
      {
        System.Collections.Generic.List<IActionInfo> actionInfos = new System.Collections.Generic.List<IActionInfo>();

        // A new list is filled with the standard BasePropertiesControl actions on each read, so
        // every caller gets its own array. No form-specific actions are added.
        actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);

        return actionInfos.ToArray();
      }
    }
    #endregion ICommandsInfo Members
  }
}
