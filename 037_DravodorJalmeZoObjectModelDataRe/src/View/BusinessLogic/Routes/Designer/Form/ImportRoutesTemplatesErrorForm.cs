/*
 * Shows, as a modal list, the template files that failed to import. Each dictionary entry becomes
 * a row: the file name in the first column and the error message in the second. The rows are added
 * when the form loads, and the OK button closes the form.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
	public partial class ImportRoutesTemplatesErrorForm : System.Windows.Forms.Form
	{
        private Dictionary<string, string> _RouteTemplateNameOnError;
       
		public ImportRoutesTemplatesErrorForm(Dictionary<string, string> routeTemplateNameOnError)
		{
			InitializeComponent();
           

            FontApplier.ApplyFont(this);
            _RouteTemplateNameOnError = routeTemplateNameOnError;
            
		}
        private void ImportRoutesTemplatesErrorForm_Load(object sender, EventArgs e)
        {
            // The second column is sized to its header before any rows exist, so long messages do
            // not widen it.
            _ErrorListView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.HeaderSize);
            foreach (KeyValuePair<string, string> kv in _RouteTemplateNameOnError)
            {
                ListViewItem li = new ListViewItem();
                ListViewItem.ListViewSubItem si = new ListViewItem.ListViewSubItem();
                li.Text = kv.Key;
                si.Text = kv.Value;
                li.SubItems.Add(si);
                _ErrorListView.Items.Add(li);
                

            }
        
        
        }
        private void _OKButton_Click(object sender, EventArgs e)
        {
            Close();
        
        }
	}
}
