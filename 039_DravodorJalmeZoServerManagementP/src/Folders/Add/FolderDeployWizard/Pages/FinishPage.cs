/*
 * Final wizard page with no logic of its own; its text and layout come entirely from resources.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Add.FolderDeployWizard.Pages
{
	/// <summary>
	/// Последняя страница мастера. 
	/// Если работа мастера завершилась успешно. выводится информация об успешном выполнении операции. 
	/// Иначе - сообщается об ошибке.
	/// </summary>
	[Browsable(false), ToolboxItem(false)]
	class FinishPage : Page
	{
		private IContainer components;

		public FinishPage()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Of the pages shown, only this one sets Finished to true. Its text and layout are applied
		/// from the resource manager under the "$this" key.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPage));
			this.SuspendLayout();
			// 
			// FinishPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Finished = true;
			this.Name = "FinishPage";
			this.PageLayout = PageLayout.Content1Image1;
			this.ResumeLayout(false);
		}
		#endregion

	}
}
