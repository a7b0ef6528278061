using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.Serialization.iCalendar;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar
{
	/// <summary>
	/// Класс, описывающий представление формы создания события.
	/// </summary>
	public partial class DateEventForm : Form
	{
		#region Fields

		/// <summary>
		/// Календарь.
		/// </summary>
		private Calendar _Calendar = null;

		/// <summary>
		/// Выбранная дата.
		/// </summary>
		private DateTime _SelectedDate = DateTime.Now;

		/// <summary>
		/// Ключ события.
		/// </summary>
		private int _positionEditEvent;

		/// <summary>
		/// Описание события в случае открытия формы для редактирования события.
		/// </summary>
		private string _Summary = string.Empty;

		/// <summary>
		/// Параметр праздника и выходного в случае открытия формы для редактирования события.
		/// </summary>
		private bool _Check = false;

		/// <summary>
		/// Описание события.
		/// </summary>
		private string _SummaryTextBoxText = string.Empty;

		/// <summary>
		/// Выбран рабочий день или выходной.
		/// </summary>
		private bool _NotWorkCheckBoxChecked = false;

		/// <summary>
		/// Значение, которое сигнализирует нужно ли сохранять информацию о событии.
		/// </summary>
		private bool _NeedSave = false;

		#endregion

		#region Constructors

		/// <summary>
		/// Конструктор для <see cref="DateEventForm"/>.
		/// </summary>
		/// <param name="selectedDate">Выбранная дата.</param>
		/// <param name="calendar">Календарь.</param>
		/// <param name="summaryTextBoxText">Описание события.</param>
		/// <param name="notWorkCheckBoxChecked">Выходной или праздник.</param>
		/// <param name="positionEditEvent">Ключ события.</param>
		public DateEventForm(DateTime selectedDate, Calendar calendar, string summaryTextBoxText,
								bool notWorkCheckBoxChecked, int positionEditEvent)
		{
			InitializeComponent();
			_SelectedDate = selectedDate;
			_Calendar = calendar;
			_SummaryTextBoxText = summaryTextBoxText;
			_NotWorkCheckBoxChecked = notWorkCheckBoxChecked;
			_positionEditEvent = positionEditEvent;
			_EventLabel.Text += string.Format(" {0}", _SelectedDate.Date.ToString("dd.MM.yyyy"));
		}
		#endregion

		#region Properties

		/// <summary>
		/// Свойство для <see cref="_NeedSave"/>.
		/// </summary>
		public bool NeedSave
		{
			// The caller reads this after the dialog closes. It is true for a new or changed entry
			// and false otherwise.
			get { return _NeedSave; }
			set { _NeedSave = value; }
		}
		#endregion

		#region Member Functions

		/// <summary>
		///  Сохранение первоначальных значений события.
		/// </summary>
		private void SaveFirstValues()
		{
			_Summary = _SummaryTextBox.Text;
			_Check = _NotWorkCheckBox.Checked;
		}
		#endregion

		#region Handlers

		/// <summary>
		/// Обработчик события, в котором происходит закрытие формы.
		/// </summary>
		/// <param name="sender">Компонент, сгенерировавший событие.</param>
		/// <param name="e">Аргумент события.</param>
		private void _CancelButton_Click(object sender, EventArgs e)
		{
			// Cancel leaves NeedSave false.
			Close();
		}

		/// <summary>
		/// Обработчик события, в котором происходит создание или изменение события.
		/// </summary>
		/// <param name="sender">Компонент, сгенерировавший событие.</param>
		/// <param name="e">Аргумент события.</param>
		private void _OKButton_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(_SummaryTextBox.Text))
			{
				_ErrorProvider.SetError(_SummaryTextBox, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.Resources.NotDescriptionOfEvent);
				// A negative padding draws the error icon over the right edge of the text box.
				_ErrorProvider.SetIconPadding(_SummaryTextBox, -18);
			}
			else
			{
				// Set before both branches. Only the unchanged-edit case clears it again.
				NeedSave = true;
				// -1 marks a new entry. Any other value is used as an index into the calendar's
				// Events and must be in range.
				if (_positionEditEvent == -1)
				{
					Event evt = new Event(_Calendar._Calendar);
											
					evt.UID = new DDay.iCal.DataTypes.Text();
					// A fresh GUID string gives each new entry a distinct UID.
					evt.UID = System.Guid.NewGuid().ToString();
					evt.Start = new DDay.iCal.DataTypes.iCalDateTime(_SelectedDate);
					evt.Summary = _SummaryTextBox.Text;

					if (_NotWorkCheckBox.Checked)
					{
						// A holiday covers the whole day, so its end is one day after its start. A
						// working day ends where it starts, with zero duration.
						evt.End = evt.Start.AddDays(1);
						evt.AddProperty("HOLIDAYSTATUS", "TRUE");
					}
					else
					{
						evt.End = new DDay.iCal.DataTypes.iCalDateTime(_SelectedDate);
						evt.AddProperty("HOLIDAYSTATUS", "FALSE");
						evt.Duration = new DDay.iCal.DataTypes.Duration(new TimeSpan(0, 0, 0, 0, 0));
					}

				}
				else
				{
					// Counts the fields left unchanged since Load. A value of 2 means neither the
					// description nor the holiday flag changed, so the caller is told nothing
					// needs saving.
					int flag = 0;

					if (_Summary.CompareTo(_SummaryTextBox.Text) == 0)
					{
						flag++;
					}

					if (_Check.Equals(_NotWorkCheckBox.Checked))
					{
						flag++;
					}

					if (flag == 2)
					{
						NeedSave = false ;
						Close();
						return;
					}

					_Calendar._Calendar.Events[_positionEditEvent].Summary = _SummaryTextBox.Text;

					// Entries without HOLIDAYSTATUS get it added; entries that have it get its
					// value overwritten, so the property appears only once.
					if (!_Calendar._Calendar.Events[_positionEditEvent].Properties.ContainsKey("HOLIDAYSTATUS"))
					{
						if (_NotWorkCheckBox.Checked)
						{
							_Calendar._Calendar.Events[_positionEditEvent].AddProperty("HOLIDAYSTATUS", "TRUE");
							// End is built from Start.Date, so any time of day on the start is
							// dropped from the end.
							_Calendar._Calendar.Events[_positionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(_Calendar._Calendar.Events[_positionEditEvent].Start.Date.AddDays(1));
							_Calendar._Calendar.Events[_positionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new TimeSpan(1, 0, 0, 0, 0));
						}
						else
						{
							_Calendar._Calendar.Events[_positionEditEvent].AddProperty("HOLIDAYSTATUS", "FALSE");
							_Calendar._Calendar.Events[_positionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(_Calendar._Calendar.Events[_positionEditEvent].Start.Date);
							_Calendar._Calendar.Events[_positionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new TimeSpan(0, 0, 0, 0, 0));
						}
					}
					else
					{
						if (_NotWorkCheckBox.Checked)
						{
							_Calendar._Calendar.Events[_positionEditEvent].Properties["HOLIDAYSTATUS"].Value = "TRUE";
							_Calendar._Calendar.Events[_positionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(_Calendar._Calendar.Events[_positionEditEvent].Start.Date.AddDays(1));
							_Calendar._Calendar.Events[_positionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new System.TimeSpan(1, 0, 0, 0, 0));
						}
						else
						{
							_Calendar._Calendar.Events[_positionEditEvent].Properties["HOLIDAYSTATUS"].Value = "FALSE";
							_Calendar._Calendar.Events[_positionEditEvent].End = new DDay.iCal.DataTypes.iCalDateTime(_Calendar._Calendar.Events[_positionEditEvent].Start.Date);
							_Calendar._Calendar.Events[_positionEditEvent].Duration = new DDay.iCal.DataTypes.Duration(new System.TimeSpan(0, 0, 0, 0, 0));
						}
					}

				}

				Close();
			}
		}

		/// <summary>
		/// Обработчик события, в котором происходит отлавливание текста описания события.
		/// </summary>
		/// <param name="sender">Компонент, сгенерировавший событие.</param>
		/// <param name="e">Аргумент события.</param>
		private void _SummaryTextBox_TextChanged(object sender, EventArgs e)
		{
			// OK is enabled first and disabled again only for an empty description.
			_OKButton.Enabled = true;
			if (string.IsNullOrEmpty(_SummaryTextBox.Text))
			{
				_ErrorProvider.SetError(_SummaryTextBox, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar.Resources.NotDescriptionOfEvent);
				_ErrorProvider.SetIconPadding(_SummaryTextBox, -18);
				_OKButton.Enabled = false;
			}
			else
			{
				// An empty message removes the error icon.
				_ErrorProvider.SetError(_SummaryTextBox, string.Empty);
			}
		}

		/// <summary>
		/// Обработчик события, в котором происходит отображение необходимых данных при изменении щзаписи.
		/// </summary>
		/// <param name="sender">Компонент, сгенерировавший событие.</param>
		/// <param name="e">Аргумент события.</param>
		private void DateEventForm_Load(object sender, EventArgs e)
		{
			// The order here matters. Setting the text below raises TextChanged, which turns OK
			// back on when the passed description is not empty. With an empty description OK stays
			// disabled until the user types.
			_OKButton.Enabled = false;
			_SummaryTextBox.Text = _SummaryTextBoxText;
			_NotWorkCheckBox.Checked = _NotWorkCheckBoxChecked;
			// This must run after the controls are filled, so the baseline for the change check
			// equals the values the dialog opened with.
			SaveFirstValues();
			_SummaryTextBox.Select();
		}
		#endregion

	}
}
