/*
 * Three export kinds, named and ordered like the View namespace's ExportType.
 */
namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard
{
    public enum ExportType
    { 
        Excel,
        Attachment,
        Eml
    }
}
