/*
 * Searches the folders below a start folder, depth first, for each one whose unique name property
 * equals a given string. FindFolder sets up a visited dictionary and a result list, and _Find
 * shares both across its recursion. For each folder, _Find reads the contents children, reads
 * their names in one batch, records each match with its container, and recurses into children not
 * yet visited. The start folder itself is never tested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders
{
   internal class FindFolderByUniqName
   {
      private IObjectDataManager _Obj;

      public FindFolderByUniqName(IObjectDataManager obj)
      {
         _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
      }

      public bool FindFolder(DS.OID homeFolderID, string uniqueName, out FindFolderResult[] resultFolders)
      {
         // Stays null unless something matches, so callers get either false with null or true with
         // a non-empty array.
         resultFolders = null;

         // Used as a visited set keyed by OID value; it stops endless recursion if the hierarchy
         // has a cycle.
         var processedFolders = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

         var foundFolders = new List<FindFolderResult>();

         _Find(homeFolderID, uniqueName, processedFolders, foundFolders);

         if (foundFolders.Count > 0)
         {
            resultFolders = foundFolders.ToArray();
         }

         return resultFolders != null;
      }

      private void _Find(DS.OID startFolderID, string searchUniqName, Dictionary<DS.OID, object> processedFolders, List<FindFolderResult> foundFolders)
      {
         processedFolders[startFolderID] = null;

         var childFolderIDs = _Obj.GetChildren(startFolderID, MessagesFolder.PR_FOLDER_CONTENTS);

         if (childFolderIDs != null && childFolderIDs.Length > 0)
         {
            // Row i of props belongs to childFolderIDs[i].
            var props = _Obj.GetProperties(childFolderIDs, new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });

            for (int i = 0; i < childFolderIDs.Length; i++)
            {
               var curProps = props[i];
               // A child with no property row is skipped together with its whole subtree.
               if (curProps == null)
               {
                  continue;
               }

               DS.OID curFolderID = childFolderIDs[i];

               if (curProps[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
               {
                  if (curProps[0].Value.GetwstrVal() == searchUniqName)
                  {
                     FindFolderResult result = new FindFolderResult
                     {
                        FolderID = curFolderID,
                        FolderParentID = startFolderID
                     };

                     DS.OID parentOfFolderID = _Obj.AccessControlManager.GetParent(curFolderID);
                     // True when the access-control parent is the folder the match was found in.
                     result.ParentFolderIsACLParent = parentOfFolderID.IsEquals(result.FolderParentID);

                     DS.ObjectProperty[] parentFolderProps = _Obj.GetProperties(startFolderID, new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });
                     // FolderParentUniqueName stays null when the container's unique name cannot
                     // be read.
                     if (parentFolderProps != null)
                     {
                        if (parentFolderProps[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                        {
                           result.FolderParentUniqueName = parentFolderProps[0].Value.GetwstrVal();
                        }
                     }

                     foundFolders.Add(result);
                  }
               }

               // The name test runs before this check, so a folder listed under two parents is
               // reported once per parent but searched below only once.
               if (!processedFolders.ContainsKey(curFolderID))
               {
                  _Find(curFolderID, searchUniqName, processedFolders, foundFolders);
               }
            }
         }
      }
   }
}
