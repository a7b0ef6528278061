/*
 * Lets the user choose between Excel and attachment export with two radio buttons, and keeps that
 * choice in step with the owning ExportWizzard's ExportType when the page is shown and when it is
 * validated.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class SelectExportTypePage : Dravodor.FUIS.Wizard.Page
    {
        public SelectExportTypePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On validation, Excel is stored when its button is checked and Attachment in every other
        /// case, so this page never selects EML.
        /// </summary>
        private void SelectPage_ValidatedPage(object sender, EventArgs e)
        {
            ExportWizzard exportWizzard = this.Master as ExportWizzard;
            if (exportWizzard == null) throw new Exception("exportWizzard == null");
            
            if (_RadioButton_ExportToExcel.Checked)
            {
                exportWizzard.ExportType = ExportType.Excel;
            }
            else
            {
                exportWizzard.ExportType = ExportType.Attachment;
            }
        }

        /// <summary>
        /// When the page is shown, the wizard's current type checks the matching button; EML or any
        /// other value falls back to Excel.
        /// </summary>
        private void SelectExportTypePage_ShowPage(object sender, ShowEventArgs e)
        {
            ExportWizzard exportWizzard = this.Master as ExportWizzard;
            if (exportWizzard == null) throw new Exception("exportWizzard == null");
            
            switch (exportWizzard.ExportType)
            {
                case ExportType.Excel:
                    _RadioButton_ExportToExcel.Checked = true;
                    break;
                case ExportType.Attachment:
                    _RadioButton_ExportAttachments.Checked = true;
                    break;
                default:
                    _RadioButton_ExportToExcel.Checked = true;
                    break;
            }
        }
    }
}
