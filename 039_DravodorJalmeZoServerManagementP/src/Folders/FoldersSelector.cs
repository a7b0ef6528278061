/*
 * Shows a modal object-selection dialog, optionally rooted at a given folder, and turns the chosen
 * location strings into folder OIDs. Each location string is a '/'-separated path whose last
 * segment is taken as the folder's OID. The result is null on cancel or when nothing usable was
 * chosen, and is never an empty array.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders
{
   internal class FoldersSelector
   {
      private IJalmeZoSession _Session;

      public FoldersSelector(IJalmeZoSession session)
      {
         _Session = session ?? throw new ArgumentNullException(nameof(session));
      }

      public DS.OID[] SelectFolders(System.Windows.Forms.IWin32Window parentWindow, string caption, DS.OID rootFolderID)
      {
         using (var frm = new SourceObjectSelectionForm())
         {
            frm.FormCaption = caption;
            frm.Session = _Session;
            var folderRootID = rootFolderID;
            // An empty or unspecified root leaves the dialog at its default root, as happens with
            // the add button's call that passes OID.Unspecified.
            if (!folderRootID.IsEmptyOrUnspecified())
            {
               frm.FolderRootOID = folderRootID;
            }

            var dlgResult = frm.ShowDialog(parentWindow);
            if (dlgResult != System.Windows.Forms.DialogResult.OK)
            {
               return null;
            }

            var foundFolderLocationStrings = frm.SelectedLocationStrings;

            if (foundFolderLocationStrings != null && foundFolderLocationStrings.Length > 0)
            {
               var foundFolderIDs = new OIDSet();

               for (int i = 0; i < foundFolderLocationStrings.Length; i++)
               {
                  var oids = foundFolderLocationStrings[i].Split(new char[] { '/' });

                  if (oids != null && oids.Length > 0)
                  {
                     var lastValue = oids[oids.Length - 1];

                     // Only a last segment exactly as long as an OID's string form is parsed, so a
                     // path ending in a segment of any other length adds nothing.
                     if (lastValue.Length == OID.Unspecified.ToStringRepresentation().Length)
                     {
                        DS.OID oid = OID.FromString(lastValue);
                        foundFolderIDs.Add(oid);
                     }
                  }
               }

               if (foundFolderIDs.Count == 0)
               {
                  return null;
               }

               return foundFolderIDs.ToArray();
            }
         }

         return null;
      }
   }
}
