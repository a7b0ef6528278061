/*
 * Base control for report views built on the properties control. It names two actions, generate
 * and save, and dispatches them by name to virtual handlers that do nothing here. The save action
 * is enabled only once _LastGeneratedHTML holds non-blank text. It also offers helpers that turn a
 * name into a valid file name and write a string as UTF-8 bytes into an attachment's binary data
 * property.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2
{
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public class BaseReport2 : BasePropertiesControl
	{
        /// <summary>
        /// BaseReport2Actions registers its actions under these same names, and ActionPerform
        /// compares incoming names against them.
        /// </summary>
        public static string ActionGenerateReportName = "BaseReport2.ActionGenerateReport";
        public static string ActionSaveReportName = "BaseReport2.ActionSaveReport";

        protected string _Name;
        /// <summary>
        /// UpdateActionsButtons enables Save only while this is not null, empty or whitespace.
        /// </summary>
        protected string _LastGeneratedHTML;

        protected override bool IsReportingAvalible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reports always target just the currently shown object, whatever the selection mode.
        /// </summary>
        protected override DS.OID[] ChooseReportForObject(SelectionModeEnum selectionModeEnum)
        {
            return new DS.OID[] { ObjectHolder.Id };
        }

        protected override void UpdateActionsButtons()
        {
            // A missing action manager or action is skipped, and the base update runs in every
            // case.
            IAction action = FindActionByName(ActionSaveReportName);
            if (action != null)
                action.Enabled = !String.IsNullOrWhiteSpace(_LastGeneratedHTML);
            base.UpdateActionsButtons();
        }

        private IAction FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        protected virtual void _ActionGenerateReport_Perform(object sender, EventArgs e)
        {
        }

        protected virtual void _ActionSaveReport_Perform(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces each character the platform forbids in file names with '_', so "a:b?" becomes
        /// "a_b_" on Windows. fileName must not be null.
        /// </summary>
        protected string _NormalizeFileName(string fileName)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            if (invalidChars != null)
            {
                for (int i = 0; i < invalidChars.Length; ++i)
                {
                    fileName = fileName.Replace(invalidChars[i], '_');
                }
            }
            return fileName;
        }

        /// <summary>
        /// The writer is disposed before ToArray so that its buffered text is flushed, and ToArray
        /// still works on the closed MemoryStream. With Encoding.UTF8 the bytes begin with a byte
        /// order mark, and they are stored as the attachment's binary data.
        /// </summary>
        protected void _WriteUTF8Body(DS.OID attachID, string body)
        {
            using (MemoryStream s = new MemoryStream())
            {
                using (StreamWriter w = new StreamWriter(s, Encoding.UTF8))
                {
                    w.Write(body);
                }
                byte[] content = s.ToArray();
                Session.ObjectDataManager.SetProperties(attachID, new DS.ObjectProperty[]{
                        ObjectPropertyBuilder.Create(content, ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN)});
            }
        }

        /// <summary>
        /// The base handler runs first for every name. The two report actions then go to their
        /// virtual handlers with a null sender.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionGenerateReportName)
            {
                _ActionGenerateReport_Perform(null, new EventArgs());
                return;
            }
            if (actionUniqueName == ActionSaveReportName)
            {
                _ActionSaveReport_Perform(null, new EventArgs());
                return;
            }
        }
    }
}
