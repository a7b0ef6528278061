/*
 * Small dialog that edits one prefix string. The constructor fills the text box, and Prefix reads
 * the text box back, so the value after OK is whatever was typed.
 */
#region

using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

#endregion

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	public partial class ChangeDomianPrefixForm : Form
	{
		#region Constructors (1) 

		public ChangeDomianPrefixForm(string prefix)
		{
			InitializeComponent();
            FontApplier.ApplyFont(this);
			Prefix = prefix;
		}

		#endregion Constructors 

		#region Properties (1) 

		public string Prefix
		{
			get { return textBox1.Text; }
			set { textBox1.Text = value; }
		}

		#endregion Properties 
	}
}
