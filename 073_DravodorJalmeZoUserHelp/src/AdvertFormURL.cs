using System;
using System.Diagnostics;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.Feedback;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.UserHelp
{
	/// <summary>
	/// Form only from image
	/// </summary>
	public partial class AdvertFormURL : Form
	{
		/// <summary>
		/// Instance
		/// </summary>
		public AdvertFormURL()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Session
		/// </summary>
		public IJalmeZoSession Session { get; set; }

		/// <summary>
		/// Image
		/// </summary>
		public PictureBox Image { get { return _PictureBox; } }

		/// <summary>
		/// URL
		/// </summary>
		public string URL { get; set; }

		/// <summary>
		/// Gets if user clicked ad-link
		/// </summary>
		public bool UserClicked { get; set; }						

		private void AdvertForm_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// UserClicked is set before reporting, so a failed analytics call still counts as a click.
		/// The caller opens URL after the dialog returns.
		/// </summary>
		private void _PictureBox_Click(object sender, EventArgs e)
		{
			UserClicked = true;

			try
			{
				var report = new AnalyticsReport(Session);

				report.DoReportWithSimpleEvent("Feedback", "Banner", URL);
			}
			catch (Exception) { }

			Close();
		}

		/// <summary>
		/// Tries extended feedback, then ordinary feedback, then news. Unlike AdvertForm, there is
		/// no fixed fallback address.
		/// </summary>
		private void _LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				//сначала пробуем найти расширенные контакты продукта
				var url = ApplicationServer.ProductName.GetProductInfo(Session.Session, ProductInfoFields.SurveyURL);

				if (string.IsNullOrWhiteSpace(url))
				{
					//и только потом пробуем обычные контакты
					url = ApplicationServer.ProductName.GetProductInfo(Session.Session, ProductInfoFields.FeedbackURL);

					if (string.IsNullOrWhiteSpace(url))
					{
						//и напоследок общую ссылку
						url = ApplicationServer.ProductName.GetProductInfo(Session.Session, ProductInfoFields.ProductSite);
					}
				}

				var report = new AnalyticsReport(Session);

				// Reports the banner URL, not the contact address being opened.
				report.DoReportWithSimpleEvent("Feedback", "Feedback link from client banner", URL);

				Process.Start(url);
			}
			catch (Exception) { }
		}
	}
}
