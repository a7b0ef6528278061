/*
 * A property panel that edits one trigger object: its display name, on/off flag, debug flag,
 * priority and list of processed event types. ActivateRoutine reads each property from
 * ObjectHolder into its control and into a matching baseline field, and only then subscribes the
 * change handlers. Each handler passes the property tag, the baseline and the control's current
 * value to the inherited ProcessValueChanged or ProcessValueDeleted. SaveCompleted copies the
 * current control values into the baselines, so later edits are compared with the saved state.
 * Shutdown detaches the handlers that ActivateRoutine attached.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Triggers
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using DSOID = DS.OID;
  using Dravodor.JalmeZo.ObjectModel.Data;

  using Dravodor.JalmeZo.ApplicationServer.Converters;
  using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
  using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
  using Dravodor.JalmeZo.ApplicationServer.Messaging;
  using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
  using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
  using String = System.String;

  /// <summary>
  /// Hidden from the designer toolbox and from property grids.
  /// </summary>
  [ToolboxItem( false ), Browsable( false )]
  public class TriggerInplaceForm : BasePropertiesControl
  {
    public TriggerInplaceForm() : base()
    {
      this.InitializeComponent();

      FontApplier.ApplyFont( this );
    }

    //////////////////////////////////////////////////////////////////////////

    private string _DisplayName = String.Empty;

    //////////////////////////////////////////////////////////////////////////

    private String _GetCurrentDisplayName()
    {
      // A property that is not present on the object is shown as an empty name.
      if( this.ObjectHolder[ PropertyTags.DisplayName ].Exists )
      {
        return this.ObjectHolder[ PropertyTags.DisplayName ].StringValue;
      }

      return String.Empty;
    }
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();

      this._TextBox_DisplayName.Text = this._GetCurrentDisplayName();
      // The baseline is taken from the text box, so it matches exactly what the user sees before
      // editing.
      this._DisplayName = this._TextBox_DisplayName.Text;

      /// ====================================================

      IObjectPropertyHolder activeHolder =
        this.ObjectHolder[ Trigger.Attributes.TurnedOn.Tag ];

      // A missing property is treated as false, both on the check box and in the baseline.
      if( activeHolder != null && activeHolder.Exists )
      {
        this._Active = activeHolder.BoolValue;

        this._ActiveCheckBox.Checked = this._Active;
      }
      else
      {
        this._Active = this._ActiveCheckBox.Checked = false;
      }

      /// ====================================================

      IObjectPropertyHolder debugHolder =
        this.ObjectHolder[ Trigger.Attributes.Debug.Tag ];

      if( debugHolder != null && debugHolder.Exists )
      {
        this._Debug = debugHolder.BoolValue;

        this._DebugCheckBox.Checked = this._Debug;
      }
      else
      {
        this._Debug = this._DebugCheckBox.Checked = false;
      }

      /// ====================================================

      this._Priority.Value = decimal.Zero;

      // The control is reset to zero first, so an object without a priority shows 0.
      IObjectPropertyHolder priorityHolder =
        this.ObjectHolder[ Trigger.Attributes.Priority.Tag ];

      if( priorityHolder != null && priorityHolder.Exists )
      {
        this._PriorityValue = priorityHolder.IntValue;

        // Negative stored priorities are clamped; for example, -3 becomes 0 in both the baseline
        // and the control.
        if( this._PriorityValue < 0 )
        {
          this._PriorityValue = 0;
        }

        this._Priority.Value = this._PriorityValue;
      }

      /// ====================================================

      var eventTypesHolder =
        this.ObjectHolder[ Trigger.Attributes.ProcessedEventsTypes.Tag ];

      // The baseline and the current selection start as the same array. The link handler replaces
      // the current reference with a new array rather than changing its contents, so the baseline
      // stays unchanged.
      if( eventTypesHolder != null && eventTypesHolder.Exists )
      {
        this._InitSelectedProcessedEventTypes =
          this._SelectedProcessedEventTypes =
          eventTypesHolder.StringValues;
      }

      /// ====================================================

      this._AdviceOnEvents();
    }

    /// <summary>
    /// Runs after all controls are loaded, so filling them in ActivateRoutine raises no change
    /// reports. _UnadviceFromEvents must mirror this list exactly.
    /// </summary>
    private void _AdviceOnEvents()
    {
      this._ActiveCheckBox.CheckedChanged += this._ActiveCheckBox_CheckedChanged;
      this._DebugCheckBox.CheckedChanged  += this._DebugCheckBox_CheckedChanged;
      this._Priority.ValueChanged         += this._Priority_ValueChanged;
      this._ProcessedEventsTypesLinkLabel.LinkClicked +=
        this._ProcessedEventsTypesLinkLabel_LinkClicked;

      this._TextBox_DisplayName.TextChanged += this._TextBox_DisplayName_TextChanged;
    }

    private void _TextBox_DisplayName_TextChanged( object sender, EventArgs e )
    {
      var newValue = this._TextBox_DisplayName.Text;

      // Compares against the name captured at activation or at the last save.
      this.ProcessValueChanged( PropertyTags.DisplayName, this._DisplayName, newValue );
    }

    private void _ProcessedEventsTypesLinkLabel_LinkClicked(
      object sender,
      LinkLabelLinkClickedEventArgs e )
    {
      // The dialog is seeded with the current selection and disposed when the block ends.
      using( var form = new SelectProcessedEventsTypesForm( this._SelectedProcessedEventTypes ) )
      {
        if( form.ShowDialog() == DialogResult.OK )
        {
          this._SelectedProcessedEventTypes = form.SelectedEventTypes;

          // When the dialog returns nothing, the property is deleted rather than stored as an
          // empty list.
          if( this._SelectedProcessedEventTypes != null &&
              this._SelectedProcessedEventTypes.Length != 0 )
          {
            this.ProcessValueChanged<string>(
              Trigger.Attributes.ProcessedEventsTypes.Tag,
              this._InitSelectedProcessedEventTypes,
              this._SelectedProcessedEventTypes );
          }
          else
          {
            this.ProcessValueDeleted( Trigger.Attributes.ProcessedEventsTypes.Tag );
          }
        }
      }
    }

    private void _Priority_ValueChanged( object sender, EventArgs e )
    {
      // NumericUpDown holds a decimal, so it is cast to int to match the stored priority type.
      var newValue = ( int )this._Priority.Value;

      this.ProcessValueChanged(
        Trigger.Attributes.Priority.Tag,
        this._PriorityValue,
        newValue );
    }

    private void _DebugCheckBox_CheckedChanged( object sender, EventArgs e )
    {
      var currentState = this._DebugCheckBox.Checked;

      this.ProcessValueChanged(
        Trigger.Attributes.Debug.Tag,
        this._Debug,
        currentState );
    }

    private void _ActiveCheckBox_CheckedChanged( object sender, EventArgs e )
    {
      var currentState = this._ActiveCheckBox.Checked;

      this.ProcessValueChanged(
        Trigger.Attributes.TurnedOn.Tag,
        this._Active,
        currentState );
    }

    public override void SaveCompleted()
    {
      base.SaveCompleted();

      // The new baselines make the next change report compare against what was just saved.
      this._Active = this._ActiveCheckBox.Checked;
      this._Debug = this._DebugCheckBox.Checked;
      this._PriorityValue = ( int )this._Priority.Value;
      this._InitSelectedProcessedEventTypes = this._SelectedProcessedEventTypes;
      this._DisplayName = this._TextBox_DisplayName.Text;
    }

    private void _UnadviceFromEvents()
    {
      this._ActiveCheckBox.CheckedChanged -= this._ActiveCheckBox_CheckedChanged;
      this._DebugCheckBox.CheckedChanged -= this._DebugCheckBox_CheckedChanged;
      this._Priority.ValueChanged -= this._Priority_ValueChanged;
      this._ProcessedEventsTypesLinkLabel.LinkClicked -=
        this._ProcessedEventsTypesLinkLabel_LinkClicked;

      this._TextBox_DisplayName.TextChanged -= this._TextBox_DisplayName_TextChanged;
    }

    //////////////////////////////////////////////////////////////////////////

    public override void Shutdown()
    {
      base.Shutdown();

      // Handlers are removed after the base shutdown, so no further control changes reach
      // ProcessValueChanged.
      this._UnadviceFromEvents();
    }

    //////////////////////////////////////////////////////////////////////////

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( this.components != null ) )
      {
        this.components.Dispose();
      }

      base.Dispose( disposing );
    }

    /// <summary>
    /// The display-name text box sits inside the group box. The BeginInit/EndInit and
    /// Suspend/ResumeLayout pairs defer initialization and layout until every control is
    /// configured.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(
        typeof( TriggerInplaceForm ) );

      this._PictureBox = new System.Windows.Forms.PictureBox();
      this._GroupBox = new System.Windows.Forms.GroupBox();
      this._TextBox_DisplayName = new System.Windows.Forms.TextBox();
      this._ActiveCheckBox = new System.Windows.Forms.CheckBox();
      this._DebugCheckBox = new System.Windows.Forms.CheckBox();
      this._PriorityLabel = new System.Windows.Forms.Label();
      this._Priority = new System.Windows.Forms.NumericUpDown();
      this._ProcessedEventsTypesLinkLabel = new System.Windows.Forms.LinkLabel();
      (( System.ComponentModel.ISupportInitialize )( this._PictureBox ))
        .BeginInit();

      this._GroupBox.SuspendLayout();
      (( System.ComponentModel.ISupportInitialize )( this._Priority )).BeginInit();

      this.SuspendLayout();

      // 
      // _PictureBox
      // 
      resources.ApplyResources( this._PictureBox, "_PictureBox" );
      this._PictureBox.Name = "_PictureBox";
      this._PictureBox.TabStop = false;

      // 
      // _GroupBox
      // 
      resources.ApplyResources( this._GroupBox, "_GroupBox" );
      this._GroupBox.Controls.Add( this._TextBox_DisplayName );
      this._GroupBox.Name = "_GroupBox";
      this._GroupBox.TabStop = false;

      // 
      // _TextBox_DisplayName
      // 
      resources.ApplyResources( this._TextBox_DisplayName, "_TextBox_DisplayName" );
      this._TextBox_DisplayName.Name = "_TextBox_DisplayName";

      // 
      // _ActiveCheckBox
      // 
      resources.ApplyResources( this._ActiveCheckBox, "_ActiveCheckBox" );
      this._ActiveCheckBox.Name = "_ActiveCheckBox";
      this._ActiveCheckBox.UseVisualStyleBackColor = true;

      // 
      // _DebugCheckBox
      // 
      resources.ApplyResources( this._DebugCheckBox, "_DebugCheckBox" );
      this._DebugCheckBox.Name = "_DebugCheckBox";
      this._DebugCheckBox.UseVisualStyleBackColor = true;

      // 
      // _PriorityLabel
      // 
      resources.ApplyResources( this._PriorityLabel, "_PriorityLabel" );
      this._PriorityLabel.Name = "_PriorityLabel";

      // 
      // _Priority
      // 
      resources.ApplyResources( this._Priority, "_Priority" );
      this._Priority.Name = "_Priority";

      // 
      // _ProcessedEventsTypesLinkLabel
      // 
      resources.ApplyResources( this._ProcessedEventsTypesLinkLabel,
        "_ProcessedEventsTypesLinkLabel" );
      this._ProcessedEventsTypesLinkLabel.Name = "_ProcessedEventsTypesLinkLabel";
      this._ProcessedEventsTypesLinkLabel.TabStop = true;

      // 
      // TriggerInplaceForm
      // 
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this._ProcessedEventsTypesLinkLabel );
      this.Controls.Add( this._Priority );
      this.Controls.Add( this._PriorityLabel );
      this.Controls.Add( this._DebugCheckBox );
      this.Controls.Add( this._ActiveCheckBox );
      this.Controls.Add( this._GroupBox );
      this.Controls.Add( this._PictureBox );
      this.Name = "TriggerInplaceForm";
      (( System.ComponentModel.ISupportInitialize )( this._PictureBox )).EndInit();

      this._GroupBox.ResumeLayout( false );
      this._GroupBox.PerformLayout();
      (( System.ComponentModel.ISupportInitialize )( this._Priority )).EndInit();

      this.ResumeLayout( false );
      this.PerformLayout();
    }

    //////////////////////////////////////////////////////////////////////////

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The full type name, exposed as a static field.
    /// </summary>
    public static string UniqueName = typeof( TriggerInplaceForm ).FullName;
    private System.Windows.Forms.PictureBox _PictureBox;
    private System.Windows.Forms.GroupBox _GroupBox;
    private System.Windows.Forms.TextBox _TextBox_DisplayName;
    private System.Windows.Forms.CheckBox _ActiveCheckBox;
    private System.Windows.Forms.CheckBox _DebugCheckBox;
    private System.Windows.Forms.Label _PriorityLabel;
    private System.Windows.Forms.NumericUpDown _Priority;
    private System.Windows.Forms.LinkLabel _ProcessedEventsTypesLinkLabel;
    /// <summary>
    /// Priority baseline as read at activation (clamped at zero) or as saved.
    /// </summary>
    private Int32 _PriorityValue;
    /// <summary>
    /// Event-type baseline passed as the old value to ProcessValueChanged. It is replaced with the
    /// current selection on save.
    /// </summary>
    private string[] _InitSelectedProcessedEventTypes;
    private string[] _SelectedProcessedEventTypes;
    private bool _Debug;
    private bool _Active;
  }
}
