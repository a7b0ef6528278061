/*
 * Lets the user edit one IFieldSettings: its caption, date/time format, width, alignment and
 * background colour. Assigning FieldSettings refills the format list and loads every value into
 * the controls while _Loading is set, so the change handlers ignore those updates. Edits stay in
 * the controls until SaveSettingsField writes them back to the same settings object. Caption edits
 * update the error icon and EmptyTextBox, then raise TextBoxTextChangingEvent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Dravodor.FUIS.Controls;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using FieldSettingsEx = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views
{
  public partial class OptionFieldControl : UserControl
  {
    #region Constructor
    public OptionFieldControl()
    {
      this.InitializeComponent();
    }
    #endregion
    #region Propeties

    public IFieldSettings FieldSettings
    {
      get { return this._FieldSettings; }
      // A null value is stored but leaves the controls as they were; otherwise the list is
      // rebuilt, which also drops any custom-format entry added by an earlier load.
      set
      {
        this._FieldSettings = value;
        if (this._FieldSettings == null)
        {
          return;
        }
        this._FormatComboBox.Items.Clear();
        foreach (var pattern in FieldSettingsEx.FieldAttributes.DictionaryDateTimePatterns)
        {
          this._FormatComboBox.Items.Add(new DateTimeFormatItem(pattern.Key));
        }
        this._FillControls();
      }
    }

    private const string ALIGMENT_CENTER = "ColumnAlignmentCenter";
    private const string ALIGMENT_LEFT = "ColumnAlignmentLeft";
    private const string ALIGMENT_RIGHT = "ColumnAlignmentRight";

    /// <summary>
    /// The getter checks centre, then left, then right, and falls back to Left when none is
    /// checked; the setter also maps any other value to Left.
    /// </summary>
    private ContentAlignment ColumnAligment
    {
      get
      {
        if (this._CentrAlignmentRadioButton.Checked)
        {
          return ContentAlignment.Center;
        }
        if (this._LeftAlignmentRadioButton.Checked)
        {
          return ContentAlignment.Left;
        }
        if (this._RightAlignmentRadioButton.Checked)
        {
          return ContentAlignment.Right;
        }
        return ContentAlignment.Left;
      }
      set
      {
        switch (value)
        {
          case ContentAlignment.Center:
            this._CentrAlignmentRadioButton.Checked = true;
            break;
          case ContentAlignment.Left:
            this._LeftAlignmentRadioButton.Checked = true;
            break;
          case ContentAlignment.Right:
            this._RightAlignmentRadioButton.Checked = true;
            break;
          default:
            this._LeftAlignmentRadioButton.Checked = true;
            break;
        }
      }
    }

    /// <summary>
    /// _Loading is reset in the finally block, so it is cleared even when the loop below returns
    /// early.
    /// </summary>
    private void _FillControls()
    {
      try
      {
        this._Loading = true;
        this._CaptionTextBox.Text = this._FieldSettings.DisplayName;

        // Without a stored colour the button keeps its current colour, which SaveSettingsField
        // writes back only if the user picks a colour.
        this._ColorChanged = false;
        if (this._FieldSettings.BackColor.HasValue)
        {
          this._ColorFieldButton.Color = this._FieldSettings.BackColor.Value;
        }
        this._ColorFieldButton.Refresh();
        this.ColumnAligment = this._FieldSettings.Alignment;
        // NumericUpDown rejects values outside its range, here 0 to the designer's Maximum of
        // 10000, by throwing.
        this._WidthNumeric.Value = this._FieldSettings.Width;
        string valueFormat = this._FieldSettings.ValueFormat;
        // The format list is enabled when a format is stored or when the attribute's tag type
        // equals DS.ptTime.ConstVal, even if that time field has no format.
        if (string.IsNullOrEmpty(valueFormat) == false
          ||
          (this._FieldSettings.Attribute != null
           && this._FieldSettings.Attribute.Tag.Type == DS.ptTime.ConstVal))
        {
          this._FormatComboBox.Enabled = true;
          foreach (var format in FieldSettingsEx.FieldAttributes.DictionaryDateTimePatterns)
          {
            if (string.Equals(format.Key, valueFormat))
            {
              // A fresh item can be selected because DateTimeFormatItem compares by Format, so it
              // matches the instance already added to the list.
              this._FormatComboBox.SelectedItem = new DateTimeFormatItem(valueFormat);
              return;
            }
          }
          // If no pattern key matches, for example an empty format on a time field, a
          // custom-format entry is appended and selected.
          this._FormatComboBox.Items.Add(Resource.CustomFormat);
          this._FormatComboBox.SelectedItem = Resource.CustomFormat;
        }
        else
        {
          this._FormatComboBox.Enabled = false;
        }
      }
      finally
      {
        this._Loading = false;
      }
    }
    #endregion

    #region Private method
    #endregion

    #region Privat class

    /// <summary>
    /// Shows a pattern as a sample: the current time, captured when the item is created, formatted
    /// with that pattern.
    /// </summary>
    class DateTimeFormatItem
    {
      private readonly DateTime _Value;

      public DateTimeFormatItem(string format)
      {
        this._Value = DateTime.Now;
        this.Format = format;
      }

      public string Format;

      /// <summary>
      /// The ComboBox uses this text for display, so the list shows formatted sample times rather
      /// than the patterns themselves.
      /// </summary>
      public override string ToString()
      {
        return this._Value.ToString(this.Format);
      }

      /// <summary>
      /// Equality and the hash depend only on Format, so two items with the same pattern count as
      /// the same entry.
      /// </summary>
      public override bool Equals(object obj)
      {
        DateTimeFormatItem item = obj as DateTimeFormatItem;
        if (null == item)
        {
          return false;
        }
        return item.Format == this.Format;
      }

      public override int GetHashCode()
      {
        if (this.Format == null)
        {
          return 0;
        }
        else
        {
          return Format.GetHashCode();
        }
      }
    }

    #endregion

    private bool _Loading;
    /// <summary>
    /// Set only by a user colour change after loading; it lets SaveSettingsField store a colour for
    /// fields that had none.
    /// </summary>
    private bool _ColorChanged;
    private IFieldSettings _FieldSettings;

    #region Event
    public delegate void TextBoxTextChanging();
    [Category("FUIS.Action")]
    [Description("Fires when the TextBox text changed.")]
    public event TextBoxTextChanging TextBoxTextChangingEvent;
    protected virtual void OnTextChanging()
    {
      if (this.TextBoxTextChangingEvent != null)
        this.TextBoxTextChangingEvent.Invoke();
    }
    #endregion
    #region Control event
    private bool _EmptyTextBox;
    /// <summary>
    /// Becomes false when the trimmed caption is empty and true when it has visible text.
    /// </summary>
    public bool EmptyTextBox
    {
      get { return this._EmptyTextBox; }
    }

    /// <summary>
    /// The event is raised in both branches, so listeners can read EmptyTextBox after every user
    /// edit.
    /// </summary>
    private void _CaptionTextBox_TextChanged(object sender, EventArgs e)
    {
      if (_Loading)
        return;

      if (string.IsNullOrEmpty(this._CaptionTextBox.Text.Trim()))
      {
        this._ErrorProvider.SetIconPadding(this._CaptionTextBox, 0);
        this._ErrorProvider.SetError(this._CaptionTextBox, Resource.ErrorText);
        _EmptyTextBox = false;
        OnTextChanging();
      }
      else
      {
        this._ErrorProvider.Clear();
        _EmptyTextBox = true;
        OnTextChanging();
      }
    }


    private void _FormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_Loading)
        return;
    }


    private void _WidthNumeric_ValueChanged(object sender, EventArgs e)
    {
      if (_Loading)
        return;
    }


    private void AlignmentRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      if (_Loading)
        return;
    }


    private void _ColorFieldButton_Changed(object sender, EventArgs e)
    {
      if (_Loading)
        return;
      this._ColorChanged = true;
    }

    /// <summary>
    /// With no selection, or with the custom entry selected, ValueFormat stays unchanged. The
    /// colour is written only if the settings already had one or the user picked a colour.
    /// </summary>
    public void SaveSettingsField()
    {
      this._FieldSettings.DisplayName = this._CaptionTextBox.Text;
      if (this._FormatComboBox.SelectedItem != null
        && object.Equals(this._FormatComboBox.SelectedItem, Resource.CustomFormat) == false)
      {
        this._FieldSettings.ValueFormat = ((DateTimeFormatItem)this._FormatComboBox.SelectedItem).Format;
      }
      this._FieldSettings.Width = (int)this._WidthNumeric.Value;
      this._FieldSettings.Alignment = this.ColumnAligment;
      if (this._FieldSettings.BackColor.HasValue || this._ColorChanged)
      {
        this._FieldSettings.BackColor = this._ColorFieldButton.Color;
      }
    } 
    #endregion
  }
}
