/*
 * Shows a borderless banner that the user cannot close while a one-second countdown runs from 30
 * to zero, plus a link that opens a web page. Load starts the timer, and each tick updates the
 * countdown label. The final tick sets _AllowClose before calling Close, so that the FormClosing
 * handler lets that close through.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.Feedback;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.UserHelp
{
	/// <summary>
	/// Advertising win form
	/// </summary>
	public partial class AdvertForm : Form
	{
		private bool _AllowClose;		
		
		/// <summary>
		/// Instance
		/// </summary>
		public AdvertForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets session
		/// </summary>
		public IJalmeZoSession Session { get; set; }

		/// <summary>
		/// Url click
		/// </summary>
		public string URL { get; set; }

		/// <summary>
		/// Gets if user clicked ad-link
		/// </summary>
		public bool UserClicked { get; set; }

		/// <summary>
		/// Product name
		/// </summary>
		public string ProductDisplayName
		{
			set
			{
				if (!string.IsNullOrWhiteSpace(value))
				{
					label3.Text = value;
				}
			}
		}

		private void AdvertForm_Load(object sender, EventArgs e)
		{
			var timer = new Timer();

			timer.Tick += Timer_Tick;
			// Called once by hand with a null sender so the starting count appears at once rather
			// than after the first one-second interval.
			Timer_Tick(null, EventArgs.Empty);

			timer.Interval = 1000;
			timer.Start();
		}

		/// <summary>
		/// Seconds left. The first call shows 30 and each call lowers it by one, so the form closes
		/// on the tick that shows 0, about 30 seconds after load.
		/// </summary>
		private int _Tick = 30;
		
		private void Timer_Tick(object sender, EventArgs e)
		{
			label1.Text = string.Format(Resource.TIMER_TEXT, _Tick);

			if (_Tick == 0)
			{
				var timer = sender as Timer;

				if (timer != null)
				{
					timer.Stop();
					timer.Dispose();
				}

				// Must be set before Close, or AdvertForm_FormClosing would cancel the close.
				_AllowClose = true;
				Close();
			}

			_Tick--;
		}		

		private void AdvertForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!_AllowClose)
			{
				e.Cancel = true;
			}
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				string url;

				// A caller-supplied URL is used only when it is an absolute http or https address;
				// otherwise the product's feedback URL is tried, then its site, then a fixed
				// address.
				if (!string.IsNullOrEmpty(URL) && _IsWebUrl(URL))
				{
					url = URL;
				}
				else
				{
					url = ApplicationServer.ProductName.GetProductInfo(Session.Session, ProductInfoFields.FeedbackURL);

					if (string.IsNullOrWhiteSpace(url))
					{
						url = ApplicationServer.ProductName.GetProductInfo(Session.Session, ProductInfoFields.ProductSite);

						if (string.IsNullOrWhiteSpace(url))
						{
							url = "https://docs-product.example";
						}
					}
				}

				var report = new AnalyticsReport(Session);

				report.DoReportWithSimpleEvent("Feedback", "Feedback link from client banner", URL);

				Process.Start(url);
			}
			catch (Exception) { }
		}

		private static bool _IsWebUrl(string url)
		{
			Uri uri;

			return Uri.TryCreate(url, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
		}
	}
}
