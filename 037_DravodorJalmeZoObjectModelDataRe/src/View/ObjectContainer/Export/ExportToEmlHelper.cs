/*
 * Writes the messages held in an export wizard's object container out as .eml files. Export reads
 * the container's object OIDs, and _GetMessagesToExport passes them in batches of 100 to
 * _FillMessageToExport, which keeps only objects whose category is or inherits the message
 * category and picks a file name for each. Every kept entry is then saved through
 * ExportToFileHelper.SaveMessageToEMLFile into the wizard's EML directory, while the progress
 * notifier moves evenly from 0 to 100. When the wizard asks for it, the directory is opened
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ActionProgress;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Export
{
    class ExportToEmlHelper
    {
        private ExportWizzard _ExportWizzard = null;
        private INotificatable _ActionProgressNotificatable = null;
        public ExportToEmlHelper(ExportWizzard exportWizzard, INotificatable actionProgressNotificatable)
        {
            _ExportWizzard = exportWizzard;
            _ActionProgressNotificatable = actionProgressNotificatable;
        }
        /// <summary>
        /// Each early return leaves the method before any file is written and before Progress is
        /// touched. This happens when there is no container, no OIDs, or no object that passes the
        /// message-category check.
        /// </summary>
        public void Export()
        {
            _ActionProgressNotificatable.Description = Resources.ExportEML;
            IObjectContainer objectContainer = _ExportWizzard.ObjectContainerControl.ObjectContainer;
            if (objectContainer == null) return;
            _ActionProgressNotificatable.Description = Resources.GetObjects;
            DS.OID[] documentsOIDs = objectContainer.GetObjectOIDs(0, true);
            if (documentsOIDs.Length == 0) return;
            Dictionary<DS.OID, string> messageToExport = _GetMessagesToExport(objectContainer.Session, documentsOIDs);
            if (messageToExport.Count == 0) return;
            // Each message adds the same share, so Progress ends near 100. With 4 messages, each
            // adds 25.0, giving 25, 50, 75, 100.
            double incrementStep = 100.0 / messageToExport.Count;
            _ActionProgressNotificatable.Progress = 0.0;
            foreach (KeyValuePair<DS.OID, string> pair in messageToExport)
            {
                ExportToFileHelper.SaveMessageToEMLFile(objectContainer.Session, pair.Key, pair.Value, _ExportWizzard.EMLFilesDirectoryPath);
                _ActionProgressNotificatable.Progress += incrementStep;
            }
            // Process.Start on a directory path lets the shell open that folder.
            if (_ExportWizzard.OpenAfterExport) Process.Start(_ExportWizzard.EMLFilesDirectoryPath);
        }
        /// <summary>
        /// Splits the OIDs into slices of at most 100 and fills one shared dictionary, so each
        /// session call asks for a bounded number of objects.
        /// </summary>
        private Dictionary<DS.OID, string> _GetMessagesToExport(IJalmeZoSession jalmeZoSession, DS.OID[] documentsOIDs)
        {
            int partCount = 100;
            // The OID comparer makes lookups compare OID values. An OID that appears twice is
            // stored once, with the name from its last slice.
            Dictionary<DS.OID, string> messageToExport = new Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            List<DS.OID> wholeDocumentsOIDs = new List<DS.OID>(documentsOIDs);
            for (int i = 0; i < documentsOIDs.Length; i += partCount)
            {
                int currentPartCount = partCount;
                // The last slice is shortened to what remains. With 250 OIDs, the slices start at
                // 0, 100 and 200, and the last holds 50.
                if (documentsOIDs.Length < i + partCount) currentPartCount = documentsOIDs.Length - i;
                List<DS.OID> partOfDocumentsOIDs = wholeDocumentsOIDs.GetRange(i, currentPartCount);
                _FillMessageToExport(jalmeZoSession, partOfDocumentsOIDs, messageToExport);
            }
            return messageToExport;
        }
        private void _FillMessageToExport(IJalmeZoSession jalmeZoSession, List<DS.OID> partOfDocumentsOIDs, Dictionary<DS.OID, string> messageToExport)
        {
            // The result rows are read by the same index as partOfDocumentsOIDs. Columns 0, 1 and
            // 2 follow the requested tag order: category OID, subject, display name.
            IPropertyValueHolder[][] propertyValueHolders = jalmeZoSession.GetObjectsProperties(partOfDocumentsOIDs.ToArray(), new DS.TPropertyTag[] { PropertyTags.ObjectCategoryOID, Message.PR_SUBJECT, PropertyTags.DisplayName });
            for (int i = 0; i < propertyValueHolders.Length; i++)
            {
                // Objects with no row or no category value are skipped, since their type cannot be
                // checked.
                if (propertyValueHolders[i] == null || propertyValueHolders[i][0] == null || !propertyValueHolders[i][0].Exists) continue;
                if (!jalmeZoSession.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(propertyValueHolders[i][0].Property.GetoidVal(), Message.CategoryOID))
                    continue;
                // The file name comes from the subject if it exists, otherwise from the display
                // name, otherwise from the OID's string form.
                if (propertyValueHolders[i][1] != null && propertyValueHolders[i][1].Exists)
                {
                    messageToExport[partOfDocumentsOIDs[i]] = _CreateFileName(propertyValueHolders[i][1].Property.GetstrVal());
                }
                else if (propertyValueHolders[i][2] != null && propertyValueHolders[i][2].Exists)
                {
                    messageToExport[partOfDocumentsOIDs[i]] = _CreateFileName(propertyValueHolders[i][2].Property.GetstrVal());
                }
                else messageToExport[partOfDocumentsOIDs[i]] = _CreateFileName(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(partOfDocumentsOIDs[i]));
            }
        }
        /// <summary>
        /// Each character that Path.GetInvalidFileNameChars reports is replaced with '_', then
        /// ".eml" is added. On Windows, "Re: Plan?" becomes "Re_ Plan_.eml".
        /// </summary>
        private string _CreateFileName(string name)
        {
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach (char invalidCharater in invalidFileNameChars)
            {
                name = name.Replace(invalidCharater, '_');
            }
            return string.Format("{0}.eml", name);
        }
    }
}
