/*
 * Lets the user pick a day of the month from 1 to 31 and reports whether it differs from the day
 * passed to InitData. The combo box index is the day minus one, so Day reads and writes through
 * that offset. Each selection change is re-raised as ValueChanged, with this control as sender.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks;


#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
  public partial class RecurrentMonthly : UserControl
  {
    private Int32 _Day;
    public RecurrentMonthly()
    {
      this.InitializeComponent();
      for (Int32 i = 1; i < 32; i++)
      {
        this._ComboBox_Day.Items.Add(i);
      }
      this._ComboBox_Day.SelectedIndex = 0;
    }

    #region Public methods
    /// <summary>
    /// Инициализация начальных данных.
    /// </summary>
    /// <param name="day">День запуска</param>
    public void InitData(Int32 day)
    {
      this._Day = day;
      this.Day = this._Day;
    }

    #endregion

    #region Public properties

    public Boolean Dirty
    {
      get
      {
        // _Day keeps the raw argument, so InitData(0) leaves Dirty true: _Day is 0 while Day reads
        // 1.
        return (!(this._Day == this.Day));
      }
    }
    /// <summary>
    /// День запуска
    /// </summary>
    public Int32 Day
    {
      get
      {
        return this._ComboBox_Day.SelectedIndex + 1;
      }
      set
      {
        // Day 15 selects index 14. A value of 0, a negative value, or 32 or more falls back to
        // index 0, which reads back as day 1.
        if (0 < value && value <= 31)
        {
          this._ComboBox_Day.SelectedIndex = value - 1;
        }
        else
        {
          this._ComboBox_Day.SelectedIndex = 0;
        }
      }
    }

    #endregion
    public event EventHandler ValueChanged;


    #region Private events
    private void _ComboBox_Day_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.ValueChanged != null)
        this.ValueChanged(this, e);
    }
    #endregion
  }
}
