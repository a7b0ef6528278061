/*
 * Hosts the export wizard. It holds the export type, target paths and options that the pages and
 * export helpers read, decides the page order when the form loads, and persists those choices
 * through a Settings object. When the constructor gets no export type, it creates a
 * SelectExportTypePage so the user can pick one. Whether that page exists later decides both the
 * page sequence and whether the saved type is restored. Settings are loaded from inside
 * InitializeComponent, so they are read during construction, after the pages exist.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.FileImport.Plugin.ExportWizard.Pages;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS.Wizard;
using InfoPage = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard.Pages.InfoPage;

namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard
{
  /// <summary>
  /// Stored in settings by member name and matched back by name, so a stored name that no longer
  /// matches a member falls back to Excel.
  /// </summary>
  public enum ExportType
  {
    /// <summary>
    /// Таблица Excel
    /// </summary>
    Excel,
    /// <summary>
    /// Сообщение электронной почты
    /// </summary>
    Eml,
    /// <summary>
    /// Вложения
    /// </summary>
    Attachment
  }

  public partial class ExportWizzard : Master
  {
    public ObjectContainerControl ObjectContainerControl { get; protected set; }

    public ExportType ExportType { get; set; }

    public bool OpenAfterExport { get; set; }

    private string _ExcelFilePath;
    /// <summary>
    /// Forces a .csv ending: "report" becomes "report.csv" and "report.xlsx" becomes
    /// "report.xlsx.csv". The comparison is case-sensitive, so "report.CSV" also gets ".csv"
    /// appended. Null or empty values are stored unchanged.
    /// </summary>
    public string ExcelFilePath
    {
      get
      {
        return _ExcelFilePath;
      }
      set
      {
        _ExcelFilePath = value;
        if (!string.IsNullOrEmpty(_ExcelFilePath))
        {
          if (Path.GetExtension(_ExcelFilePath) != ".csv")
          {
            _ExcelFilePath += ".csv";
          }
        }
      }
    }

    public string AttachmentsDirectoryPath { get; set; }

    public string EMLFilesDirectoryPath { get; set; }

    public char ListSeparator { get; set; }

    public bool IncludeUniqueNamesInTheTitle { get; set; }

    //Страницы
    public SelectExportTypePage SelectPage { get; protected set; }
    public SelectPathPage SelectFilePage { get; protected set; }
    public ProgressPage ProgressPage { get; protected set; }
    public InfoPage InfoPage { get; protected set; }

    /// <summary>
    /// Backs the persisted options; SettingsKey keeps its key in step with the wizard's own key.
    /// </summary>
    Settings _Settings = new Settings();

    public ExportWizzard(ObjectContainerControl objectContainer, ExportType? exportType)
    {
      ObjectContainerControl = objectContainer;

      // A null type means the user will choose one, so only then is the selection page created;
      // otherwise the given type stays fixed and loading settings will not overwrite it.
      if (!exportType.HasValue)
      {
        SelectPage = new SelectExportTypePage();
      }
      else
      {
        ExportType = exportType.Value;
      }

      SelectFilePage = new SelectPathPage();
      ProgressPage = new Pages.ProgressPage();
      InfoPage = new InfoPage();
      
      // InitializeComponent calls LoadComponentSettings, so SelectPage must be assigned before
      // this call for the saved export type to be restored.
      InitializeComponent();

      ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
      Logo = Resources.image_JalmeZoExportData56;
      Icon = Resources.Magic_Wind;
    }

    void Master_Load(object sender, EventArgs e)
    {
      //Если динамически задаётся тип, то есть параметр не нулевой, то страницу выбора экспорта исключать
      if (SelectPage != null)
      {
        SetSequence(SelectPage, SelectFilePage, ProgressPage);
      }
      else
      {
        //В зависимости от типа запускаем определённый диалог
        if (this.ExportType == ExportType.Eml)
        {
          // Only an EML export without a type page shows InfoPage first; the other fixed types go
          // straight to the path page.
          SetSequence(InfoPage, SelectFilePage, ProgressPage);
        }
        else
        {
          SetSequence(SelectFilePage, ProgressPage);
        }
      }
    }

    public override void LoadComponentSettings()
    {
      base.LoadComponentSettings();

      _Settings.Reload();
      OpenAfterExport = _Settings.OpenAfterExport;
      ExcelFilePath = _Settings.FilePath;
      AttachmentsDirectoryPath = _Settings.DirectoryPath;
      EMLFilesDirectoryPath = _Settings.EmlDirectoryPath;

      //Значения по умолчанию
      if (SelectPage != null)
      {
        // Enum.IsDefined with a string needs an exact, case-sensitive member name, so an empty or
        // unknown saved value falls back to Excel even though Parse itself ignores case.
        if (Enum.IsDefined(typeof(ExportType), _Settings.ExportType))
        {
          ExportType = (ExportType)Enum.Parse(typeof(ExportType), _Settings.ExportType, true);
        }
        else
        {
          ExportType = ExportType.Excel;
        }
      }
    }

    public override void ResetComponentSettings()
    {
      _Settings.Reset();

      base.ResetComponentSettings();
    }

    public override void SaveComponentSettings()
    {
      base.SaveComponentSettings();

      _Settings.OpenAfterExport = OpenAfterExport;
      _Settings.FilePath = ExcelFilePath;
      _Settings.DirectoryPath = AttachmentsDirectoryPath;
      // The type is saved even when it was passed to the constructor, so a later wizard that has a
      // selection page starts from it.
      _Settings.ExportType = ExportType.ToString();
      _Settings.EmlDirectoryPath = EMLFilesDirectoryPath;

      _Settings.Save();
    }

    public override string SettingsKey
    {
      get
      {
        return base.SettingsKey;
      }
      set
      {
        // The chained assignment stores the value in the base first and then copies the same value
        // into _Settings, so both read and write under one key.
        _Settings.SettingsKey = base.SettingsKey = value;
      }
    }
  }
}
