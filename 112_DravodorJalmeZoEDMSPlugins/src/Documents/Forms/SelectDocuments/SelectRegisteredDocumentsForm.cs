/*
 * Shows a dialog that lists a given set of documents and lets the user pick one. The constructor
 * stores the session, form manager, document OIDs and category OID, and restores the saved size
 * and position. It then loads the documents by OID into a detached container and makes non-left
 * clicks on grid cells show a context menu. The InitializeForm override looks up the category
 * description and builds the grid columns from its attributes. SelectedDocumnet returns the chosen
 * OID, the menu item opens that document's card modally through the form manager, and
 * ApplySettings saves the window bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.ObjectsSelectionForm;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS.DataGridUI;

using CA_IncLetterType = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter;
using CA_OutLetterTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter;
using CA_OutLetterType = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_OutgoingLetter;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.SelectDocuments
{
    using Resource = Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.SelectDocuments.Resources.FormSelectDocumentsResources;
    using DS;
    /// <summary>
    /// Форма для выбора регистрируемых документов
    /// </summary>
    public class SelectRegisteredDocumentsForm : ObjectsSelectionModificationForm
    {
        /// <summary>
        /// Сессия
        /// </summary>
        IJalmeZoSession _Session;

        /// <summary>
        /// ОИД объекта категории "Документы", которые нужно выбрать
        /// </summary>
        DS.OID _DocumentsCategoryOID;

        /// <summary>
        /// Список ОИД пдокументов которые нужно выбрать
        /// </summary>
        DS.OID[] _DocumentsOIDs;

        /// <summary>
        /// Менеджер форм
        /// </summary>
        IFormManager _FormManager;

        /// <summary>
        /// Конструтор
        /// </summary>
        public SelectRegisteredDocumentsForm()
        {
            // Session, form manager and OID fields stay null on an instance built this way.
            // InitializeForm skips its session work only when DesignMode is true.
            InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Конструтор
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="formManager">Менеджер форм</param>
        /// <param name="documentsOIDs">Список ОИД документов, которые нужно выбрать</param>
        /// <param name="documentsCategoryOID">ОИД объекта категории "Документы", которые нужно выбрать</param>
        public SelectRegisteredDocumentsForm(IJalmeZoSession session, IFormManager formManager, DS.OID[] documentsOIDs, DS.OID documentsCategoryOID) : base(null)
        {
            #region No session - no FUIS
            // Only the session is checked, because _LoadContainer and InitializeForm dereference
            // it. A null form manager or OID array is accepted here.
            if (session == null)
                throw new ArgumentNullException("session");
            #endregion

            // The fields must be set before _LoadContainer runs, since it reads _Session and
            // _DocumentsOIDs.
            _Session = session;
            _DocumentsOIDs = documentsOIDs;
            _DocumentsCategoryOID = documentsCategoryOID;
            _FormManager = formManager;

            #region From SelectOutgoingDocumentsForm (кроме _LoadContainer)
            InitializeComponent();

            #region Восстановление размеров и расположения
            // These are the values that ApplySettings stored the last time the form's settings
            // were applied.
            Size = SettingsSelectDocuments.Default.SelectRegisteredDocumentsForm_Size;
            Location = SettingsSelectDocuments.Default.SelectRegisteredDocumentsForm_Location;
            #endregion

            // Load objects container (ObjectContainerControl в том числе)
            this._LoadContainer();
            #endregion

            // The handler shows the view-document menu for clicks on data cells with any button
            // other than the left one.
            _ObjectContainerControl.DataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(DataGridView_CellMouseClick);
        }

        /// <summary>
        /// Выполняется при нажатии кнопки мыши на ячейке DataGridView для вывода контекстного меню
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры события</param>
        private void DataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A RowIndex or ColumnIndex of -1 means a header cell was clicked, and no menu is
            // shown for headers.
            if ( e.RowIndex == -1 || e.ColumnIndex == -1 ) return;
            // Left clicks are left to normal selection, so for example a right click on row 2,
            // column 1 opens the menu but a left click there does not.
            if ( e.Button == MouseButtons.Left ) return;

            // Passing false as the third argument returns the cell's full rectangle even when the
            // cell is partly scrolled out of view. Its top-left corner becomes the menu position.
            Point p = _ObjectContainerControl.DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location;
            _ContextMenuStripViewDocument.Show(_ObjectContainerControl, p);
        }

        #region _LoadContainer
        /// <summary>
        /// Загружает данные нужных документов
        /// </summary>
        void _LoadContainer()
        {
            // Only the OIDs passed to the constructor are loaded. The container is assigned to the
            // base field that the grid displays.
            _ObjectContainer = _Session.OpenDetachedObjectsContainer(_DocumentsOIDs);
        }
        #endregion

        /// <summary>
        /// Выбранный документ
        /// </summary>
        public DS.OID SelectedDocumnet
        {
            get
            {
                // A null or empty selection yields Objects.UnspecifiedObjectOID. Because
                // _ApplyCheckFlags turns off MultiSelect and MultiCheck, the first entry is the
                // single chosen document.
                List<DS.OID> selected_objs = _GetSelectedObjectsOIDs();
                if ( (selected_objs == null) || (selected_objs.Count < 1) )
                    return Objects.UnspecifiedObjectOID;

                return selected_objs[0];
            }
        }

        /// <summary>
        /// Применение настроек
        /// </summary>
        protected override void ApplySettings()
        {
            // The base settings are applied first, then the current bounds are saved for the next
            // constructor call.
            base.ApplySettings();

            #region Сохранение размеров и расположения
            SettingsSelectDocuments.Default.SelectRegisteredDocumentsForm_Size = Size;
            SettingsSelectDocuments.Default.SelectRegisteredDocumentsForm_Location = Location;
            #endregion
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        protected override void InitializeForm()
        {
            base.InitializeForm();

            // No session is available in the designer, so the category lookup and column setup are
            // skipped.
            if ( DesignMode )
                return;

            // 1. Находим описание категории "Документы" (оно у нас в пространстве)

            ICategoryDescriptionHolder[] dc_arr = _Session.CategoriesManager.GetCategories(new DS.OID[] { _DocumentsCategoryOID });

            // Exactly one non-null description is required. Otherwise the method returns early,
            // and no columns, check flags, caption or title are set.
            if ( (dc_arr == null) || (dc_arr.Length != 1) || dc_arr[0] == null )
                return;

            ICategoryDescriptionHolder documents_dc = dc_arr[0];

            // 2. Настраиваем вывод объектов
            //      а. Значок категории
            IDataGridViewFieldSettings settings = AddColumn(_GetAttrib(documents_dc, PropertyTags.ObjectCategoryOID, true), typeof(DataGridViewImageColumn));

            // The incoming-letter correspondent tag is the default. Only the outgoing-letter
            // category switches to its plural correspondents tag, so an outgoing-letter OID shows
            // that attribute in column "е".
            DS.TPropertyTag corr_prop_tag = CA_IncLetterType.EDMS_FIELD_KORRESPONDENT;
            if (_DocumentsCategoryOID.Equals(CA_OutLetterType.CategoryId) )
            {
                corr_prop_tag = CA_OutLetterTags.EDMS_FIELD_KORRESPONDENTS;
            }

            // Rows without a value show the first image of IconManager.ImageList, while the column
            // itself shows the category icon.
            settings.DataGridViewColumn.DefaultCellStyle.NullValue = IconManager.ImageList.Images[0];
            settings.DisplayFlags = DisplayFlags.Icon;
            settings.DisplayImage = Resource.ImageCategoryIcon;

            //      б. Регистрационный номер
            IAttributeDescriptionHolder attrib = _GetAttrib(documents_dc, CA_OutLetterTags.PR_REGNUMBER, false);
            // The remaining attributes are optional. A missing one simply produces no column, so
            // the number of columns depends on the category.
            if ( attrib != null )
                AddColumn(attrib).DataGridViewColumn.ReadOnly = true;

            //      в. Дата создания
            attrib = _GetAttrib(documents_dc, CA_OutLetterTags.EDMS_FIELD_DATE_CREATION, false);
            if ( attrib != null )
                AddColumn(attrib, typeof(DataGridViewDateTimeColumn)).DataGridViewColumn.ReadOnly = true;

            //      г. Краткое содержание
            attrib = _GetAttrib(documents_dc, CA_OutLetterTags.PR_DISPLAY_NAME, false);
            if ( attrib != null )
            {
                // Fill mode makes this column share the leftover grid width with the other Fill
                // columns.
                IDataGridViewFieldSettings settings2 = AddColumn(attrib);
                settings2.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                settings2.DataGridViewColumn.ReadOnly = true;
            }

            //      д. Полный текст документа
            attrib = _GetAttrib(documents_dc, CA_OutLetterTags.EDMS_FIELD_DOCUMENT_CONTENT, false);
            if ( attrib != null )
            {
                IDataGridViewFieldSettings settings2 = AddColumn(attrib);
                settings2.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                settings2.DataGridViewColumn.ReadOnly = true;
            }

            //      е. Адресат / Получатель (если такой атрибут))
            attrib = _GetAttrib(documents_dc, corr_prop_tag, false);
            // This column appears only if the category has the correspondent attribute chosen
            // above.
            if ( attrib != null )
            {
                IDataGridViewFieldSettings settings2 = AddColumn(attrib);
                settings2.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                settings2.DataGridViewColumn.ReadOnly = true;
            }

            // Управление шириной значка категории (поверы вообще не надо допускать к форме)
            SetColumnWidth(0, 24);
            // The icon column is always added first, so it sits at index 0. It is pinned to 24
            // pixels and cannot be resized.
            SetColumnResizableState(0, false);

            // Задним планом лучше сделать белый (у ObjectsSelectionForm по умолчанию светло-серый (ну ниже есть несколько именно белых цветов))
            ObjectContainerBackgroundColor = SystemColors.Window;

            // Because the method is virtual, a derived form can change the selection flags after
            // the columns are built.
            _ApplyCheckFlags();

            // These are reached only when the category description was found.
            Caption = Resource.CaptionSelectRegisteredDocumentsForm;
            Title = Resource.LabelText;
        }

        /// <summary>
        /// Возвращает атрибут описания категории открытой в форме
        /// </summary>
        /// <param name="documentsCategory">Описание категории</param>
        /// <param name="attribTag">Тэг атрибута</param>
        /// <param name="throwIfNotFound">Признак добавления исключения при отсутствии атрибута</param>
        /// <returns>Атрибут описания категории</returns>
        IAttributeDescriptionHolder _GetAttrib(ICategoryDescriptionHolder documentsCategory, DS.TPropertyTag attribTag, bool throwIfNotFound)
        {
            // A missing attribute comes back from the indexer as null. Only the category-icon
            // attribute is requested with throwIfNotFound set to true.
            IAttributeDescriptionHolder attrib =  documentsCategory[attribTag];
            if ( (attrib == null) && throwIfNotFound )
                throw new KeyNotFoundException(documentsCategory.Name + " (" + documentsCategory.Id.ToStringRepresentation() + ") attribute '" + attribTag.ToStringRepresentation() + "' not found");
            return attrib;
        }

        /// <summary>
        /// Применение признаков выбора
        /// </summary>
        protected virtual void _ApplyCheckFlags()
        {
            // Each of the three flags is switched off, which limits the dialog to a single,
            // non-checked selection.
            BlockSelected = false;
            MultiSelect = false;
            MultiCheck = false;
        }

        /// <summary>
        /// ОИД выбранного документа
        /// </summary>
        private DS.OID SelectedDocumentOID
        {
            get
            {
                // Unlike SelectedDocumnet, this reads the control's selection directly. It returns
                // Converters.OID.Unspecified when GetFirstSelectedIndex reports -1.
                int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
                if ( index == -1 )
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                return _ObjectContainerControl.Selection.GetObjectOID(index);
            }
        }

        /// <summary>
        /// Открыть карточку документа в новом окне
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void _ViewDocumentToolStripMenuItem_MouseUp(object sender, MouseEventArgs e)
        {
            #region Проверяем, что чего-то не то нажали
            // The card opens only when the left button is released over the menu item.
            if (e.Button != MouseButtons.Left) return;
            #endregion

            #region Получаем документ
            DS.OID doc = SelectedDocumentOID;
            // With no selected row the OID is unspecified, and nothing is opened.
            if (doc.IsEmptyOrUnspecified()) return;
            #endregion

            #region Открываем карточку документа
            // The card for the selected OID is shown modally, so this dialog waits until the card
            // is closed.
            IForm form = _FormManager.OpenForm(_Session, null, doc, null, false);
            ((IWindowForm)form).ShowModal();
            #endregion
        }


        #region Здесь был Form1.cs, который был переделан и интегрирован в виде partial

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the context menu and its item, so disposing it
            // releases them along with the form.
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectRegisteredDocumentsForm));
            this._ContextMenuStripViewDocument = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ViewDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ContextMenuStripViewDocument.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            // 
            // _ContextMenuStripViewDocument
            // 
            this._ContextMenuStripViewDocument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ViewDocumentToolStripMenuItem});
            this._ContextMenuStripViewDocument.Name = "contextMenuStrip1";
            resources.ApplyResources(this._ContextMenuStripViewDocument, "_ContextMenuStripViewDocument");
            // 
            // _ViewDocumentToolStripMenuItem
            // 
            this._ViewDocumentToolStripMenuItem.Name = "_ViewDocumentToolStripMenuItem";
            resources.ApplyResources(this._ViewDocumentToolStripMenuItem, "_ViewDocumentToolStripMenuItem");
            this._ViewDocumentToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this._ViewDocumentToolStripMenuItem_MouseUp);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectRegisteredDocumentsForm";
            this.Controls.SetChildIndex(this._ObjectContainerControl, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lbTitle, 0);
            this._ContextMenuStripViewDocument.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This menu is shown by DataGridView_CellMouseClick and holds the single item that opens
        /// the selected document's card.
        /// </summary>
        private ContextMenuStrip _ContextMenuStripViewDocument;
        private ToolStripMenuItem _ViewDocumentToolStripMenuItem;
    }
}
