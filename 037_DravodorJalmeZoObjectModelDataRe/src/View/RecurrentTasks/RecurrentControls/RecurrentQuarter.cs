/*
 * Lets the user pick a day from 1 to 31 and a month of the quarter from 1 to 3 in two drop-down
 * lists. InitData stores a baseline and shows it, Dirty compares that baseline with the current
 * selection, and a change in either list raises ValueChanged.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls
{
	public partial class RecurrentQuarter : UserControl
	{
		
		public RecurrentQuarter()
		{
			InitializeComponent();

			for ( int i = 1; i < 32; i++ )
				_ComboBox_Day.Items.Add( i );

			for ( int i = 1; i < 4; i++ )
				_ComboBox_Month.Items.Add( i );

			_ComboBox_Day.SelectedIndex = 0;
			_ComboBox_Month.SelectedIndex = 0;
		}

		public void InitData( int day, int month )
		{
			// The raw value is kept as the baseline, so InitData(40, 2) shows day 1 and Dirty is
			// true at once.
			_Day = day;
			Day = _Day;
			
			_Month = month;
			Month = _Month;
		}

		public bool Dirty
		{
			get
			{
				if ( _Day != Day )
				 return true;
					
				return _Month != Month;
			}
		}
		public int Day
		{
			get { return _ComboBox_Day.SelectedIndex + 1; }
			set 
			{
				// Item i-1 holds day i, so day 5 selects index 4.
				if ( 0 < value && value <= 31 )
					_ComboBox_Day.SelectedIndex = value -1;
				else
					_ComboBox_Day.SelectedIndex = 0;
			}
		}
		public int Month
		{
			get { return _ComboBox_Month.SelectedIndex +1; }
			set 
			{
				if ( 0 < value && value <= 3  )
					_ComboBox_Month.SelectedIndex = value -1 ;
				else
					_ComboBox_Month.SelectedIndex = 0;
			}
		}

		public event EventHandler ValueChanged;
		private void _ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( ValueChanged != null )
				ValueChanged( this, e );
		}


		private int _Day;
		private int _Month;
	}
}
