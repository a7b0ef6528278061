/*
 * Describes the legal-persons report form to the plugin host. The form is shown in place with
 * normal priority, and each CreateInstance call makes a new TratmentLegalPersonsForm. Its unique
 * name and actions come from the base report form, Name and Description are read from resources,
 * and Clone, Icon and GetCategoryAttributeNames return null.
 */
using System.Collections.Generic;

using System.Windows.Forms;

using PC = Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZoObjectModel = Dravodor.JalmeZo.ObjectModel;
using JalmeZoObjectModelDataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using DataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using DSS = DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
{
    public class TratmentLegalPersonsFormInfo : DataRepresentation.Plugins.Forms.IFormInfo, DataRepresentation.Plugins.IExtensionContextInfo, DataRepresentation.Plugins.Commands.ICommandsInfo, DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        #region IFormInfo Members

        public DataRepresentation.Plugins.Forms.FormContext Context
        {
            get { return DataRepresentation.Plugins.Forms.FormContext.Inplace; }
        }

        public DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }

        public DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new TratmentLegalPersonsForm();
        }

        public DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            // Uses CBaseReportForm's unique name instead of defining its own, so this form reports
            // the same identity as the base report form.
            get { return BaseReportForm.CBaseReportForm.UniqueName; }
        }

        public string Name
        {            
            get { return Resource.TratmentLegalPersonsForm_Name; }
        }

        public string Description
        {
            get { return Resource.TratmentLegalPersonsForm_Description; }
        }

        public string[] CategoryNames
        {
            // A single category string, built anew on each read.
            get { return new string[] { "JalmeZo.EDMS.Reporting.Tratement legal persons" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string URL
        {
            get {
                // A fixed string; the same value is returned on every read.
                return "00000004D2EEA7E89D7B402BA31835941A87B5EA";
            }
        }

        public DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get {
                // Builds a new list on each read and copies the base form's action infos into it,
                // so callers get a fresh array while the action objects themselves are shared.
                System.Collections.Generic.List<DataRepresentation.Plugins.Commands.IActionInfo> result = new System.Collections.Generic.List<DataRepresentation.Plugins.Commands.IActionInfo>();

                result.AddRange(BaseReportForm.BaseReportFormActions.ActionInfos);

                return result.ToArray(); 
            }
        }
        #endregion
    }
}
