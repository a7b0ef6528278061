/*
 * Hosts the routing settings control as the property panel for an outbound channel object and
 * passes each lifecycle step on to it. Activation builds a RoutingManager over the object's
 * session, hands it and the holder to the control, then listens for its value changes. Those
 * changes set an internal dirty flag that is combined with the base dirty state. Saving runs the
 * base save, then the control's save with reloading switched off until SaveCompleted turns it back
 * on and clears the flag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
  [Browsable( false )]
  [ToolboxItem( false )]
  public partial class RoutingPropertiesForm : BasePropertiesControl
  {
    /// <summary>
    /// Уникальное имя панели свойств.
    /// </summary>
    public static readonly string UniqueName = typeof(RoutingPropertiesForm).FullName;

    private RoutingManager _RoutingManager;

    private bool _InternalDirty;

    public RoutingPropertiesForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Уникальное имя формы.
    /// </summary>
    protected override string FormUniqueName
    {
      get { return UniqueName; }
    }


    /// <summary>
    /// Блок, выполняемый при инициализации формы.
    /// </summary>
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();

      // A new manager is built on each activation, from the session of the current object.
      _RoutingManager = new RoutingManager( ObjectHolder.Session );   
      _RoutingSettingsControl.Initialize( _RoutingManager, ObjectHolder);
      _RoutingSettingsControl.OnValueChanged += _RoutingSettingsControl_OnValueChanged;

      if (IsNew)
      {
        // New channels start enabled, with the port attribute set to 25.
        _RoutingSettingsControl.EnableChannel = true;
        ObjectHolder[SMTPOutboundChannel.Attributes.Port.Tag].IntValue = 25;
      }
    }

    protected override void Init( IObjectHolder objectHolder, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite, bool creation )
    {
      base.Init( objectHolder, objectSite, creation );
    }

    void _RoutingSettingsControl_OnValueChanged( object sender, System.EventArgs e )
    {
      _InternalDirty = true;
      // The combined Dirty value is raised, so it also reflects changes tracked by the base class.
      RaiseDirtyChanged( Dirty );
    }

    protected override void UpdateActionsButtons()
    {
      base.UpdateActionsButtons();
      // Reloading is skipped while the control holds unsaved changes, so its edits are not
      // overwritten.
      if ( _InternalDirty ) return;

      _RoutingSettingsControl.Reload();
      _InternalDirty = false;
    }

    protected override void SaveRoutine()
    {
      base.SaveRoutine();

      // Reloading is held off for the duration of the save, and SaveCompleted turns it back on.
      _RoutingSettingsControl.NeedToReloadControlValues = false;
      _RoutingSettingsControl.IsNew = IsNew;
      _RoutingSettingsControl.Save();
    }

    public override void SaveCompleted()
    {
      base.SaveCompleted();

      _RoutingSettingsControl.NeedToReloadControlValues = true;
      _InternalDirty = false;
    }

    public override bool CanSave
    {
      get
      {
        // Checks run in order and stop at the first failure: base rules, then the domain name,
        // then the control's own state.
        if ( base.CanSave == false ) return false;
        if ( _RoutingSettingsControl.CanSaveDomainName() == false ) return false;

        return _RoutingSettingsControl.CanSave;
      }
    }

    public override bool Dirty
    {
      get { return base.Dirty || _InternalDirty; }
    }

    public override void Shutdown()
    {
      base.Shutdown();
      _InternalDirty = false;
      // Unsubscribing stops the control from marking this panel dirty after shutdown.
      _RoutingSettingsControl.OnValueChanged -= _RoutingSettingsControl_OnValueChanged;
    }

    /// <summary>
    /// Метод, выполняющийся при вызове из потока пользовательского интерфейса любого доступного действия.
    /// </summary>
    /// <param name="actionUniqueName">Уникальное имя действия.</param>
    public override void ActionPerform( string actionUniqueName )
    {
      base.ActionPerform( actionUniqueName );
    }

  }
}
