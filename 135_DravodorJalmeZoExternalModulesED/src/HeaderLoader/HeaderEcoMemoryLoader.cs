using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Security.Cryptography;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.HeaderLoader
{
  /// <summary>
  ///Данные о файле
  /// </summary>
  public class FileNodeInfo
  {
    #region Properties

    /// <summary>
    /// Порядковый номер документа в модуле "Мед
    /// </summary>
    public string IDNumber
    {
      get;
      set;
    }


    /// <summary>
    /// Имя файла без пути
    /// </summary>
    public string FileName
    {
      get;
      set;
    }

    /// <summary>
    /// Описание файла
    /// </summary>
    public string Description
    {
      get;
      set;
    }

    /// <summary>
    /// Полное имя извлеченного файла
    /// </summary>
    public string FullFileName
    {
      get;set;
    }

    /// <summary>
    /// Время модификации файла на исходном сервере
    /// </summary>
    public DateTime ModificationTimeOriginal
    {
      get;set;
    }

    #endregion
  }



  /// <summary>
  /// Доступ к пакету "Эко Память"
  /// </summary>
  public class HeaderEcoMemoryLoader
  {
    #region Constants
    /// <summary>
    /// Имя узла, с которым связаны файлы.
    /// </summary>
    public const string DOCTRANSFER_NODE = "DocTransfer";
    /// <summary>
    /// Атрибут узла DocTransfer - имя файла.
    /// </summary>
    public const string ATTRIB_FILE_NAME = "file_name";
    /// <summary>
    /// Атрибут узла DocTransfer - описание файла.
    /// </summary>
    public const string ATTRIB_FILE_DESCRIPTION = "description";
    /// <summary>
    /// Атрибут узла DocTransfer - порядковый номер документа в модуле Эко Память.
    /// </summary>
    public const string ATTRIB_ID_NUMBER = "idnumber";
    
    /// <summary>
    /// Атрибут узла DocTransfer - время модификации на сервере отправителе.
    /// </summary>
    public const string ATTRIB_TIME_ORIGINAL = "time_original";
    /// <summary>
    /// Суффикс для результирующего файла XML.
    /// </summary>
    public const string PROCESSED_NAME = ".processed.xml";
    /// <summary>
    /// Суффикс для последовательных файлов.
    /// </summary>
    public const string BASE64_FILE_NAME_SUFFIX = ".base64";

    /// <summary>
    /// Размер буфера при чтении больших XML.
    /// </summary>
    public const int XML_READ_CHUNK_SIZE = 65536*8;

    /// <summary>
    /// Размер буфера при конвертации в Base64
    /// </summary>
    public const int BASE64_CONVERT_CHUNK_SIZE = 65536*8;

    #endregion


    #region Fields
    /// <summary>
    /// Имя исходного xml-файла.
    /// </summary>
    string _SourceXMLFileName;

    /// <summary>
    /// Сопоставление имен файлов и полных имен.
    /// </summary>
    private Dictionary<string, string> _FileNameToFullPath = new Dictionary<string, string>();

    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="sourceXmlFileName">Имя исходного xml-файла.</param>
    public HeaderEcoMemoryLoader(string sourceXmlFileName)
    {
      _SourceXMLFileName = sourceXmlFileName;
    }
    #endregion


    #region Properties


    /// <summary>
    /// Не извлекать файлы из пакета.
    /// </summary>
    public bool DontExtractFiles
    {
      get;
      set;
    }

    /// <summary>
    /// Папка для результирующий файлов после обработки, если null то берзется из _SourceXMLFileName.
    /// </summary>
    public string ResultFilesFolder
    {
      get;
      set;
    }

    /// <summary>
    /// полное имя результирзующего файла после обработки.
    /// </summary>
    public string ResultXMLFileName
    {
      get;
      private set;
    }


    /// <summary>
    /// Информация об извлеченных файлах.
    /// </summary>
    public FileNodeInfo[] ResultFiles
    {
      get;
      private set;
    }

    /// <summary>
    /// Загружать файлы по-одному, каждый раз заново ища файл для каждой ноды
    /// </summary>
    public bool UploadFilesFromDiskMode
    { 
      get;
      set;
    }
    #endregion

    #region AddFilePathInfo

    /// <summary>
    /// Добавить инфо о файле.
    /// </summary>
    /// <param name="fileNameFull">Инфо о файле.</param>
    public void AddFilePathInfo(string fileNameFull)
    {
      var fileName = Path.GetFileName(fileNameFull);
      // Keyed by bare file name, so a later path with the same name replaces the earlier one;
      // _UploadFileFromDisk checks it only when the file is absent from the source folder.
      _FileNameToFullPath[fileName] = fileNameFull;
    }
    #endregion


    #region Process

    /// <summary>
    /// Выполнить обработку.
    /// </summary>
    public void Process()
    {

        // The processed copy always goes next to the source; ResultFilesFolder changes only where
        // extracted files go. For example, in\pack.xml becomes in\pack.processed.xml.
        string sourceDir = Path.GetDirectoryName(_SourceXMLFileName);
        string resultFileNameName = Path.GetFileNameWithoutExtension(_SourceXMLFileName)
            + PROCESSED_NAME;

        ResultXMLFileName = Path.Combine(sourceDir,resultFileNameName);
        List<FileNodeInfo> resultFiles = new List<FileNodeInfo>();
        // The reader is forward-only, so large packets are never loaded whole into memory.
        using (var sourceStream = File.OpenRead(_SourceXMLFileName))
        using (var reader = XmlReader.Create(sourceStream))
        {
          var currentNode = (String)null;
          var currentFileInfo = (FileNodeInfo)null;
          using (var resultStream = File.Create(ResultXMLFileName))
          {
            using (var writer = XmlWriter.Create(resultStream))
            {
              while (reader.Read())
              {

                switch (reader.NodeType)
                {
                  // currentNode tracks the last start tag, so Text inside any DocTransfer is taken
                  // as file content.
                  case XmlNodeType.Element:
                    //Копирование элемента.
                    currentFileInfo = null;
                    currentNode = reader.Name;
                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);

                    var loadFileInfo = currentNode == DOCTRANSFER_NODE;
                    // Attributes must be copied before any content is written, and _CopyAttributes
                    // ends by moving the reader back to the element, which IsEmptyElement below
                    // depends on.
                    currentFileInfo = _CopyAttributes(reader, writer, loadFileInfo);

                    // An empty element has no EndElement node, so it is closed here.
                    if (reader.IsEmptyElement)
                    {
                      //переналивка файла для ноды
                      if (loadFileInfo && UploadFilesFromDiskMode)
                        _UploadFileFromDisk(sourceDir, currentFileInfo.FileName, writer);
                      
                      writer.WriteEndElement();

                    }
                    break;
                  case XmlNodeType.EndElement:
                    //Копирование закрытия элемента.
                    writer.WriteEndElement();
                    break;

                  case XmlNodeType.Text:
                    if (currentNode != DOCTRANSFER_NODE)
                    {
                      //Если не файл, копировать содержимое.
                      string textValue = reader.Value;
                      writer.WriteString(textValue);
                    }
                    else
                    {
                      //извлечь содержимое
                      if (currentFileInfo == null)
                        throw new ApplicationException("currentFileInfo == null");

                      // With DontExtractFiles set, the base64 text is dropped from the copy and
                      // the element stays open until its own EndElement.
                      if (!DontExtractFiles)
                      {
                        var destDir = (string.IsNullOrEmpty(ResultFilesFolder))
                            ? sourceDir : ResultFilesFolder;
                        // ReadContentAsBase64 consumes the text and also moves past the
                        // DocTransfer end tag, so that tag never reaches the EndElement case and
                        // is closed explicitly on the next line.
                        _SaveFileContentToDisk(reader, currentFileInfo, destDir, resultFiles);
                        writer.WriteEndElement(); //Close DocTransfer node
                      }
                    }
                    break;
                  case XmlNodeType.CDATA:
                    if (currentNode != DOCTRANSFER_NODE)
                      writer.WriteCData(reader.Value);
                    break;
                  // These nodes are dropped from the copy, including comments, whitespace
                  // and the XML declaration.
                  case XmlNodeType.None:
                  case XmlNodeType.Attribute:
                  case XmlNodeType.EntityReference:
                  case XmlNodeType.Entity:
                  case XmlNodeType.ProcessingInstruction:
                  case XmlNodeType.Comment:
                  case XmlNodeType.Document:
                  case XmlNodeType.DocumentType:
                  case XmlNodeType.DocumentFragment:
                  case XmlNodeType.Notation:
                  case XmlNodeType.Whitespace:
                  case XmlNodeType.SignificantWhitespace:
                  case XmlNodeType.EndEntity:
                  case XmlNodeType.XmlDeclaration:
                    break;
                  default:
                    throw new ApplicationException(string.Format("Unknown node type: {0}"
                        , reader.NodeType));
                }
              }

            }
            resultStream.Flush();
          }

        }
      
      // Empty extraction leaves ResultFiles null, never an empty array.
      ResultFiles = null;
      if (resultFiles.Count > 0)
      {
        ResultFiles = resultFiles.ToArray();
      }

    }

    /// <summary>
    /// Сохранить изъятое содержимое файла на диске.
    /// </summary>
    /// <param name="reader">XML модуль чтения.</param>
    /// <param name="currentFileInfo">Информация о файле.</param>
    /// <param name="dir">Папка для извлечения файлов.</param>
    /// <param name="resultFiles">Список для оповещения об извлечении.</param>
    private void _SaveFileContentToDisk(XmlReader reader, FileNodeInfo currentFileInfo
        , string dir, List<FileNodeInfo> resultFiles)
    {
      // Falls back to the description when file_name is absent; if both are absent, Path.Combine
      // throws on null.
      var fileName = currentFileInfo.FileName;
      if (fileName == null)
        fileName = currentFileInfo.Description;

      // Duplicate names in one packet overwrite the earlier file, since File.Create truncates.
      var fileNameOutput = Path.Combine(dir, fileName);

      using (var fs = File.Create(fileNameOutput))
      {

        var buffer = new byte[XML_READ_CHUNK_SIZE];

        int count = 1;
        while (count > 0)
        {
          // Returns 0 once the text content is used up, which ends the loop.
          count = reader.ReadContentAsBase64(buffer, 0, XML_READ_CHUNK_SIZE);
          if (count > 0)
          {
            fs.Write(buffer, 0, count);
          }
        }
        fs.Flush();
      }

      // time_original is applied only when it parsed; MinValue marks it as absent.
      if (currentFileInfo.ModificationTimeOriginal != DateTime.MinValue)
        File.SetLastWriteTime(fileNameOutput, currentFileInfo.ModificationTimeOriginal);

      currentFileInfo.FullFileName = fileNameOutput;
      resultFiles.Add(currentFileInfo);

    }


    /// <summary>
    /// Переналить файл из файловой системы.
    /// </summary>
    /// <param name="folder">Папка с файлами.</param>
    /// <param name="fileName">Имя файла.</param>
    /// <param name="writer">XML модуль записи</param>
    private void _UploadFileFromDisk(string folder, string fileName, XmlWriter writer)
    {
      // Looks in the packet folder first, then in the paths registered through AddFilePathInfo.
      var fileNameChecked = Path.Combine(folder, fileName);
      if (!File.Exists(fileNameChecked))
      {
        string fileNameAltFull;
        if (!_FileNameToFullPath.TryGetValue(fileName, out fileNameAltFull))
        {
          throw new ApplicationException(fileName + " not found in folder "
              + folder + ", and not found in _FileNameToFullPath");
        }
        if (!File.Exists(fileNameAltFull))
          throw new ApplicationException("fileNameAltFull:" + fileNameAltFull + " not found");
        else
          fileNameChecked = fileNameAltFull;
      }

      using (var fs = new FileStream(fileNameChecked, FileMode.Open, FileAccess.Read))
      {
        int count;
        var buffer = new byte[XML_READ_CHUNK_SIZE];
        do
        {
          count = fs.Read(buffer, 0, XML_READ_CHUNK_SIZE);
          if (count > 0)
          {
            // Bytes are written as base64 element text, matching what _SaveFileContentToDisk
            // decodes.
            writer.WriteBase64(buffer, 0, count);
          }
        } while (count > 0);
      }
    }

    /// <summary>
    /// Заполнить свойства файлов PreloadedFileName в сообщении
    /// </summary>
    /// <param name="docMsg">Сообщение</param>
    public void FillPreloadedFiles(Header docMsg)
    {
      if (docMsg == null)
        throw new ArgumentNullException("docMsg");

      if (ResultFiles == null || ResultFiles.Length == 0)
        return;

      Dictionary<string, FileNodeInfo> idNumberToInfo = new Dictionary<string, FileNodeInfo>();
      foreach (var info in ResultFiles)
      {
        // Files with the same IDNumber keep only the last one; a null IDNumber throws here.
        idNumberToInfo[info.IDNumber] = info;
      }

      var doc = docMsg.Document;
      if (doc == null)
        return;
      var trans = doc.DocTransfer;
      if (trans == null || trans.Length == 0)
        return;

      foreach (var node in trans)
      {
        FileNodeInfo info;
        if (idNumberToInfo.TryGetValue(node.idnumber, out info))
        {
          var fileName = info.FullFileName;
          node.PreloadedFileName = fileName;
        }
      }

    }

    /// <summary>
    /// Копировать атрибуты элемента XML
    /// </summary>
    /// <param name="reader">Исходный модуль чтения.</param>
    /// <param name="writer">Модуль записи результата.</param>
    /// <param name="loadFileInfo">содержит ли элемент информацию о файле</param>
    private FileNodeInfo _CopyAttributes(XmlReader reader, XmlWriter writer, bool loadFileInfo)
    {
      FileNodeInfo fileInfo = null;
      // Every attribute is copied unchanged; for DocTransfer the known ones also fill
      // FileNodeInfo, and the file and description values have invalid file name characters
      // removed.
      for (int attrIndex = 0; attrIndex < reader.AttributeCount; attrIndex++)
      {
        reader.MoveToAttribute(attrIndex);
        string name = reader.Name;
        string value = reader.Value;
        if (loadFileInfo)
        {
          if (fileInfo == null)
            fileInfo = new FileNodeInfo();
          if (name == ATTRIB_FILE_NAME)
            fileInfo.FileName = Dravodor.TemplateLibrary.IO.InvalidFileNameCharsRemover.RemoveInvalidFileNameCharacters(value);
          if (name == ATTRIB_FILE_DESCRIPTION)
            fileInfo.Description = Dravodor.TemplateLibrary.IO.InvalidFileNameCharsRemover.RemoveInvalidFileNameCharacters(value);
          if (name == ATTRIB_ID_NUMBER)
            fileInfo.IDNumber = value;
        
          // A time_original that does not parse is ignored, leaving ModificationTimeOriginal at
          // MinValue.
          if (name == ATTRIB_TIME_ORIGINAL && !string.IsNullOrEmpty(value))
          { 
            try
            {
              // Read as UTC, so a value such as 2020-01-01T10:00:00+03:00 is stored as 07:00 UTC.
              var pubTime = System.Xml.XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
              fileInfo.ModificationTimeOriginal = pubTime;
            }
            catch (Exception )
            { 
              
            }
          }
        }


        writer.WriteAttributeString(reader.Prefix, reader.LocalName, reader.NamespaceURI, value);
      }
      // Returns the reader to the element so IsEmptyElement and the next Read work from the
      // element node.
      reader.MoveToElement();
      return fileInfo;
    }

    /// <summary>
    /// Перевести файл в формат Base64
    /// </summary>
    /// <param name="inputFilePath">Имя исходного файла.</param>
    /// <param name="outputFilePath">Имя результирующего файла.</param>
    private void _ConvertToBase64(string inputFilePath, string outputFilePath)
    {
      using (var fsInput = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read))
      using (var fsOutput = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write))
      using (var transf = new ToBase64Transform())
      {

        int count;
        var buffer = new byte[BASE64_CONVERT_CHUNK_SIZE];
        // Disposing the CryptoStream flushes the final block, so the padded tail of the output is
        // written before fsOutput closes.
        using (var cs = new CryptoStream(fsOutput, transf, CryptoStreamMode.Write))
        {
          do
          {
            count = fsInput.Read(buffer, 0, BASE64_CONVERT_CHUNK_SIZE);
            if (count > 0)
            {
              cs.Write(buffer, 0, count);
            }
          } while (count > 0);
        }

      }
    }

    /// <summary>
    /// Перевести файл из формата Base64
    /// </summary>
    /// <param name="inputFilePath">Имя исходного файла.</param>
    /// <param name="outputFilePath">Имя результирующего файла.</param>
    private void _ConvertFromBase64(string inputFilePath, string outputFilePath)
    {
      using (var fsInput = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read))
      using (var fsOutput = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write))
      using (var transf = new FromBase64Transform())
      {

        int count;
        var buffer = new byte[BASE64_CONVERT_CHUNK_SIZE];
        // FromBase64Transform skips whitespace in the input; input that is not valid base64 throws
        // while writing.
        using (var cs = new CryptoStream(fsOutput, transf, CryptoStreamMode.Write))
        {
          do
          {
            count = fsInput.Read(buffer, 0, BASE64_CONVERT_CHUNK_SIZE);
            if (count > 0)
            {
              cs.Write(buffer, 0, count);
            }
          } while (count > 0);
        }

      }
    }




    #endregion
  }
}
