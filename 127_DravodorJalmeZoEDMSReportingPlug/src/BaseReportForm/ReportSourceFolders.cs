/*
 * Lets the user choose folders as report sources and keeps them as folder IDs. SelectFolders turns
 * each chosen ID into a location string by searching the folder tree from the session's root with
 * _FindFolder. It opens SourceObjectSelectionForm with those strings preselected and, on OK,
 * parses the returned strings back into IDs with _GetSelectedFoldersFromLocStrings. Cancelling
 * keeps the previous SelectedFolders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	class ReportSourceFolders
	{
		private IWin32Window _ParentWindow;

		private DS.OID[] _SelectedFolders;

		public ReportSourceFolders(IWin32Window parentWindow)
		{
			this._ParentWindow = parentWindow;
		}

		public void InitializeActionButtons()
		{
		}

		/// <summary>
		///  выбранные папки
		/// </summary>
		public DS.OID[] SelectedFolders
		{
			get
			{
				return this._SelectedFolders;
			}
			set
			{
				this._SelectedFolders = value;
			}
		}

		/// <summary>
		/// Takes the last '/'-separated segment of each location string and keeps it only when its
		/// length equals the text length of an unspecified OID. Other segments, such as an empty
		/// one after a trailing '/', are dropped.
		/// </summary>
		private DS.OID[] _GetSelectedFoldersFromLocStrings(string[] locationStrings)
		{
			List<DS.OID> result = new List<DS.OID>();

			for (int k = 0; k < locationStrings.Length; ++k)
			{
				string[] OIDs = locationStrings[k].Split(new char[] { '/' });
				if ((OIDs == null) || (OIDs.Length == 0))
					continue;
				string id = OIDs[OIDs.Length - 1];
				if (id.Length == ((DS.OID)ApplicationServer.Converters.OID.Unspecified).ToStringRepresentation().Length)
				{
					var folderOID = ApplicationServer.Converters.OID.FromString(id);
					result.Add(folderOID);
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// Depth-first search below parentFolder, comparing each child with the target before any
		/// recursion. On success, resultTree holds the whole path from the first folder searched to
		/// the target: root R, child A and target grandchild B give [R, A, B]. passedNodes is the
		/// path above parentFolder, and resultTree is null when the target is not found.
		/// </summary>
		private bool _FindFolder(ObjectModel.Data.IObjectHolder parentFolder,
			DS.OID folderForSearch,
			DS.OID[] passedNodes,
			out DS.OID[] resultTree)
		{
			IObjectPropertyHolder nOIDFld = parentFolder[ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag];
			List<DS.OID> arCurNode = new List<DS.OID>(passedNodes);
			arCurNode.Add(parentFolder.Id);
			if ((nOIDFld != null) && (nOIDFld.Exists))
			{
				foreach (DS.OID folderOID in nOIDFld.OIDs)
				{
					if(folderOID.IsEquals(folderForSearch))
					{
						arCurNode.Add(folderOID);
						resultTree = arCurNode.ToArray();
						return true;
					}
					// A child already on the current path is skipped, so a folder cycle cannot
					// recurse forever.
					if (passedNodes != null)
					{
						// Исключение повторного входа.
						bool alreadyPassed = false;
						for (int j = 0; j < passedNodes.Length; j++)
						{
							if (passedNodes[j].IsEquals(folderOID))
							{
								alreadyPassed = true;
								break;
							}
						}
						if (alreadyPassed)
							continue;
					}

					// Each child is opened for the search and disposed as soon as its subtree has
					// been searched.
					using (ObjectModel.Data.IObjectHolder oV = parentFolder.OpenObject(null, folderOID))
					if (_FindFolder(oV, folderForSearch, arCurNode.ToArray(), out resultTree))
					{
						return true;
					}
				}
			}
			resultTree = null;
			return false;
		}

		public void SelectFolders(ObjectModel.Data.IJalmeZoSession sess)
		{
			SourceObjectSelectionForm dlg = new SourceObjectSelectionForm();
			dlg.FormCaption = Resource.SelectFoldersForReport;
			dlg.Session = sess;
			var pInbox = sess.RootObjectId;
			var oInbox = sess.RootObject;
			// Chosen folders not found under the root are left out of the preselection.
			if ((SelectedFolders != null) && (SelectedFolders.Length > 0))
			{
				List<string> selectedLocationStrings = new List<string>();
				for (int i = 0; i < SelectedFolders.Length; ++i)
				{
					DS.OID folderOID = SelectedFolders[i];
					DS.OID[] arPath;
					if (_FindFolder(oInbox, folderOID, new DS.OID[0], out arPath))
					{
						// The path IDs are joined with the fixed separator segment and prefixed
						// with '/'. For [R, A, B] this gives "/R/0x360E1F00/A/0x360E1F00/B", with
						// each ID in its string representation.
						string locPath = string.Empty;
						for (int j = 0; j < arPath.Length; ++j)
						{
							if (!string.IsNullOrEmpty(locPath))
							{
								locPath += "/0x360E1F00/";
							}
							locPath += arPath[j].ToStringRepresentation();
						}
						selectedLocationStrings.Add("/" + locPath);
					}
				}
				if (selectedLocationStrings.Count > 0)
				{
					dlg.SelectedLocationStrings = selectedLocationStrings.ToArray();
				}
			}
			if (dlg.ShowDialog(_ParentWindow) != DialogResult.OK)
			{
				dlg.Dispose();
				return;
			}

			// The selected strings are read before the dialog is disposed; on cancel the dialog is
			// disposed too.
			string[] locationStrings = dlg.SelectedLocationStrings;
			dlg.Dispose();
			this._SelectedFolders = _GetSelectedFoldersFromLocStrings(locationStrings);
		}
	}
}
