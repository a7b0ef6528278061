/*
 * Loads rows from a delimited text file into the object container, either as new objects of the
 * container's category (Import) or as user accounts (ImportEmployee). Both methods pick the file,
 * asking with a dialog when no name is given, and read it whole. They pass the text to
 * _ImportCSVData, which parses it with the shared CsvConverters parser and turns the header row
 * into column names. _Progress then sets the per-row step of the progress indicator, and each
 * later row is processed in file order. The separator in cCsvSep and the forbidden tag set built
 * in the constructor are shared by every call on one instance.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.CsvConverter;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import;

using Dravodor.FUIS.ActionProgress;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import
{
  ///<summary>
  /// Помошник загрузки данных из CSV-файла
  ///</summary>
  internal class CsvImport
    {
    /// <summary>
    /// Набор полей, которые не разрешены для создания при импорте, с точки зрения разграничения прав доступа
    /// </summary>
    PropertyTagSet<TPropertyTag> setForbiddenTags;

    /// <summary>
    /// Its ContainerAttribute supplies the category whose attributes are matched to columns, and
    /// _Progress reads its Count.
    /// </summary>
    private IObjectContainer container;

    /// <summary>
    /// Cимвол разделителя для данных в CSV
    /// </summary>
    private char rs = ';';
    ///<summary>
    /// Символ для разделения данных в CSV-формате
    ///</summary>
    public char cCsvSep
    {
      get { return rs; }
      // Any char is accepted. It reaches the parser only when _ImportCSVData copies it into
      // CsvConverters.cSep, so a change takes effect on the next import.
      set { rs = value; }
    }


    ///<summary>
    /// конструктор
    ///</summary>
    ///<param name="_container">Контейнер объектов</param>
    public CsvImport(IObjectContainer _container)
      {

      // Each new instance starts with a semicolon, so a caller that needs another separator must
      // set cCsvSep after construction.
      cCsvSep = ';';
      container = _container;

      //Заполнение списка id полей, делающих создание объекта недопустимым
      setForbiddenTags = new PropertyTagSet<TPropertyTag>();
      {
      // Key and value are the same tag. The set is only queried with ContainsKey, so columns
      // mapped to these system attributes are never written by Import.
      setForbiddenTags.Add(PropertyTags.LockOwner, PropertyTags.LockOwner);
      setForbiddenTags.Add(PropertyTags.ObjectCreationTime, PropertyTags.ObjectCreationTime);
      setForbiddenTags.Add(PropertyTags.ObjectModificationTime, PropertyTags.ObjectModificationTime);
      setForbiddenTags.Add(PropertyTags.ObjectOID, PropertyTags.ObjectOID);
      setForbiddenTags.Add(PropertyTags.ObjectSize, PropertyTags.ObjectSize);
      setForbiddenTags.Add(PropertyTags.UnlockTime, PropertyTags.UnlockTime);
      // Owner and parent links come from the access-control schema instead of the data schema and
      // are excluded the same way.
      setForbiddenTags.Add(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID);
      setForbiddenTags.Add(ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID);
    }

    }
    ///<summary>
    /// загрузка с JalmeZo
    ///</summary>
    ///<param name="sFileName">Имя файла</param>
    ///<param name="ObjectHolder">Контейнер</param>
    ///<param name="actionProgressNotificatable">Индикатор прогресса</param>
    ///<param name="importWizard">ImportWizard</param>
    public void Import(string sFileName, IObjectHolder ObjectHolder, INotificatable actionProgressNotificatable, ImportWizard importWizard)
    {
      // Hides the log buttons on the result page; only ImportEmployee turns them on, after it
      // fills the log.
      importWizard.ResultPage.ShowButtonsWithLog = false;

      string sFName;      //Имя файла

      // A null or empty name opens a file dialog. Cancelling it ends the import without reading a
      // file or creating anything.
      if (sFileName == null || sFileName.Length==0)
      {
        using (OpenFileDialog dlg = new OpenFileDialog())
        {
          dlg.DefaultExt = ".csv";
          dlg.Filter = Resource.sFileMasks;
          dlg.CheckFileExists = true;

          if (dlg.ShowDialog() != DialogResult.OK)
            return;

          sFName = dlg.FileName;
        }
      }
      else
      {
        sFName = sFileName;
      }

      // Starts as true. _ImportCSVData clears it unless every header cell holds a line break, and
      // the result decides whether columns are matched to attribute names or display names.
      bool bUniqName = true;                  //Семантика имен полей таблицы

      // The text is decoded with Encoding.Default, but a byte order mark at the start of the file
      // still takes precedence.
      using (StreamReader streamReader = new StreamReader(sFName, System.Text.Encoding.Default))
      {
        int iItemCount;   //!всего объектов
        double dblStep   =  0;   //!шаг прогрессбара загрузки
        double dblPosBar = 0;   //!текущ зн-е прогрессбара загрузки

        // An empty file leaves the indicator alone. Otherwise it shows the halfway mark while the
        // whole text is read in one call.
        if (actionProgressNotificatable != null && streamReader.BaseStream.Length != 0)
          {
          actionProgressNotificatable.Description = Resource.sFileLoading;
          actionProgressNotificatable.Progress = 50;
          }

        string sField = streamReader.ReadToEnd();

        // ReadToEnd normally leaves the reader at the end. This throws only if the read stopped
        // early, and then nothing has been created yet.
        if (!streamReader.EndOfStream)
        {
          throw new ApplicationException(Resource.sCsvLoadErr);
        }          

        ArrayList alFields;      //!таблица записей
        ArrayList alField;       //!таблица полей
        int iCsvCount;           //!длина полей
        string[] sCsvNames;      //!Имена полей таблицы
        CsvItem[] arrControl;    //!набор контролов

        bUniqName = _ImportCSVData(bUniqName, sField, out alFields, out alField, out iCsvCount, out sCsvNames, out arrControl);

        IObjectContainer objectContainer = container;
        ICategoryDescriptionHolder objectCategory = objectContainer.ContainerAttribute.ContainedCategory;

        // With no contained category there are no attributes to match, so the file is read and
        // parsed but no object is created.
        if (objectCategory != null)
        {

          // составление списка имен, отображенных в таблице, атрибутов
          IAttributeDescriptionHolder[] aAttrs = objectCategory.Attributes;

          int iCsvCount2 = aAttrs.Length;

          // Maps header text to an attribute and skips the forbidden tags. When two attributes
          // share a key, the later one in Attributes wins because the indexer overwrites.
          Dictionary<string, CsvItem> dictControl = new Dictionary<string, CsvItem>(iCsvCount2);

          for (int i = 0; i < iCsvCount2; i++)
          {
            if (setForbiddenTags.ContainsKey(aAttrs[i].Tag))
              continue;

            CsvItem CsvItem = new CsvItem(aAttrs[i].Name);

            CsvItem.sFName = aAttrs[i].Name;
            CsvItem.tagType = aAttrs[i].Tag;

            if (bUniqName)
            {
              dictControl[aAttrs[i].Name] = CsvItem;
            }
            else
            {
              dictControl[aAttrs[i].DisplayName] = CsvItem;
            }

          }

          //составление списка имен контролов, совпадающих со столбцами загружаемой таблицы
          for (int i = 0; i < iCsvCount; i++)
          {
            CsvItem sCntrl;
            // The match is exact and case-sensitive. A header with no matching attribute leaves
            // its arrControl slot null, and that column is skipped in every row.
            if (dictControl.TryGetValue(sCsvNames[i], out sCntrl))
              arrControl[i] = sCntrl;
          }

          // With no progress sink, dblStep stays 0 and the bar never moves during the row loop.
          iItemCount = _Progress(actionProgressNotificatable, ref dblStep, ref dblPosBar, alFields);

          // обработка всех записей таблицы
          for (int objindex = 1; objindex < alFields.Count; objindex++)
          {
            alField = (ArrayList)alFields[objindex];
            // Row 0 is the header. An object is created for every data row, even when none of its
            // cells can be applied.
            IObjectHolder newobject = ObjectHolder.CreateObject(objectContainer.ContainerAttribute, objectCategory);

            // Cells beyond the header width are ignored, and a short row fills only its first
            // cells. For example, a 5-column header and a 3-cell row load cells 0 to 2.
            int iLoadCount = (alField.Count > iCsvCount) ? iCsvCount : alField.Count;
            //обработка всех ячеек таблицы
            for (int i = 0; i < iLoadCount; i++)
            {
              if (arrControl[i] == null)
                continue; // контрол ячейки не найден

              // The attribute's tag type chooses the conversion. Attributes of any type not listed
              // below are left unset.
              short iKom = arrControl[i].tagType.Type;
              switch (iKom)
              {
                case PropertyTagTypes.TypeChar1:
                case PropertyTagTypes.TypeChar2:
                  {
                    // Text types take the cell as it is, including an empty string.
                    newobject[arrControl[i].sFName].Value = (string)alField[i];
                    break;
                  }

                case PropertyTagTypes.TypeDateTime:
                  {
                    DateTime TimeDate;
                    // This and the following parses use the current culture. A cell that fails to
                    // parse is skipped silently, so the attribute keeps whatever value the new
                    // object had.
                    if (DateTime.TryParse((string)alField[i], out TimeDate))
                      newobject[arrControl[i].sFName].Value = TimeDate;
                    break;
                  }
                case PropertyTagTypes.TypeBool:
                  {
                    bool cr;
                    // bool.TryParse accepts only true or false, in any letter case. Values such as
                    // 1 or yes leave the attribute unset.
                    if (bool.TryParse((string)alField[i], out cr))
                      newobject[arrControl[i].sFName].Value = cr;
                    break;
                  }
                case PropertyTagTypes.TypeInt32:
                  {
                    int nr;
                    // Integer style allows no group separators or fraction, so a cell like 3.0
                    // fails and is skipped.
                    if (int.TryParse((string)alField[i], out nr))
                      newobject[arrControl[i].sFName].Value = nr;
                    break;
                  }
                case PropertyTagTypes.TypeCurrency:
                  {
                    decimal dr;
                    // decimal.TryParse uses NumberStyles.Number: thousands separators are
                    // accepted, but a currency symbol makes the cell fail.
                    if (decimal.TryParse((string)alField[i], out  dr))
                      newobject[arrControl[i].sFName].Value = dr;
                    break;
                  }
                case PropertyTagTypes.TypeDouble:
                  {
                    double fr;
                    if (double.TryParse((string)alField[i], out fr))
                      newobject[arrControl[i].sFName].Value = fr;
                    break;
                  }

                case PropertyTagTypes.TypeInt16:
                  {
                    Int16 sr;
                    // Values outside -32768 to 32767 fail the parse and are skipped, not
                    // truncated.
                    if (Int16.TryParse((string)alField[i], out sr))
                      newobject[arrControl[i].sFName].Value = sr;
                    break;
                  }
                default:break;
              }
            }

            dblPosBar += dblStep;
            if (actionProgressNotificatable != null)
              actionProgressNotificatable.Progress = (int)dblPosBar;
            // Each row is saved before the next is read. An exception on a later row therefore
            // leaves SaveChanges already called for the earlier rows.
            newobject.SaveChanges();
          }
        }
      }
    }



    /// <summary>
     /// Пропись пользователей из SCV файла
     /// </summary>
     public void ImportEmployee(string sFileName, IObjectHolder objectHolder, AccountOptions accountOptions, bool doNotUpdateLoginForExistingUsers, INotificatable actionProgressNotificatable, ImportWizard importWizard)
     {
       // определяем имя файла
       string sFName;      //!Имя файла

       if (sFileName == null || sFileName.Length == 0)
       {
         using (OpenFileDialog dlg = new OpenFileDialog())
         {
           dlg.DefaultExt = ".csv";
           dlg.Filter = Resource.sFileMasks;
           dlg.CheckFileExists = true;

           if (dlg.ShowDialog() != DialogResult.OK)
             return;

           sFName = dlg.FileName;
         }
       }
       else
       {
         sFName = sFileName;
       }

       bool bUniqName = true;   //!Семантика имен полей таблицы

       // FileShare.ReadWrite lets the file open even while another process holds it open for
       // writing.
       using (FileStream fs = new FileStream(sFName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
       {
         using (StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.Default))
         {
           int iItemCount;   //!всего объектов
           double dblStep = 0;   //!шаг прогрессбара загрузки
           double dblPosBar = 0;   //!текущ зн-е прогрессбара загрузки

           if (actionProgressNotificatable != null && streamReader.BaseStream.Length != 0)
           {
             actionProgressNotificatable.Description = Resource.sFileLoading;
             actionProgressNotificatable.Progress = 50;
           }

           string sField = streamReader.ReadToEnd();

           if (!streamReader.EndOfStream)
           {
             throw new ApplicationException(Resource.sCsvLoadErr);
           }

           // Trim drops leading and trailing whitespace, including blank trailing lines. One
           // newline is then appended, so the last record ends with exactly one line break before
           // parsing.
           string sNFields = sField.Trim();                   //удаляем последний символ, он остается после instel таблицы
           sNFields += System.Environment.NewLine;

           ArrayList alFields;       //!таблица записей
           ArrayList alField;        //!таблица полей
           int iCsvCount;            //!длина полей
           string[] sCsvNames;       //!Имена полей таблицы
           CsvItem[] arrControl;     //!набор контролов

           bUniqName = _ImportCSVData(bUniqName, sNFields, out alFields, out alField, out iCsvCount, out sCsvNames, out arrControl);



           iItemCount = _Progress(actionProgressNotificatable, ref dblStep, ref dblPosBar, alFields);


           // It receives all rows including the header, and it keeps the counters and the log that
           // are copied to the result page below.
           ImportedUserInfo importedUserInfo = new ImportedUserInfo(alFields, objectHolder.Session);


           // A header with no data rows is rejected here. A parse with no rows at all has already
           // thrown in _ImportCSVData when it read row 0.
           if (alFields.Count <= 1)
           {
             throw new ApplicationException(Resource.NoDataForImportInThisFile);
           }


           // обработка всех записей таблицы
           for (int objindex = 1; objindex < alFields.Count; objindex++)
           {
             alField = (ArrayList)alFields[objindex];

             // accountOptions and doNotUpdateLoginForExistingUsers are passed unchanged for every
             // row.
             importedUserInfo.CreateUser(alField, accountOptions, doNotUpdateLoginForExistingUsers);

             dblPosBar += dblStep;
             if (actionProgressNotificatable != null)
               actionProgressNotificatable.Progress = (int)dblPosBar;
           }


           // The result page is filled only when every row has gone through. An exception from
           // CreateUser skips these lines and the ClearInterfaceSession call.
           importWizard.ResultPage.FinishLog = importedUserInfo.CreatedAndUpdatedUsersLog;
           importWizard.ResultPage.CreatedUsersCount = importedUserInfo.CreatedUsersCount;
           importWizard.ResultPage.UpdatedUsersCount = importedUserInfo.UpdatedUsersCount;
           importWizard.ResultPage.NotCreatedAndNotUpdatedUsersCount = importedUserInfo.NotCreatedNotUpdatedUsersCount;

           importWizard.ResultPage.CreatedWithOutManagerCount = importedUserInfo.UsersWithOutManagerCount;
           importWizard.ResultPage.SetTextToLabel();

           importWizard.ResultPage.ShowButtonsWithLog = true;

           importedUserInfo.ClearInterfaceSession();
         }
       }
     }

    /// <summary>
    /// Вычисляет шаг инкремента прогресса загрузки в зависимости от выбранного IObjectHolder и поля таблицы
    /// </summary>
    private int _Progress(INotificatable actionProgressNotificatable, ref double step, ref double progress, ArrayList alFields)
    {
      int iItemCount = 0;

      // With no progress sink or no rows, the method returns 0 and leaves step and progress as the
      // caller set them.
      if (actionProgressNotificatable == null || alFields.Count < 1)
        return iItemCount;

      actionProgressNotificatable.Description = string.Format(Resource.sFileLoading2Srv, ApplicationServer.ProductName.Name); ;
      // The returned count is the number of objects already in the container, not the number of
      // rows.
      iItemCount = container.Count;

      // The header is included in the divisor. For example, 5 rows give a step of 20, so after the
      // 4 data rows the bar reads 80, not 100.
      step = 100 / (double)alFields.Count;
      progress = 0D;

      return iItemCount;
    }

    /// <summary>
    /// Разборка CSV массива, получение согласования имен полей таблицы с атрибутами
    /// </summary>
    private bool _ImportCSVData(bool bUniqName, string sField, out ArrayList alFields, out  ArrayList alField, out int iCsvCount, out string[] sCsvNames, out CsvItem[] arrControl)
    {
      alFields = new ArrayList();
      string sMessCSV = string.Empty;
      // cSep is static on the converter, so it is set right before each parse to make this
      // instance's separator apply.
      CsvConverters.cSep = cCsvSep;
      CsvConverters.CsvParser(sField, ref alFields, ref sMessCSV);
      // Any message from the parser aborts the import before any row is used.
      if (!string.IsNullOrEmpty(sMessCSV))
      {
        throw new ApplicationException(sMessCSV);
      }
      // An ArrayList with no rows makes this index throw ArgumentOutOfRangeException.
      alField = (ArrayList)alFields[0];                   //Первая строка - имена столбцов

      iCsvCount = alField.Count;
      sCsvNames = new string[iCsvCount];
      arrControl = new CsvItem[iCsvCount];

      for (int i = 0; i < iCsvCount; i++)
      {
        int iPos;
        // When a header cell contains a line break, only the text after the first break is used as
        // the column name.
        if ((iPos = ((string)alField[i]).IndexOf('\n')) == -1)
        {
          // имя столбца однострочное, оно может быть системным
          if (bUniqName)
          {
            bUniqName = false;        // изменяем семантику имен столбцов и 
            // The first single-line cell turns multi-line mode off for the whole header. If it is
            // not in column 0, i = -1 restarts the loop at 0 with the flag already false. For
            // example, headers "Title\nName" and "Age" give the names "Name" and "Age" and return
            // false.
            if (i > 0)              // перепроверяем на системность, если добрались не до первой ячейки
            {
              i = -1;
              continue;
            }
          }
          sCsvNames[i] = (string)alField[i];
        }
        else
        {
          // имя столбца многострочное, с системным именем такого не бывает
          sCsvNames[i] = ((string)alField[i]).Substring(iPos + 1);
        }
      }
      // Returns true only when every header cell contains a line break.
      return bUniqName;
    }
  }
}
