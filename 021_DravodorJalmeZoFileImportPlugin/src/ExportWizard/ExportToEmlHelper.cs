/*
 * Exports the messages selected in the wizard's object list as .eml files. Export gathers the
 * selected OIDs. _GetMessagesToExport then asks the session for their properties in batches of
 * 100, keeps only objects whose category is or inherits from the message category, and maps each
 * one to a file name. Each entry is then written by ExportToFileHelper.SaveMessageToEMLFile while
 * the shared progress notifier advances. The caller supplies both the wizard and the notifier, and
 * both are read throughout, so the wizard's target directory and flags must be set before Export
 * runs.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.FUIS.ActionProgress;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard
{
  class ExportToEmlHelper
  {
    ExportWizzard _ExportWizzard;
    INotificatable _ActionProgressNotificatable;

    public ExportToEmlHelper(ExportWizzard exportWizzard, INotificatable actionProgressNotificatable)
    {
      _ExportWizzard = exportWizzard;
      _ActionProgressNotificatable = actionProgressNotificatable;
    }

    public void Export()
    {
      _ActionProgressNotificatable.Description = Resources.ExportEML;

      var objectContainer = _ExportWizzard.ObjectContainerControl.ObjectContainer;

      // Without a container there is no session to read from, so nothing is exported.
      if (objectContainer == null)
      {
        return;
      }

      var selectedObjectIDsList = new List<DS.OID>();

      // Walks the selection by index: GetFirstSelectedIndex starts the walk, GetNextSelectedIndex
      // moves on from the previous index, and a negative index ends the loop.
      int selectedItemIndex = _ExportWizzard.ObjectContainerControl.Selection.GetFirstSelectedIndex();
      while (selectedItemIndex >= 0)
      {
        selectedObjectIDsList.Add(_ExportWizzard.ObjectContainerControl.Selection.GetObjectOID(selectedItemIndex));
        selectedItemIndex = _ExportWizzard.ObjectContainerControl.Selection.GetNextSelectedIndex(selectedItemIndex);
      }

      _ActionProgressNotificatable.Description = Resources.GetObjects;

      if (selectedObjectIDsList.Count == 0)
      {
        return;
      }

      // Only message-category objects come back, so the count can shrink; for example, 5 selected
      // objects that include 2 folders leave 3 entries.
      var selectedObjectIDsDictionary = _GetMessagesToExport(objectContainer.Session, selectedObjectIDsList.ToArray());

      if (selectedObjectIDsDictionary.Count == 0)
      {
        return;
      }

      // Each saved file adds an equal share of 100; with 4 messages the step is 25, so progress
      // reaches 100 after the last one.
      var progressStep = 100.0 / selectedObjectIDsDictionary.Count;

      _ActionProgressNotificatable.Progress = 0;

      foreach (var kvp in selectedObjectIDsDictionary)
      {
        ExportToFileHelper.SaveMessageToEMLFile(objectContainer.Session, kvp.Key, kvp.Value, _ExportWizzard.EMLFilesDirectoryPath);
        _ActionProgressNotificatable.Progress += progressStep;

        // Cancellation is checked only after a save, so the current file is always finished and at
        // least one file is written before stopping.
        if (_ExportWizzard.Cancelled)
        {
          break;
        }
      }

      // The folder is opened even when the loop stopped early because of cancellation.
      if (_ExportWizzard.OpenAfterExport)
      {
        System.Diagnostics.Process.Start(_ExportWizzard.EMLFilesDirectoryPath);
      }
    }

    /// <summary>
    /// Splits the OIDs into pages of at most step items and fills one shared dictionary. With 250
    /// OIDs the ranges are 0–99, 100–199 and 200–249, and the last one is clamped to 50 items by
    /// wantToSelect. The OID comparer makes equal OIDs share one key, so a duplicated OID yields a
    /// single file.
    /// </summary>
    private Dictionary<DS.OID, string> _GetMessagesToExport(
      ObjectModel.Data.IJalmeZoSession jalmeZoSession,
      DS.OID[] documentsOIDs)
    {
      const int step = 100;
      Dictionary<DS.OID, string> fileNames = new Dictionary<DS.OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

      var selectedObjectIDsList = new List<DS.OID>(documentsOIDs);
      int i = 0;
      while (i < documentsOIDs.Length)
      {
        int wantToSelect = step;
        if (documentsOIDs.Length < i + step )
        {
          wantToSelect = documentsOIDs.Length - i;
        }
        var rangeList = selectedObjectIDsList.GetRange(i, wantToSelect);
        _FillMessageToExport(jalmeZoSession, rangeList, fileNames);
        i += step;
      }
      return fileNames;
    }

    /// <summary>
    /// Reads the property rows by position, so it relies on row i matching partOfDocumentsOIDs[i]
    /// and on columns 0, 1 and 2 holding category, subject and display name, in the order the tags
    /// are requested.
    /// </summary>
    private void _FillMessageToExport(
      ObjectModel.Data.IJalmeZoSession jalmeZoSession,
      List<DS.OID> partOfDocumentsOIDs,
      Dictionary<DS.OID, string> messageToExport)
    {
      //  Запрашиваем свойства для текущей страницы объектов.
      ObjectModel.Data.IPropertyValueHolder[][] properties = jalmeZoSession.GetObjectsProperties(
        partOfDocumentsOIDs.ToArray(),
        new[] {
            PropertyTags.ObjectCategoryOID,
            Message.PR_SUBJECT,
            PropertyTags.DisplayName });

      for (int i = 0; i < properties.Length; i++)
      {
        // Objects with no row or no category value are dropped without notice.
        if (properties[i] == null || properties[i][0] == null || !properties[i][0].Exists)
        {
          continue;
        }

        //  Если объект не является потомком письма то пропускаем его.
        if (!jalmeZoSession.ObjectDataCategoriesManager.IsOrInheritedFrom(
          properties[i][0].Property.GetoidVal(),
          Message.CategoryOID))
        {
          continue;
        }
        //  Если у письма есть тема, то она будет именем файла.
        if (properties[i][1] != null && properties[i][1].Exists)
        {
          // Two messages with the same subject get the same name here; the clash is resolved only
          // when saving, where a (1), (2)… suffix is added.
          messageToExport[partOfDocumentsOIDs[i]] = _CreateFileName(properties[i][1].Property.GetstrVal());
        }
        //Если у письма нет темы, то ему будет присвоено имя объекта из дисплей неймс. 
        else if (properties[i][2] != null && properties[i][2].Exists)
        {
          messageToExport[partOfDocumentsOIDs[i]] = _CreateFileName(properties[i][2].Property.GetstrVal());
        }
        //Если и у объекта из дисплей неймс нет имени, то будет присвоено имя равное OID объекта.
        else
        {
          messageToExport[partOfDocumentsOIDs[i]] = _CreateFileName(ApplicationServer.Converters.OID.ToString(partOfDocumentsOIDs[i]));
        }
      }
    }

    /// <summary>
    /// Replaces each character returned by Path.GetInvalidFileNameChars with '_' and appends .eml;
    /// on Windows "Re: a/b" becomes "Re_ a_b.eml".
    /// </summary>
    private string _CreateFileName(string name)
    {
      foreach (var c in Path.GetInvalidFileNameChars())
      {
        name = name.Replace(c, '_');
      }
      return string.Format("{0}.eml", name);
    }
  }
}
