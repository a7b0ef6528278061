/*
 * A dialog where the user picks document types from the document type dictionary, and the chosen
 * OIDs are exposed through DocumentsToCreation. The Load event reads the folder, narrows the
 * category grid for folders whose category is or inherits FolderWithProjectibleDocuments, binds
 * the grid to its storage and session, refreshes and sorts it, and preselects the types already
 * stored on the folder. OK copies the grid selection into the result. The
 * IPersistComponentSettings members keep size and position in a lazily created Settings instance.
 * A saved position is applied only if LoadComponentSettings runs before the Load event.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using DS;
using SortOrder = System.Windows.Forms.SortOrder;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    /// <summary>
    /// Создает форму выбора документов шаблонов,из которых будут создаваться документы проекты.
    /// </summary>
    public partial class ChooseDocumetProjectForm : Form , IPersistComponentSettings
    {

        #region Поля

        /// <summary>
        /// Папка земельного участка.
        /// </summary>
        IObjectHolder _Folder;

        /// <summary>
        /// Класс Системных свойств
        /// </summary>
        Settings _Settings;


        /// <summary>
        /// Отмеченные для создания документы.
        /// </summary>
        DS.OID[] _DocumentsToCreation;

        /// <summary>
        /// Местоположение формы.
        /// </summary>
        Nullable<Point> _Location;

        #endregion

        #region Св-ва

        /// <summary>
        /// Папка земельного участка.
        /// </summary>
        IObjectHolder Folder
        {
            get
            {
                return this._Folder;
            }
        }

        /// <summary>
        /// Выбранные документы.
        /// </summary>
        public DS.OID[] DocumentsToCreation
        {
            // Stays null until Load finds the folder attribute present or OK is clicked. After
            // Cancel it still holds whatever Load preloaded.
            get
            {
                return this._DocumentsToCreation;
            }
        }
        #endregion

        #region Конструктор
        /// <summary>
        /// Создает форму выбора документов шаблонов,из которых будут создаваться документы проекты.
        /// </summary>
        /// <param name="folder">Папка земельного участка.</param>
        public ChooseDocumetProjectForm(IObjectHolder folder)
        {
            // The folder is only stored here; nothing is read from it until the Load event.
            InitializeComponent();
            this._Folder = folder;

            FontApplier.ApplyFont(this);
        }
        #endregion

        #region Методы и события

        /// <summary>
        /// Закгузка формы.
        /// </summary>
        private void ChoiceDocunetProjectForm_Load(object sender, EventArgs e)
        {
            // _Location is set only by LoadComponentSettings, and only when a saved X is non-zero;
            // otherwise the form keeps its start position.
            if (this._Location.HasValue)
                this.Location = this._Location.Value;

            // The handle is fetched up front, and its Exists flag decides at the end of Load
            // whether anything is preselected.
            IObjectPropertyHolder documentCategories = this.Folder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag];

            // For other folder categories no restriction is set, so the grid lists the whole
            // dictionary. The restriction keeps categories whose ParentCategories include an
            // object whose ObjectOID equals Document.Category.OID; each nested table is an AND
            // over a single condition.
            if (this._Folder.Category.IsOrInheritedFrom(FolderWithProjectibleDocuments.CategoryOID))
            {
                // The restriction is placed before StorageOID, Session and UpdateControl are set,
                // so the first refresh already filters by it.
                this.categorySelectionControl1.ContainerControl.RestrictObjectContainer(
                        new TableRestrictionHelper(DS.resAND.ConstVal,                    
                            new SubRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories,
                                new TableRestrictionHelper(DS.resAND.ConstVal,
                                    new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                                        Document.Category.OID, DS.relopEQ.ConstVal)
                                            ).GetTableRestriction()
                                                )
                                                    ).GetTableRestriction());
            }

            this.categorySelectionControl1.StorageOID = DocumentTypeDictionary.Object.OID;
            this.categorySelectionControl1.Session = this.Folder.Session;
            this.categorySelectionControl1.UpdateControl(); //Обновляет грид.

            // The sort runs only when the container control exists. It sorts ascending by the
            // third column (index 2), so the grid must have at least three columns.
            if (this.categorySelectionControl1.ContainerControl != null)
            this.categorySelectionControl1.ContainerControl.Sort(
                    new IDataGridViewFieldSettings[] { this.categorySelectionControl1.ContainerControl.Columns[2] },
                    new SortOrder[] { SortOrder.Ascending });

            //Подсвечивает отмеченные документы
            if (documentCategories.Exists)
            {
                // The stored OIDs become both the initial result and the grid selection, so
                // pressing OK without changes returns the same set.
                this._DocumentsToCreation = this.Folder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag].OIDs;
                this.categorySelectionControl1.SelectedItems = this.DocumentsToCreation;
            }
        }


        /// <summary>
        /// Нажатие кнопки ОК.
        /// </summary>
        private void _OKButtom_Click(object sender, EventArgs e)
        {
            // The selection is read at click time. The designer gives this button DialogResult.OK,
            // so the dialog closes after the handler returns.
            this._DocumentsToCreation = this.categorySelectionControl1.SelectedItems;
        }


        /// <summary>
        /// Нажатие кнопки отмены.
        /// </summary>
        private void _CancelButtom_Click(object sender, EventArgs e)
        {
            // DocumentsToCreation is not cleared here.
            this.Close();
        }

        #endregion

        #region IPersistComponentSettings Members

        public void LoadComponentSettings()
        {
            // The stored size defaults to "0, 0" in Settings.
            this.Size = Settings.Size;
            // X = 0 is treated as "never saved". A window that was saved at X = 0, Y = 300 is
            // therefore centred on its parent instead.
            if (Settings.LocationX != 0)
            {
                this._Location = new Point(Settings.LocationX, Settings.LocationY);
            }
            else
            {
                this.StartPosition = FormStartPosition.CenterParent;
            }
        }

        public void ResetComponentSettings()
        {
            // Reload re-reads the persisted values, and Reset then returns Size, LocationX and
            // LocationY to their declared defaults.
            this.Settings.Reload();
            this.Settings.Reset();
        }

        public void SaveComponentSettings()
        {
            // Size and position are copied first, and Save then writes them through the provider
            // declared on the Settings class.
            this.Settings.Size = this.Size;
            this.Settings.LocationX = this.Location.X;
            this.Settings.LocationY = this.Location.Y;

            this.Settings.Save();
        }

        /// <summary>
        /// Always reports false; any assigned value is ignored.
        /// </summary>
        public bool SaveSettings
        {
            get
            {
                return false;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Возвращает менеджер системных свойств.
        /// </summary>
        internal Settings Settings
        {
            get
            {
                // Each form creates its own instance on first use, separate from Settings.Default,
                // so SettingsKey affects only this form.
                if (this._Settings == null)
                {
                    this._Settings = new Settings();
                }

                return this._Settings;
            }
        }

        /// <summary>
        /// Forwarded to ApplicationSettingsBase.SettingsKey, which lets instances with different
        /// keys keep separate stored values.
        /// </summary>
        public string SettingsKey
        {
            get
            {
                return this.Settings.SettingsKey;
            }
            set
            {
                this.Settings.SettingsKey = value;
            }
        }

        #endregion
    }
}
