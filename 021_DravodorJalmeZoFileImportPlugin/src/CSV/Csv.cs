/*
 * Imports rows of a delimited text file either as new objects of a container's category or as user
 * accounts. The whole file is read into memory and split into rows. The cells of the first row
 * name the columns, and _PrepareImportData maps each column to an attribute of the category by
 * unique name or by display name. Import creates and saves one object per data row and converts
 * each mapped cell by the attribute's type code, while ImportEmployee passes each row to
 * ImportedUserInfo and reports its counts to the wizard's result page. Both spread the second half
 * of the progress bar over the data rows and stop early when the wizard is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dravodor.TemplateLibrary.CSV;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Collections;
using Dravodor.FUIS.ActionProgress;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV {
  /// <summary>
  /// Mapping for one column: the attribute name used to index the new object, and the attribute's
  /// tag, whose Type selects how the cell text is converted.
  /// </summary>
  public class CsvItem {
    public CsvItem() { sFName = string.Empty; }
    public CsvItem(string sName) { sFName = sName; }

    public string sFName;
    public DS.TPropertyTag tagType;
  }

  /// <summary>
  /// Type codes compared with a tag's Type in the switch in Import; a mapped column whose tag has
  /// any other code is skipped.
  /// </summary>
  class CsvImport {
    const short pdtSmallInteger = 2;
    const short pdtInteger = 3;
    const short pdtDouble = 5;
    const short pdtDecimal = 6;
    const short pdtBoolean = 11;
    const short pdtString = 30;
    const short pdtUnicodeString = 31;
    const short pdtDateTime = 64;
    const short pdtBinary = 258;
    const short pdtOID = 3840;
    const short pdtMultivalueOID = 7936;

    /// <summary>
    /// Defaults to ';' and is copied into the static CsvConverters.cSep just before each parse.
    /// </summary>
    public char cCsvSep { get; set; }

    public CsvImport(IAttributeDescriptionHolder containerAttribute) {
      cCsvSep = ';';
      container = containerAttribute;
      // These attributes are kept out of the import. A column that resolves to one of them by
      // unique or display name stays unmapped.
      setForbiddenTags = new PropertyTagSet<DS.TPropertyTag>();

      setForbiddenTags.Add(PropertyTags.LockOwner, PropertyTags.LockOwner);
      setForbiddenTags.Add(PropertyTags.ObjectCreationTime, PropertyTags.ObjectCreationTime);
      setForbiddenTags.Add(PropertyTags.ObjectModificationTime, PropertyTags.ObjectModificationTime);
      setForbiddenTags.Add(PropertyTags.ObjectOID, PropertyTags.ObjectOID);
      setForbiddenTags.Add(PropertyTags.ObjectSize, PropertyTags.ObjectSize);
      setForbiddenTags.Add(PropertyTags.UnlockTime, PropertyTags.UnlockTime);
      setForbiddenTags.Add(AccessControlPropertyTags.ObjectOwnerOID, AccessControlPropertyTags.ObjectOwnerOID);
      setForbiddenTags.Add(AccessControlPropertyTags.ParentObjectOID, AccessControlPropertyTags.ParentObjectOID);
    }

    /// <summary>
    /// Tries a plain parse first, then retries after removing spaces and non-breaking spaces, so "1
    /// 234" or "1\xA0234" becomes 1234.
    /// </summary>
    bool _TryParseInt(string stringValue, out int parsedValue) {
      parsedValue = 0;

      if (Int32.TryParse(stringValue, out parsedValue)) {
        return true;
      }

      stringValue = stringValue.Replace('\xA0', ' ');
      
      return Int32.TryParse(stringValue.Replace(" ", ""), out parsedValue);
    }

    /// <summary>
    /// Reads and parses the file and fills arrControl, one entry per column, null where the column
    /// maps to no allowed attribute; returns the header's column count.
    /// </summary>
    int _PrepareImportData(string fileName, IObjectHolder ObjectHolder, INotificatable actionProgressNotificatable,
                           out ArrayList alFields, out CsvItem[] arrControl, out ICategoryDescriptionHolder catDescr) {
      if (string.IsNullOrWhiteSpace(fileName)) {
        throw new ArgumentException("fileName");
      }

      string sField;
      using (var fileStream = new StreamReader(fileName, Encoding.Default)) {
        // Marks the file load as the first 50 percent of the progress, and only when the file is
        // not empty.
        if (actionProgressNotificatable != null && fileStream.BaseStream.Length != 0) {
          actionProgressNotificatable.Description = Resource.sFileLoading;
          actionProgressNotificatable.Progress = 0.5 * 100;
        }

        sField = fileStream.ReadToEnd();
        // After ReadToEnd the reader must be at the end; anything else is reported as a load
        // error.
        if (!fileStream.EndOfStream) {
          throw new ApplicationException(Resource.sCsvLoadErr);
        }

        // Removes surrounding whitespace, including trailing blank lines, so the text ends with
        // exactly one line break after the last record.
        sField = sField.Trim() + Environment.NewLine;
      }

      int improttedCount;
      string[] arrCsvNames;
      string[] arrUniqNames;

      _ImportCSVData(sField, out alFields, out improttedCount, out arrCsvNames, out arrUniqNames, out arrControl);
      
      catDescr = container.ContainedCategory;
      if (catDescr == null) {
        throw new ApplicationException("catDescr ContainedCategory==null");
      }

      var attributes = catDescr.Attributes;

      // Case-insensitive lookup by display name; if several attributes share a display name, the
      // last one wins, and attributes with blank display names are left out.
      var displayAttributes = new Dictionary<string, IAttributeDescriptionHolder>(StringComparer.CurrentCultureIgnoreCase);
      foreach (var attr in attributes) {
        if (attr == null || string.IsNullOrWhiteSpace(attr.DisplayName)) {
          continue;
        }
        
        displayAttributes[attr.DisplayName] = attr;
      }

      // Unique name (the second part of the heading) takes precedence; the display name (first
      // part) is tried only when no unique name is given or it matches no attribute.
      for (int i = 0; i < arrUniqNames.Length; i++) {
        bool found = false;
        string sUniqName = arrUniqNames[i];

        if (!string.IsNullOrWhiteSpace(sUniqName)) {
          IAttributeDescriptionHolder attrId = catDescr[sUniqName];
          if (attrId != null) {
            if (setForbiddenTags.ContainsKey(attrId.Tag)) {
              // Skips the display-name fallback as well, so a column whose unique name hits a
              // forbidden tag stays unmapped.
              continue;
            }

            var c = new CsvItem(attrId.Name);
            c.sFName = attrId.Name;
            c.tagType = attrId.Tag;
            arrControl[i] = c;
            found = true;
          }
        }

        IAttributeDescriptionHolder dependAttributeDesc;
        if (!found && displayAttributes.TryGetValue(arrCsvNames[i], out dependAttributeDesc) &&
            !setForbiddenTags.ContainsKey(dependAttributeDesc.Tag)) {
          var c = new CsvItem(dependAttributeDesc.Name);
          c.sFName = dependAttributeDesc.Name;
          c.tagType = dependAttributeDesc.Tag;
          arrControl[i] = c;
        }
      
      }

      return improttedCount;
    }

    public void Import(string fileName, IObjectHolder objectHolder, INotificatable actionProgressNotificatable,
                       ImportWizard importWizard) {
      importWizard.ResultPage.ShowButtonsWithLog = false;
      ArrayList alFields;
      CsvItem[] arrControl;
      ICategoryDescriptionHolder catDescr;
      _PrepareImportData(fileName, objectHolder, actionProgressNotificatable, out alFields,
                         out arrControl, out catDescr);

      // With 11 rows (header plus 10), each row adds 50 / 10 = 5, moving progress from 55 to 100;
      // Max keeps the divisor at 1 when only the header exists.
      double rowProgress = 0.5 * 100 / Math.Max(alFields.Count - 1, 1);
      double progresValue = 0.5 * 100;

      var displayedDictionary = new DictionaryFieldsImporter(objectHolder.Session, catDescr);
      // Row 0 is the heading, so data starts at 1.
      for (int i = 1; i < alFields.Count; i++) {
        if (importWizard.Cancelled) {
          break;
        }

        ArrayList alValues = ((ArrayList)alFields[i]);

        // One new object per data row; it is saved only after all of its mapped columns have been
        // assigned.
        IObjectHolder oh = objectHolder.CreateObject(container, catDescr);

        for (int colIndex = 0; colIndex < arrControl.Length; colIndex++) {
          var tagControl = arrControl[colIndex];
          if (tagControl == null) {
            continue;
          }
          
          string sName = tagControl.sFName;
          // The attribute's type code picks the parse below; a cell that fails to parse or is
          // empty leaves that property unset for this row, and the row is still saved.
          short pType = tagControl.tagType.Type;

          switch (pType) {
            case pdtString:
            case pdtUnicodeString: {
              string val = (string)alValues[colIndex];

              if (string.IsNullOrEmpty(val)) {
                break;
              }

              oh[sName].Value = val;

              break;
            }

            case pdtDateTime: {
              DateTime val;
              // Parses using the current culture's date and number formats, as do the other
              // TryParse calls below.
              if (!DateTime.TryParse((string)alValues[colIndex], out val)) {
                break;
              }

              oh[sName].Value = val;

              break;
            }            

            case pdtBoolean: {
              bool val;
              if (!Boolean.TryParse((string)alValues[colIndex], out val)) {
                break;
              }

              oh[sName].Value = val;

              break;
            }

            case pdtInteger: {
              string val = (string)alValues[colIndex];
              int x;
              if (!_TryParseInt(val, out x)) {
                break;
              }

              oh[sName].Value = x;

              break;
            }

            case pdtDecimal: {
              decimal val;
              if (!decimal.TryParse((string)alValues[colIndex], out val)) {
                break;
              }

              oh[sName].Value = val;

              break;
            }

            case pdtDouble: {
              double val;
              if (!double.TryParse((string)alValues[colIndex], out val)) {
                break;
              }

              oh[sName].Value = val;

              break;
            }
            
            case pdtSmallInteger: {
              short val;
              if (!short.TryParse((string)alValues[colIndex], out val)) {
                break;
              }

              oh[sName].Value = val;

              break;
            }
            
            case pdtOID: {
              string inValue = (string)alValues[colIndex];
              // The cell text is resolved to an object reference through the dictionary importer;
              // an empty or unspecified result means no match, and the property is left unset.
              DS.OID oidValue = displayedDictionary.GetRecord(tagControl.tagType, inValue);

              if (DS.OIDExtensions.IsEmptyOrUnspecified(oidValue)) {
                break;
              }

              oh[sName].Value = oidValue;

              break;
            }
            
            case pdtBinary: {
              try {
                var val = (string)alValues[colIndex];
                if (!string.IsNullOrEmpty(val)) {
                  // Stores the cell text itself as UTF-8 bytes.
                  oh[sName].BinaryValue = Encoding.UTF8.GetBytes(val);
                }
              } catch {}

              break;
            }
            
            case pdtMultivalueOID: {
              string inMembersString = (string)alValues[colIndex];
              // The whole cell is handed to GetRecords for the attribute's tag; a null result
              // leaves the property unset.
              var members = displayedDictionary.GetRecords(tagControl.tagType, inMembersString);
              
              if (members != null) {
                oh[sName].Value = members;
              }

              break;
            }
          }
        }

        progresValue += rowProgress;
        if (actionProgressNotificatable != null) {
          actionProgressNotificatable.Progress = (int)progresValue;
        }
        oh.SaveChanges();
      }
    }

    /// <summary>
    /// Uses the same file preparation but delegates each row to ImportedUserInfo, passing the
    /// account flags and the login-update choice on to it.
    /// </summary>
    public void ImportEmployee(string fileName, IObjectHolder objectHolder,
                               AccountOptions accountOptions, bool doNotUpdateLoginForExistingUsers,
                               INotificatable actionProgressNotificatable, ImportWizard importWizard) {
      ArrayList alFields;
      CsvItem[] arrControl;
      ICategoryDescriptionHolder catDescr;
      _PrepareImportData(fileName, objectHolder, actionProgressNotificatable, out alFields,
                         out arrControl, out catDescr);

      int rows = alFields.Count;
      // A file holding only the heading, or nothing, is rejected here, which also keeps the
      // divisor below at 1 or more.
      if (rows <= 1) {
        throw new ApplicationException(Resource.NoDataForImportInThisFile);
      }

      double rowProgress = 0.5 * 100 / (rows - 1);
      double progressValue = 0.5 * 100;

      // Receives all rows, heading included, and is disposed after the counts and log have been
      // copied to the result page.
      using (var importedUserInfo = new ImportedUserInfo(alFields, objectHolder.Session)) {
        for (int i = 1; i < rows; i++) {
          if (importWizard.Cancelled) {
            break;
          }

          ArrayList alValues = ((ArrayList)alFields[i]);
        
          importedUserInfo.CreateUser(alValues, accountOptions, doNotUpdateLoginForExistingUsers);

          progressValue += rowProgress;
          if (actionProgressNotificatable != null) {
            actionProgressNotificatable.Progress = (int)progressValue;
          }
        }

        importWizard.ResultPage.FinishLog = importedUserInfo.CreatedAndUpdatedUsersLog;
        importWizard.ResultPage.CreatedUsersCount = importedUserInfo.CreatedUsersCount;
        importWizard.ResultPage.UpdatedUsersCount = importedUserInfo.UpdatedUsersCount;
        importWizard.ResultPage.NotCreatedAndNotUpdatedUsersCount =
          importedUserInfo.NotCreatedNotUpdatedUsersCount;
        importWizard.ResultPage.CreatedWithOutManagerCount = importedUserInfo.UsersWithOutManagerCount;
        importWizard.ResultPage.SetTextToLabel();
        importWizard.ResultPage.ShowButtonsWithLog = true;
      }
    }

    /// <summary>
    /// Parses the text into alFields, a list of rows, each an ArrayList of cell strings, and splits
    /// every heading cell into display and unique names.
    /// </summary>
    void _ImportCSVData(string sField, out ArrayList alFields, out int iCsvCount,
                               out string[] sCsvNames, out string[] uniqNames, out CsvItem[] arrControl) {
      alFields = new ArrayList();
      string sErrorText = string.Empty;
      // The separator is static state on CsvConverters, so it is set immediately before each
      // parse.
      CsvConverters.cSep = cCsvSep;
      CsvConverters.CsvParser(sField, ref alFields, ref sErrorText);
      if (!string.IsNullOrEmpty(sErrorText)) {
        throw new ApplicationException(sErrorText);
      }

      // The first parsed row must be the heading.
      var heading = (ArrayList) alFields[0];

      iCsvCount = heading.Count;
      sCsvNames = new string[iCsvCount];
      uniqNames = new string[iCsvCount];

      arrControl = new CsvItem[iCsvCount];
      for (int i = 0; i < iCsvCount; i++) {
        // A heading cell may hold two parts split by a line break: "Last name\nLastName" gives the
        // display name "Last name" and the unique name "LastName". A single part leaves the unique
        // name null.
        string[] headingElements = ((string) heading[i]).Split('\n');

        if (headingElements.Length == 1) {
          sCsvNames[i] = headingElements[0];
        } else if (headingElements.Length == 2) {
          sCsvNames[i] = headingElements[0];
          uniqNames[i] = headingElements[1];
        } else {
          throw new ApplicationException("Found more than one caret symbol in headings");
        }
      }
    }

    /// <summary>
    /// Filled in the constructor with each tag as both key and value; only ContainsKey is used
    /// against it.
    /// </summary>
    PropertyTagSet<DS.TPropertyTag> setForbiddenTags;
    /// <summary>
    /// Supplies ContainedCategory as the target category and is passed to CreateObject for every
    /// new object.
    /// </summary>
    IAttributeDescriptionHolder container = null;
  }
}
