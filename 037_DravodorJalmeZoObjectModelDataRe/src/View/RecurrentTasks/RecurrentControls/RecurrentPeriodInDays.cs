/*
 * Edits a repeat period in days through a numeric up-down that the designer limits to 1 through
 * 366. It reports whether the period differs from the one passed to InitData. Each value change is
 * re-raised as ValueChanged, with this control as sender.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks;


#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
  public partial class RecurrentPeriodInDays : UserControl
  {
    private int _Day;

    public RecurrentPeriodInDays()
    {
      this.InitializeComponent();
    }

    #region Public methods

    /// <summary>
    /// Инициализация данных.
    /// </summary>
    /// <param name="day">Период в днях</param>
    public void InitData(Int32 day)
    {
      this._Day = day;
      this.Day = this._Day;
    }

    /// <summary>
    /// Период в днях
    /// </summary>
    public Int32 Day
    {
      get
      {
        Int32 result = (Int32)this._PeriodInDaysNumericUpDown.Value;
        return result;
      }
      set
      {
        // Zero is shown as 1, the picker's minimum; any other value goes straight to the picker.
        if (value == 0)
          this._PeriodInDaysNumericUpDown.Value = 1;
        else
          this._PeriodInDaysNumericUpDown.Value = value;
      }
    }

    public event EventHandler ValueChanged;

    #endregion


    #region Public properties

    public Boolean Dirty
    {
      get
      {
        // InitData(0) stores 0 but displays 1, so Dirty is true from the start.
        return (!(this._Day == this.Day));
      }
    }
    #endregion

    #region Private events

    private void _PeriodInDaysNumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (this.ValueChanged != null)
        this.ValueChanged(this, e);
    }
    #endregion

  }

}
