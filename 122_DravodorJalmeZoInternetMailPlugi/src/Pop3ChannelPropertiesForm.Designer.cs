using System.Windows.Forms;
using System.ComponentModel;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
	partial class Pop3ChannelPropertiesForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
