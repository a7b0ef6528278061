/*
 * Opening page of the wizard that shows a welcome text with the product name inserted; in
 * automatic mode it advances to the next page as soon as it is shown.
 */
using System.ComponentModel;

using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages
{
	/// <summary>
	/// Страница приветствия
	/// </summary>
	public class WelcomePage : Page
	{
		#region .ctor
		/// <summary>
		/// Опредлеляет автоматический запуск или нет
		/// </summary>
		private bool _Auto;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label _InfoLabel;
			
		public WelcomePage(bool auto)
		{
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			InitializeComponent();
			// The product name fills the placeholder of the localized welcome text.
			_InfoLabel.Text = string.Format(Resource.WelcomePage_InfoLabel_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_Auto = auto;
		}
		
		#endregion
		#region Event Handling

		private void WelcomePage_ShowPage(object sender, Page.ShowEventArgs e)
		{
			// Automatic runs skip the welcome screen without user input.
			if (_Auto)
				Master.MoveNext();
		}

		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
			this._InfoLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _InfoLabel
			// 
			resources.ApplyResources(this._InfoLabel, "_InfoLabel");
			this._InfoLabel.Name = "_InfoLabel";
			// 
			// WelcomePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._InfoLabel);
			this.Name = "WelcomePage";
			this.PageLayout = PageLayout.Exterior;
			this.Controls.SetChildIndex(this._InfoLabel, 0);
			this.ResumeLayout(false);
			this.ShowPage += new Page.ShowEventHandler(this.WelcomePage_ShowPage);
		}

		#endregion
	}
}
