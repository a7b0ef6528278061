/*
 * Wraps a date-time picker as a control that reports whether the chosen execution time differs
 * from the one it was initialised with. InitData stores the start time as the baseline and shows
 * it in the picker. Dirty compares that baseline with the picker's current value. Each picker
 * change is re-raised as ValueChanged, with this control as sender. The FullDate setter switches
 * the display between the culture's full date-time pattern and its long time pattern.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
  public partial class RecurrentDaily : UserControl
  {
    public RecurrentDaily()
    {
      this.InitializeComponent();
      // FullDate has no getter, so this sets the starting display format.
      this.FullDate = true;
    }

    private DateTime _StartTime;

    #region Public methods
    /// <summary>
    /// Инициализация данных.
    /// </summary>
    /// <param name="startTime">Дата и время запуска задания</param>
    public void InitData(DateTime startTime)
    {
      this._StartTime = startTime;
      this.ExcutionDate = this._StartTime;
    }
    /// <summary>
    /// Формат даты
    /// </summary>
    public Boolean FullDate 
    {
      set
      {
        if (value)
        {
          this._DateTimePicker_ExecuteTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
        }
        else
        {
          this._DateTimePicker_ExecuteTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        }
      }
    }
    #endregion

    #region Public Properties
    public Boolean Dirty
    {
      get
      {
        // The comparison is exact: a baseline of 10:00:00 and a picker showing 10:00:01 gives
        // true.
        return (!(this._StartTime == this.ExcutionDate));
      }
    }
    /// <summary>
    /// Дата и время выполнения
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DateTime ExcutionDate 
    {
      get
      {
        return this._DateTimePicker_ExecuteTime.Value;
      }
      set
      {
        this._DateTimePicker_ExecuteTime.Value = value;
      }
    }
    #endregion
    public event EventHandler ValueChanged;
 

    #region Private events
    private void _DateTimePicker_ExecuteTime_ValueChanged(object sender, EventArgs e)
    {
      if (this.ValueChanged != null)
        this.ValueChanged(this, e);
    }
    #endregion
  }
}
