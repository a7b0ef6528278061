/*
 * Pulls a document's signature archive from the service and adds to a local file every downloaded
 * signature it does not already hold. ArchiveParser extracts the archive into a fresh temp folder.
 * Each existing signature record of the file, found through _GetSignatureRecords, is compared with
 * every downloaded file by _CompareSignature, first byte for byte and then by first digest. Files
 * left unmatched get a signer name from the Digital signature module and a new record through
 * DigitalSignatureCreator, and the temp folder is removed at the end with errors ignored.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using System;
  using DS;
  using System.Collections.Generic;
  using System.IO;
  using Dravodor.JalmeZo.ApplicationServer;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
  using Dravodor.TemplateLibrary;
  using Dravodor.TemplateLibrary.IO;
  using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign;
  using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi;

  internal class SignatureManager
  {
    private ISession _Session;
    private IWebRequestFactory _WebReqFactoryForSendAndDownload;
    #region Конструкторы
    public SignatureManager(ISession session, IWebRequestFactory webReqFactoryForSendAndDownload)
    {
      _Session = session;
      _WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload;
    }
    #endregion

    #region Методы
    /// <summary>
    /// docID identifies the document on the service; fileOID is the local file whose signature
    /// children are read and extended; documentOID is used only in trace messages.
    /// </summary>
    public void UpdateDigitalSignatures(DS.OID documentOID, string url, string token, string docID, DS.OID fileOID)
    {
      // Every call extracts into its own new temp folder.
      string tempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "Vchasno");
      ArchiveParser archiveParser = new ArchiveParser(_WebReqFactoryForSendAndDownload, url, token, docID, tempFolder);
      try
      {
        archiveParser.Extract();
      }
      catch (Exception exception)
      {
        // When extraction fails the error is only traced and the method returns, so no signature
        // is added.
        TraceSources.Main.Instance.TraceError(exception.ToString());

        return;
      }
      
      var signatureFiles = Directory.GetFiles(archiveParser.SignsPath);

      if (signatureFiles != null && signatureFiles.Length > 0)
      {
        var filesToHandle = new List<string>();
        filesToHandle.AddRange(signatureFiles);

        // Keys are file paths, so two files with identical bytes still stay as two separate
        // entries.
        Dictionary<string, byte[]> uniqueSignatures = new Dictionary<string, byte[]>();
        foreach (string signatureFile in filesToHandle)
          uniqueSignatures[signatureFile] = File.ReadAllBytes(signatureFile);

        // Used as a set of indices into filesToHandle; the values are always null and only the
        // keys matter.
        var isWasEqual = new Dictionary<int, object>();
        var signRecsIDs = _GetSignatureRecords(fileOID);
        if (signRecsIDs != null && signRecsIDs.Length > 0)
        {
          var signRecsProps =
            _Session.ObjectDataManager.GetProperties(signRecsIDs, new DS.TPropertyTag[] { DigitalSignature.Attributes.Signature.Tag });
          // Comparison runs only when one property row came back per record, so index i lines up
          // in both arrays; otherwise no file is marked and every downloaded signature is added as
          // new.
          if (signRecsProps != null && signRecsProps.Length == signRecsIDs.Length)
          {
            for (int i = 0; i < signRecsIDs.Length; i++)
            {
              // Only the first property of each row is checked, and it must carry the Signature
              // tag.
              if (signRecsProps != null && signRecsProps.Length > 0 &&
                  DS.TPropertyTagExtensions.IsEquals(signRecsProps[i][0].PropertyTag, DigitalSignature.Attributes.Signature.Tag))
              {
                var signBody = signRecsProps[i][0].Value.GetbinVal();
                // The loop stops at the first matching file, so each stored record marks at most
                // one file. Example: records R0 and R1 with files F0, F1 and F2; R0 matches F2 and
                // R1 matches F0, so F0 and F2 are skipped and only F1 becomes a new record.
                for (int signIndex = 0; signIndex < filesToHandle.Count; signIndex++)
                {
                  string nextFile = filesToHandle[signIndex];
                  var nextSignatureBody = uniqueSignatures[nextFile];
                  if (_CompareSignature(signBody, nextSignatureBody, documentOID, fileOID, signRecsIDs[i]))
                  {
                    isWasEqual[signIndex] = null; // равна одна из уже существующих подписей, запись в таблицу не делаем для нее.
                    break;
                  }
                }
              }
            }
          }
        }


        #region Добавление уникальных подписей
        for (int signNumber = 0; signNumber < filesToHandle.Count; signNumber++)
        {
          if (!isWasEqual.ContainsKey(signNumber))
          {
            string signerName = null;

            // A fresh interface is taken for every file and disposed by the using block.
            using (ISignatureUserProperties signatureProperties = (ISignatureUserProperties)_Session.ExternalModulesManager.GetExternalModuleInterface("Digital signature", typeof(ISignatureUserProperties).FullName))
            {
              try
              {
                // The overload with true is tried first. On any exception the call is repeated
                // without it, and if that also throws, the error leaves the method and the
                // remaining files are not added.
                signerName = signatureProperties.GetUserNameFromSignature(filesToHandle[signNumber], true);
              }
              catch (Exception)
              {
                signerName = signatureProperties.GetUserNameFromSignature(filesToHandle[signNumber]);
              }
            }

            // The record gets the file's display name, the signature file name, the signer name
            // and the signature bytes read from disk a second time.
            DigitalSignatureCreator signatureCreator = new DigitalSignatureCreator(_Session, fileOID, _Session.ObjectDataManager.GetObjectDisplayName(fileOID),
                                                                                   Path.GetFileName(filesToHandle[signNumber]), signerName, File.ReadAllBytes(filesToHandle[signNumber]));
            signatureCreator.CreateSignatureRecordForUser();
          }
        }
        #endregion
      }
      #region Удаление временной папки
      try
      {
        // A recursive delete whose failure is ignored, so leftover temp files never fail the
        // update.
        Directory.Delete(tempFolder, true);
      }
      catch
      {
        // ignored
      }
      #endregion
    }
    
    /// <summary>
    /// Сравнить сигнатуры
    /// </summary>
    /// <param name="signBody">подпись</param>
    /// <param name="signBodyOther">другая подпись</param>
    /// <param name="documentOID">Документ</param>
    /// <param name="fileOID">Файл</param>
    /// <param name="signRecsID">Запись подписи</param>
    /// <returns>Результат сравнения</returns>
    private bool _CompareSignature(byte[] signBody, byte[] signBodyOther, DS.OID documentOID, DS.OID fileOID, DS.OID signRecsID)
    {
      // Identical bytes count as a match without parsing either signature.
      if (Arrays.Equals(signBody, signBodyOther))
        return true;

      var sig = new SplitMultiSignatures();
      // Both bodies are parsed in Person mode and only the first digest of each is compared, so
      // two containers whose first digests agree count as equal even if their later signatures
      // differ.
      sig.Load(signBody, UserSignerReaderMode.Person);
      var digests = sig.GetDigests();

      if (digests == null || digests.Length == 0)
      {
        // The stored body is logged as Base64 so a record that cannot be parsed can be inspected
        // from the trace.
        TraceSources.Main.Instance.TraceError(String.Format("DocumentOID: '{0}', fileOID: '{1}', signRecID: '{2}'. _CompareSignature signBody not parsed: {3}", DS.OIDExtensions.ToStringRepresentation(documentOID), DS.OIDExtensions.ToStringRepresentation(fileOID), DS.OIDExtensions.ToStringRepresentation(signRecsID), _GetSignatureAsB64(signBody)));
        return false;
      }
      var digest1 = digests[0];

      var sigOther = new SplitMultiSignatures();
      sigOther.Load(signBodyOther, UserSignerReaderMode.Person);
      var digestsOther = sigOther.GetDigests();
      if (digestsOther == null || digestsOther.Length == 0)
      {
        TraceSources.Main.Instance.TraceError("_CompareSignature signBodyOther not parsed: " + _GetSignatureAsB64(signBodyOther));
        return false;
      }
      if (digestsOther[0].CompareTo(digest1))
        return true;
      return false;
    }

    /// <summary>
    /// Returns an empty string for a null or empty array.
    /// </summary>
    private string _GetSignatureAsB64(byte[] signBody)
    {
      var strBy64 = string.Empty;
      if (signBody != null && signBody.Length > 0)
      {
        strBy64 = Convert.ToBase64String(signBody);
      }
      return strBy64;
    }

    /// <summary>
    /// Получить ИД всех записей цифровых подписей документа
    /// </summary>
    /// <param name="fileID">ИД файла</param>
    /// <returns>Ид записей подписи</returns>
    private DS.OID[] _GetSignatureRecords(DS.OID fileID)
    {
      // Returns the child record IDs of fileID under the DigitalSignatures attribute; these are
      // the records compared in UpdateDigitalSignatures.
      return _Session.ObjectDataManager.GetChildren(new[] { fileID }, new[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, new DS.TableRestriction());
    }
    #endregion
  }
}
