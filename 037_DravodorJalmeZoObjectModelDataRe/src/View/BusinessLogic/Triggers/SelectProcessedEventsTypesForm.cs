/*
 * A modal dialog for choosing a list of event-type strings. The left list holds a fixed set loaded
 * from resources, and the right list starts with the array given to the constructor. The
 * right-arrow button, or a double-click on the left list, copies the highlighted entry into the
 * right list if it is not already there. The left-arrow button, or a double-click on the right
 * list, removes the highlighted entry from the right list. After the dialog closes with OK, the
 * caller reads SelectedEventTypes.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Triggers
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;

  public class SelectProcessedEventsTypesForm : Form
  {
    public SelectProcessedEventsTypesForm( string[] oldEventTypes )
    {
      this.InitializeComponent();

      FontApplier.ApplyFont( this );

      // Null or empty input leaves the chosen list empty. AddRange does not check for duplicates,
      // so any repeats in the input are shown as given.
      if( oldEventTypes != null && oldEventTypes.Length != 0 )
      {
        this._SelectedEventsTypesListBox.Items.AddRange( oldEventTypes );
      }
    }

    //////////////////////////////////////////////////////////////////////////

    private void _RightButton_Click( object sender, EventArgs e )
    {
      this._AddItemInSelectedEventTypes();
    }

    /// <summary>
    /// Shared by the right-arrow button and the double-click handler. A null SelectedItem means
    /// nothing is highlighted, so nothing is added. The Contains check means a second click on the
    /// same entry adds nothing.
    /// </summary>
    private void _AddItemInSelectedEventTypes()
    {
      if( this._AvailableProcessedEventsTypesListBox.SelectedItem == null )
      {
        return;
      }

      var addedEventType = this._AvailableProcessedEventsTypesListBox.SelectedItem as string;

      if( this._SelectedEventsTypesListBox.Items == null ||
          this._SelectedEventsTypesListBox.Items.Count == 0 )
      {
        this._SelectedEventsTypesListBox.Items.Add( addedEventType );

        return;
      }

      if( this._SelectedEventsTypesListBox.Items.Contains( addedEventType ) )
      {
        return;
      }

      this._SelectedEventsTypesListBox.Items.Add( addedEventType );
    }

    private void _LeftButton_Click( object sender, EventArgs e )
    {
      if( this._SelectedEventsTypesListBox.Items == null ||
          this._SelectedEventsTypesListBox.Items.Count == 0 )
      {
        return;
      }

      var selectedItemIndex = this._SelectedEventsTypesListBox.SelectedIndex;

      // SelectedIndex is -1 when no row is highlighted. Passing -1 to RemoveAt would throw
      // ArgumentOutOfRangeException.
      if( selectedItemIndex == -1 )
      {
        return;
      }

      this._SelectedEventsTypesListBox.Items.RemoveAt( selectedItemIndex );
    }

    private void _AvailableProcessedEventsTypesListBox_MouseDoubleClick(
      object sender,
      MouseEventArgs e )
    {
      this._AddItemInSelectedEventTypes();
    }

    private void _SelectedEventsTypesListBox_MouseDoubleClick(
      object sender,
      MouseEventArgs e )
    {
      // A double-click on blank space leaves SelectedItem null, so this return keeps RemoveAt away
      // from index -1.
      if( this._SelectedEventsTypesListBox.SelectedItem == null )
      {
        return;
      }

      this._SelectedEventsTypesListBox.Items.RemoveAt(
        this._SelectedEventsTypesListBox.SelectedIndex );
    }

    //////////////////////////////////////////////////////////////////////////

    public string[] SelectedEventTypes
    {
      // Returns null, not an empty array, when nothing is chosen. Otherwise it returns the entries
      // in display order; for example, a list showing "A" then "B" yields { "A", "B" }.
      get
      {
        if( this._SelectedEventsTypesListBox.Items == null ||
            this._SelectedEventsTypesListBox.Items.Count == 0 )
        {
          return null;
        }

        var result = new List<string>();

        for( int i = 0; i < this._SelectedEventsTypesListBox.Items.Count; i++ )
        {
          result.Add( this._SelectedEventsTypesListBox.Items[ i ] as string );
        }

        return result.ToArray();
      }
    }

    //////////////////////////////////////////////////////////////////////////

    protected override void Dispose( bool disposing )
    {
      // Releases the designer container, if it was created, before the base form disposes its
      // controls.
      if( disposing && ( this.components != null ) )
      {
        this.components.Dispose();
      }

      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The available list is filled with 40 resource strings, under the keys Items and Items1
    /// through Items39. The OK and Cancel buttons carry DialogResult values, so clicking either one
    /// closes ShowDialog with that result.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(
        typeof( SelectProcessedEventsTypesForm ) );

      this._AvailableProcessedEventsTypesLabel = new System.Windows.Forms.Label();
      this._AvailableProcessedEventsTypesListBox = new System.Windows.Forms.ListBox();
      this._RightButton = new System.Windows.Forms.Button();
      this._LeftButton = new System.Windows.Forms.Button();
      this._SelectedEventsTypesListBox = new System.Windows.Forms.ListBox();
      this._CancelButton = new System.Windows.Forms.Button();
      this._OKButton = new System.Windows.Forms.Button();
      this._SelectedEventTypesLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // _AvailableProcessedEventsTypesLabel
      // 
      resources.ApplyResources( this._AvailableProcessedEventsTypesLabel,
        "_AvailableProcessedEventsTypesLabel" );
      this._AvailableProcessedEventsTypesLabel.Name = "_AvailableProcessedEventsTypesLabel";
      // 
      // _AvailableProcessedEventsTypesListBox
      // 
      this._AvailableProcessedEventsTypesListBox.FormattingEnabled = true;
      this._AvailableProcessedEventsTypesListBox.Items.AddRange( new object[] {
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items1" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items2" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items3" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items4" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items5" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items6" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items7" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items8" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items9" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items10" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items11" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items12" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items13" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items14" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items15" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items16" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items17" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items18" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items19" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items20" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items21" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items22" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items23" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items24" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items25" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items26" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items27" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items28" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items29" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items30" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items31" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items32" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items33" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items34" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items35" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items36" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items37" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items38" ),
            resources.GetString(
            "_AvailableProcessedEventsTypesListBox.Items39" )} );
      resources.ApplyResources( this._AvailableProcessedEventsTypesListBox,
        "_AvailableProcessedEventsTypesListBox" );
      this._AvailableProcessedEventsTypesListBox.Name =
        "_AvailableProcessedEventsTypesListBox";
      this._AvailableProcessedEventsTypesListBox.MouseDoubleClick +=
        new System.Windows.Forms.MouseEventHandler(
          this._AvailableProcessedEventsTypesListBox_MouseDoubleClick );
      // 
      // _RightButton
      // 
      this._RightButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ArrowRight_16x16;
      resources.ApplyResources( this._RightButton, "_RightButton" );
      this._RightButton.Name = "_RightButton";
      this._RightButton.UseVisualStyleBackColor = true;
      this._RightButton.Click += new System.EventHandler( this._RightButton_Click );
      // 
      // _LeftButton
      // 
      this._LeftButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ArrowLeft_16x16;
      resources.ApplyResources( this._LeftButton, "_LeftButton" );
      this._LeftButton.Name = "_LeftButton";
      this._LeftButton.UseVisualStyleBackColor = true;
      this._LeftButton.Click += new System.EventHandler( this._LeftButton_Click );
      // 
      // _SelectedEventsTypesListBox
      // 
      this._SelectedEventsTypesListBox.FormattingEnabled = true;
      resources.ApplyResources( this._SelectedEventsTypesListBox, "_SelectedEventsTypesListBox" );
      this._SelectedEventsTypesListBox.Name = "_SelectedEventsTypesListBox";
      this._SelectedEventsTypesListBox.MouseDoubleClick +=
        new System.Windows.Forms.MouseEventHandler(
          this._SelectedEventsTypesListBox_MouseDoubleClick );
      // 
      // _CancelButton
      // 
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources( this._CancelButton, "_CancelButton" );
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.UseVisualStyleBackColor = true;
      // 
      // _OKButton
      // 
      this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources( this._OKButton, "_OKButton" );
      this._OKButton.Name = "_OKButton";
      this._OKButton.UseVisualStyleBackColor = true;
      // 
      // _SelectedEventTypesLabel
      // 
      resources.ApplyResources( this._SelectedEventTypesLabel, "_SelectedEventTypesLabel" );
      this._SelectedEventTypesLabel.Name = "_SelectedEventTypesLabel";
      // 
      // SelectProcessedEventsTypesForm
      // 
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this._SelectedEventTypesLabel );
      this.Controls.Add( this._OKButton );
      this.Controls.Add( this._CancelButton );
      this.Controls.Add( this._SelectedEventsTypesListBox );
      this.Controls.Add( this._LeftButton );
      this.Controls.Add( this._RightButton );
      this.Controls.Add( this._AvailableProcessedEventsTypesListBox );
      this.Controls.Add( this._AvailableProcessedEventsTypesLabel );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "SelectProcessedEventsTypesForm";
      this.ResumeLayout( false );
      this.PerformLayout();
    }

    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label _AvailableProcessedEventsTypesLabel;
    private System.Windows.Forms.ListBox _AvailableProcessedEventsTypesListBox;
    private System.Windows.Forms.Button _RightButton;
    private System.Windows.Forms.Button _LeftButton;
    private System.Windows.Forms.ListBox _SelectedEventsTypesListBox;
    private System.Windows.Forms.Button _CancelButton;
    private System.Windows.Forms.Button _OKButton;
    private System.Windows.Forms.Label _SelectedEventTypesLabel;
  }
}
