/*
 * Hosts a three-page CSV import wizard and holds the settings its pages share. The constructor
 * stores the target container and holder, sets ';' as the default separator and creates the pages.
 * On Load the pages are put in order: path selection, progress, result. SelectPathPage writes the
 * file path, separator and account options into this object, and ProgressPage later reads them to
 * run the import. UserImportMode picks the employee import path and is worked out once, on first
 * read.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.FileImport.Plugin.CSV.Pages;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DS;
using Dravodor.FUIS.Controls;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Control = System.Windows.Forms.Control;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV
{
    public partial class ImportWizard : Dravodor.FUIS.Wizard.Master
    {

        #region vars
        /// <summary>
        /// Cache for UserImportMode; null until the property is first read.
        /// </summary>
        private System.Nullable<bool> _UserImportMode; 
        #endregion

        #region public vars
        /// Путь к открываемому Excel-файлу
        public string ExcelFilePath { get; set; }

        /// Разделитель CSV
        public char cSep { get; set; }

        /// Контейнер в который производится импорт
        public IAttributeDescriptionHolder ImpContainer { get; protected set; }

        /// Хранитель в котом создается контейнер
        public IObjectHolder ImpHolder { get; protected set; }

        /// Путь к каталогу с данными для вложений
        public string AttachmentsDirectoryPath { get; set; }

        /// Страница выбора файла
        public SelectPathPage SelectFilePage { get; protected set; }

        /// Страница прогресса
        public ProgressPage ProgressPage { get; protected set; }

        /// Страница результата
        public ResultPage ResultPage { get; protected set; } 
        #endregion

        #region ctor
        /// <param name="containerAttribute">Дескриптор атрибута, в который производится импорт</param>
        public ImportWizard(IAttributeDescriptionHolder containerAttribute, IObjectHolder objHolder)
        {
            // присвоение разделителя значения по умолчанию
            this.cSep = ';';
            this.ImpContainer = containerAttribute;
            this.ImpHolder = objHolder;
            // InitializeComponent subscribes Master_Load, which sets the page sequence, so the
            // pages below must exist before the form loads.
            this.InitializeComponent();
            this.SelectFilePage = new SelectPathPage();
            this.ProgressPage = new ProgressPage();
            this.ResultPage = new ResultPage();
            this.Text = Resource.sWizardTitle;
            FontApplier.ApplyFont(this);

            // Default account options for employee import, replaced when the user confirms the
            // options dialog on the path page.
            UserAccountOptions = (AccountOptions)(Int32)LDAPLink.NoChangeActiveDirectoryAccount;
        }
        #endregion

        #region public properties

        /// <summary>
        /// True only when the holder's Id equals the actors dictionary or user dictionary OID and
        /// the container is non-null with the UserContainer tag. The result is cached, so later
        /// reads ignore any change to ImpContainer or ImpHolder.
        /// </summary>
        public bool UserImportMode
        {
            get
            {
                if (!_UserImportMode.HasValue)
                {
                    _UserImportMode = false;
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(this.ImpHolder.Id, Objects.ActorsDictionaryOID) || Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(this.ImpHolder.Id, UserDictionary.OID))
                    {
                        if (this.ImpContainer != null && this.ImpContainer.Tag.IsEquals(PropertyTags.UserContainer))
                        {
                            _UserImportMode = true;
                        }
                    }
                }
                return _UserImportMode.Value;
            }
        }

        public AccountOptions UserAccountOptions { get; set; }

        /// <summary>
        /// Set together with UserAccountOptions from the options dialog and passed on to the
        /// employee import.
        /// </summary>
        public bool DoNotUpdateLoginForExistingUsers { get; set; }
        #endregion

        #region event handlers
        private void Master_Load(object sender, EventArgs e)
        {
            // ProgressPage relies on SelectFilePage having stored ExcelFilePath first.
            this.SetSequence(this.SelectFilePage, this.ProgressPage, this.ResultPage);
        }
        #endregion


    }
}
