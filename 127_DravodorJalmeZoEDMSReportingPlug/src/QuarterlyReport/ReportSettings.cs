using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport
{
	/// <summary>
	///  Окно настроек печати квартального отчёта: заголовок отчёта и кто рассмотрел обращения.
	///  Значения сохраняются только по кнопке OK и живут, пока жива форма отчёта.
	/// </summary>
	public class ReportSettings : Form
	{
		public string _ReportTitle = string.Empty;
		public string _WhoReviewed = string.Empty;

		private readonly TextBox _TitleTextBox = new TextBox { Dock = DockStyle.Top };
		private readonly TextBox _WhoReviewedTextBox = new TextBox { Dock = DockStyle.Top };

		public ReportSettings()
		{
			Text = Resource.ActionReportSettings_Description;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(400, 110);

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.Add(ok);
			buttons.Controls.Add(cancel);
			Controls.Add(_WhoReviewedTextBox);
			Controls.Add(new Label { Text = Resource.WhoConsidered, Dock = DockStyle.Top });
			Controls.Add(_TitleTextBox);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		protected override void OnShown(EventArgs e)
		{
			_TitleTextBox.Text = _ReportTitle;
			_WhoReviewedTextBox.Text = _WhoReviewed;
			base.OnShown(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				_ReportTitle = _TitleTextBox.Text;
				_WhoReviewed = _WhoReviewedTextBox.Text;
			}
			base.OnFormClosed(e);
		}
	}
}
