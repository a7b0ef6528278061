/*
 * Lets the user choose a source folder on disk and a destination folder in the object store for
 * the import wizard. On load it binds the destination editor to the Folders attribute of the
 * documents library category. If the wizard's current object is a folder, it is preselected as the
 * destination. _UpdateErrorState checks both choices after each change and again on page
 * validation, showing errors beside the controls and rebuilding CategoryDetector for the chosen
 * destination. Only a successful validation copies the choices into SourceFolder and
 * DestinationFolder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.Wizard;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
  internal partial class SelectFolderPage : Page
  {
    /// <summary>
    /// Set only when the page validates successfully; until then it stays null.
    /// </summary>
    public string SourceFolder;
    public OID DestinationFolder;
    /// <summary>
    /// Static, so the last folder picked is shared by every instance of this page for the life of
    /// the process and is reused as the dialog's starting point.
    /// </summary>
    private static string _LastSelectedFolder;

    /// <summary>
    /// Rebuilt each time the destination is validated. It is assigned before its category is
    /// checked, so it holds the latest detector even when that check fails.
    /// </summary>
    public DocumentCategoryDetector CategoryDetector;

    public SelectFolderPage()
    {
      InitializeComponent();
    }

    private void _DisplayHint(bool showHint)
    {
      _LabelHint.Visible = showHint;
      _PictureBoxHint.Visible = showHint;
    }

    private void SelectFolderPage_Load(object sender, EventArgs e)
    {
      // The cast on Master means the page works only inside an ImportWizard; any other host throws
      // InvalidCastException.
      ImportWizard topJalmeZoImportWizard = (ImportWizard)Master;

      var metadataCategory = topJalmeZoImportWizard.Session.CategoriesManager.GetCategories(new[] { DocumentsLibrary.Category.OID });
      if (metadataCategory == null || metadataCategory.Length == 0)
      {
        // Without the documents library category the page cannot bind its destination editor, so
        // loading stops with this exception.
        throw new ApplicationException(Resource.CategoryDocumentsLibraryNotFound);
      }

      IAttributeDescriptionHolder metadataFoldersAttribute = metadataCategory[0][DocumentsLibrary.Attributes.Folders.Tag];

      _DestFolderControl.Attribute = metadataFoldersAttribute;
      _DestFolderControl.OnValueChanged += _DestFolderControl_OnValueChanged;

      //  Если текщий выбранный объект является подкатегорией категории "Папка", то делаем его и значением Файл хранилище
      if (topJalmeZoImportWizard.SelectedObject.Category.IsOrInheritedFrom(ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
      {
        _DestFolderControl.Value = topJalmeZoImportWizard.SelectedObject.Id;
        // The hint is shown only when the destination could not be prefilled.
        _DisplayHint(false);
      }
      else
      {
        _DisplayHint(true);
      }
    }

    private void _DestFolderControl_OnValueChanged(object sender, EventArgs e)
    {
      _UpdateErrorState();
    }

    private bool _UpdateErrorState()
    {
      bool validates = true;

      // Errors from the previous check are cleared first so that only current problems are shown.
      errorProvider.SetError(_ButtonSelectFolderDisk, null);
      errorProvider.SetError(_DestFolderControl, null);

      //  Проверка, что путь на диске указан
      if (string.IsNullOrWhiteSpace(_TextBoxFolderOnDisk.Text))
      {
        errorProvider.SetError(_ButtonSelectFolderDisk, Resource.SelectSourceFolder);
        validates = false;
      }
      else
      {
        bool testIfFolderExists = false;
        try
        {
          if (!Directory.Exists(_TextBoxFolderOnDisk.Text))
          {
            testIfFolderExists = true;
          }
        }
        catch (Exception)
        { validates = false; testIfFolderExists = true; }

        //  Проверка, что путь на диске существует
        if (testIfFolderExists)
        {
          // An empty path and a missing folder both report the same message on the browse button.
          errorProvider.SetError(_ButtonSelectFolderDisk, Resource.SelectSourceFolder);
          validates = false;
        }
      }

      //  Проверка, что папка файлового хранилища указана
      if (_DestFolderControl.Value == null)
      {
        errorProvider.SetError(_DestFolderControl, Resource.SelectDestinationFolder);
        validates = false;
      }
      else
      {
        try
        {
          IJalmeZoSession session = ((ImportWizard)Master).Session;

          CategoryDetector = new DocumentCategoryDetector(session.Session, (OID)_DestFolderControl.Value);
          if (CategoryDetector.DocumentCategory.IsEmptyOrUnspecified())
          {
            // Throwing here sends the empty-category case through the catch below, so the
            // exception text becomes the error shown next to the destination control.
            throw new ApplicationException("testCategory.IsEmptyOrUnspecified()");
          }
        }
        catch (Exception exception)
        {
          errorProvider.SetError(_DestFolderControl, exception.Message);
          validates = false;
        }
      }

      return validates;
    }

    private void SelectFolderPage_ValidatePage(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (!_UpdateErrorState())
      {
        // Cancelling prevents the values from being published, so SourceFolder and
        // DestinationFolder keep their previous values.
        e.Cancel = true;
        return;
      }

      SourceFolder = _TextBoxFolderOnDisk.Text;
      DestinationFolder = (OID)_DestFolderControl.Value;
    }

    private void _ButtonSelectFolderDisk_Click(object sender, EventArgs e)
    {
      using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
      {
        folderBrowserDialog.ShowNewFolderButton = false;
        folderBrowserDialog.Description = Resource.ChooseFolderOnDisk;
        try
        {
          // The remembered folder is used only if it still exists; any error while checking it is
          // ignored and the dialog opens at its default location.
          if (!string.IsNullOrWhiteSpace(_LastSelectedFolder) && Directory.Exists(_LastSelectedFolder))
          {
            folderBrowserDialog.SelectedPath = _LastSelectedFolder;
          }
        }
        catch (Exception) { }
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
          // Stores the choice in the static field as well, then checks again at once so the error
          // icon updates.
          _TextBoxFolderOnDisk.Text = _LastSelectedFolder = folderBrowserDialog.SelectedPath;
          _UpdateErrorState();
        }
      }
    }
  }
}
