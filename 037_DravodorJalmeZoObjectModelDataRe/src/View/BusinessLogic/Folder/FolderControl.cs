/*
 * Edits the properties of a folder or dictionary object held in ObjectHolder: its name,
 * description, unique name and category, a three-way choice of which count to show, and an
 * optional hand-set order of its subfolders. ActivateRoutine fills the controls from the object
 * and then subscribes handlers. Edits go to the base class through ProcessStringValueChanged and
 * ProcessValueChanged, or only mark the form dirty; SaveRoutine then writes the count flag and the
 * subfolder order, and Shutdown removes the handlers ActivateRoutine attached and resets the
 * state. For messages folders a BackgroundWorker adds up document sizes in batches and reads a
 * size quota, and progress reports push both figures to a label. The subfolder list is queried on
 * a thread-pool thread and filled on the UI thread through Invoke, and a nested LayoutEngine
 * places every control by hand from the control's width and height.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.Layout;
    using System.Collections.Generic;

    using DS;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Formatters;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployLink;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data.Tree;

    using Dravodor.FUIS.ErrorUI;
    using Dravodor.JalmeZo.ThreadManagement;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

    using OID = DS.OID;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
    using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
    using AccessControlObjects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
    using AccessToCommandsAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes;

    /// <summary>
    /// Представление папки.
    /// </summary>
	[System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class FolderControl : BasePropertiesControl
    {
        /// <summary>
        /// Действие.
        /// </summary>
        public static string ActionFolderDeployWizardName = "WizardIssuingCopyFolder";

        /// <summary>
        /// Действие.
        /// </summary>
        public static string ActionFolderDeployLinkName = "FolderDeployLink";

        /// <summary>
        /// Уникальное имя представления
        /// </summary>
        public static string UniqueName = typeof(FolderControl).FullName;

        /// <summary>
        /// Фоновый процесс для рассчета размера папки.
        /// </summary>
        private BackgroundWorker _BackgroundWorker;
        
        /// <summary>
        /// Информация о текущей категории папки.
        /// </summary>
        private FolderCategoryInfo _CurrentCategory;

        /// <summary>
        /// Информация о новой категории папки.
        /// </summary>
        private FolderCategoryInfo _NewSelectedCategory;
        
        /// <summary>
        /// Информация о категорий папок.
        /// </summary>
        private List<FolderCategoryInfo> _FolderCategoryInfos = new List<FolderCategoryInfo>();

        /// <summary>
        /// Размер папки.
        /// </summary>
        private long _FolderSize;

        /// <summary>
        /// Размер квоты, если установлена.
        /// </summary>
        private long _Quota;

        /// <summary>
        /// Заданный размер иконки для отображения.
        /// </summary>
        public const int ImageSize = 48;

        /// <summary>
        /// Представялет свойство Дополнительные флаги папки
        /// </summary>
        private ExtendedFolderFlagEnum _ExtendedFolderFlag;

        /// <summary>
        /// Вспомогательный класс для работы с ExtndedFolderFlags.
        /// </summary>
        private readonly ExtendedFolderFlagsHelper _ExtendedFolderFlagsHelper = new ExtendedFolderFlagsHelper();

        /// <summary>
        /// Флаг пользовательской сортировки группы папок.
        /// </summary>
        private bool _SubfoldersCustomSortOrder;

        /// <summary>
        /// Флаг отображения группы контролов.
        /// </summary>
        private bool _GroupBox3Visible;

        /// <summary>
        /// Флаг того, что это редактирует Словарь или обычную папку.
        /// </summary>
        private bool _IsDictionary;

        /// <summary>
        /// Флаг подгрузки пользовательской сортировки группы папок.
        /// </summary>
        private bool _SubfoldersCustomSortOrderLoaded;

        /// <summary>
        /// Флаг изменения пользовательской сортировки группы папок.
        /// </summary>
        private bool _SubfoldersCustomSortOrderChanged;

        private IComparer _ContainerListViewItemComparer { get; set; }

        /// <summary>
        /// Builds the designer controls and applies the shared font. The subfolder list gets the
        /// shared IconManager image list, so the image indices from IconManager.GetIconIndex
        /// resolve. Its selection handler keeps the up and down buttons in step with the selected
        /// row.
        /// </summary>
        public FolderControl()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);

            this._SubfoldersOrderList.SmallImageList = IconManager.ImageList;
            this._SubfoldersOrderList.SelectedIndexChanged += new EventHandler(_SubfoldersOrderList_SelectedIndexChanged);
        }

        public override System.Drawing.Icon FormIcon
        {
            get
            {
                return Resource.folder_ico;
            }
        }

        /// <summary>
        /// Нажати на кнопку 'Управление командами'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _AccessingFolderCommandsButton_Click(object sender, EventArgs e)
        {
            // Reads the stored bit mask of blocked commands so the dialog opens with the current
            // choice. The value 0, meaning nothing is blocked, is used when nothing comes back or
            // the first returned value carries another tag.
            var oldIntValue = 0;
            var oldProps = ObjectHolder.Session.ObjectDataManager.GetProperties(this.ObjectHolder.Id, new TPropertyTag[] { AccessToCommandsAttributes.SettingAccessToFolderCommands.Tag });
            if (oldProps != null && oldProps.Length > 0 && oldProps[0].PropertyTag.IsEquals(AccessToCommandsAttributes.SettingAccessToFolderCommands.Tag))
                oldIntValue = oldProps[0].Value.GetlVal();

            // The dialog is disposed by the using block; any result but OK leaves the stored value
            // untouched.
            using (var form = new AccessToCommandsForm(this.ObjectHolder, oldIntValue))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                // Rebuilds the mask from the four check boxes with bitwise OR. For example, both
                // deleting boxes checked gives BlockedDeletingDocuments | BlockedDeletingFolder,
                // and unchecked boxes add nothing.
                var newAccessToCommands = AccessToCommandsEnum.None;
                if (form._BlockedDeletingDocumentsCheckBox.Checked)
                    newAccessToCommands |= AccessToCommandsEnum.BlockedDeletingDocuments;
                if (form._BlockedDeletingSubfoldersCheckBox.Checked)
                    newAccessToCommands |= AccessToCommandsEnum.BlockedDeletingFolder;
                if (form._BlockedCreatingDocumentsCheckBox.Checked)
                    newAccessToCommands |= AccessToCommandsEnum.BlockedCreatingDocuments;
                if (form._BlockedCreatingSubfoldersCheckBox.Checked)
                    newAccessToCommands |= AccessToCommandsEnum.BlockedCreatingSubfolders;

                // With nothing blocked, the property is deleted instead of being stored as zero,
                // so an absent property and an empty mask are the same state. This matches the 0
                // default read above.
                if (newAccessToCommands == AccessToCommandsEnum.None)
                {
                    var tags = new TPropertyTag[][] { new TPropertyTag[] { AccessToCommandsAttributes.SettingAccessToFolderCommands.Tag } };
                    this.ObjectHolder.Session.ObjectDataManager.DeleteProperties(new OID[] { this.ObjectHolder.Id }, tags);
                }
                else
                {
                    // The mask is written straight through ObjectDataManager when the dialog
                    // closes, not through the form's Dirty and SaveRoutine path.
                    var props = new ObjectProperty[] { ObjectPropertyBuilder.Create((Int32)newAccessToCommands, AccessToCommandsAttributes.SettingAccessToFolderCommands.Tag) };
                    this.ObjectHolder.Session.ObjectDataManager.SetProperties(this.ObjectHolder.Id, props);
                }
            }
        }

        /// <summary>
        /// Метод вызывается фоновым процессом, который высчитывает размер папки, чтобы отобразить текущий размер.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reads _FolderSize and _Quota, which DoWork writes on the worker thread, and runs on
            // the thread that called RunWorkerAsync. ProgressPercentage is always 0 and is not
            // read; each report only redraws the text with the running total. A quota of 0,
            // meaning none was read, shows the size alone.
            if (_Quota == 0)
            {
                _SizeLabel.Text = string.Format(Resource.FolderSizeText, InformationSizeFormatter.ToString(_FolderSize));
            }
            else
            {
                _SizeLabel.Text = string.Format(Resource.FolderSizeWithQuotaText, InformationSizeFormatter.ToString(_FolderSize), InformationSizeFormatter.ToString(_Quota));
            }
        }

        /// <summary>
        /// Событие, которое вызывается по завршении фонового процесса расчета размера папки.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error and is shown in ExceptionForm.
            // Either way the label turns bold to mark the figure as final, so after an error it
            // shows the total reached so far.
            if (e.Error != null)
            {
                ExceptionForm.ShowException(e.Error, Resource.CalculationFolderSizeTitleText);
            }

            this._SizeLabel.Font = new Font(this._SizeLabel.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Фоновый процесс, который высчиывает размер папки.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both totals are reset first because ProgressChanged can display them at any report,
            // and values left from an earlier activation must not be added to.
            this._FolderSize = 0;
            this._Quota = 0;

            // Without a contents property the label shows zero and the quota lookup is skipped.
            var containerContentsProperty = this.ObjectHolder[MessagesFolder.PR_CONTAINER_CONTENTS];
            if (containerContentsProperty == null || !containerContentsProperty.Exists)
            {
                this._BackgroundWorker.ReportProgress(0);
                return;
            }

            // An empty folder skips the size loop below but still reads the quota and reports.
            var containedOIDs = containerContentsProperty.OIDs ?? new OID[0];

            // Documents are sized 200 at a time, one server call per batch. For example, 450
            // documents give batches of 200, 200 and 50 (Math.Min(200, 450 - 400)). The label is
            // refreshed before each batch, so the total visibly grows.
            int packSize = 200;
            var count = containedOIDs.Length;
            for (var index = 0; index < count; index += packSize)
            {
                var currentPackSize = Math.Min(packSize, count - index);
                this._BackgroundWorker.ReportProgress(0);

                var processedDocumentsOIDs = new OID[currentPackSize];
                for (var i = 0; i < currentPackSize; i++)
                {
                    processedDocumentsOIDs[i] = containedOIDs[i + index];
                }

                this._FolderSize += this._GetDocumentsSize(processedDocumentsOIDs);
            }

            // получаем размер квоты
            var oids = this.ObjectHolder.Session.ObjectDataManager.GetChildren(
                new OID[] { QuotaStorage.Objects.QuotaStorageOID },
                new TPropertyTag[] { QuotaStorage.Attributes.Quotas.Tag },
                new TableRestrictionHelper(
                    4,
                    new IRestrictionHelper[]
                    {
                        new PropertyRestrictionHelper(UserQuota.Attributes.User.Tag, this.ObjectHolder.Session.ActAsUserOID, 4)
                    }).GetTableRestriction(),
                true,
                true);

            // The query above asks the quota storage for quota children restricted by the acting
            // user's OID. When nothing matches, the limit stored on the quota storage object
            // itself is used. Otherwise the first matching quota is read. If the first returned
            // value carries another tag, _Quota stays 0 and the label shows no quota.
            if (oids == null || oids.Length < 1)
            {
                var vals = this.ObjectHolder.Session.ObjectDataManager.GetProperties(
                    QuotaStorage.Objects.QuotaStorageOID,
                    new TPropertyTag[] { BaseQuota.Attributes.DataStorageSizeLimit.Tag });

                if (vals != null && PropertyTag.Equals(vals[0].PropertyTag, BaseQuota.Attributes.DataStorageSizeLimit.Tag))
                {
                    this._Quota = vals[0].Value.GetliVal();
                }
            }
            else
            {
                // Only the first match is read; any further quotas returned are ignored.
                var oid = oids[0];
                var vals = this.ObjectHolder.Session.ObjectDataManager.GetProperties(
                    oid,
                    new TPropertyTag[] { BaseQuota.Attributes.DataStorageSizeLimit.Tag });

                if (vals != null && PropertyTag.Equals(vals[0].PropertyTag, BaseQuota.Attributes.DataStorageSizeLimit.Tag))
                {
                    this._Quota = vals[0].Value.GetliVal();
                }
            }

            // This last report shows the final total together with the quota. RunWorkerCompleted
            // follows and makes the label bold.
            this._BackgroundWorker.ReportProgress(0);
        }

        /// <summary>
        /// Получение размера документов папки.
        /// </summary>
        /// <param name="processedDocumentsOIDs"></param>
        /// <returns></returns>
        private long _GetDocumentsSize(OID[] processedDocumentsOIDs)
        {
            // One call fetches ObjectSize for the whole batch and returns one value array per OID.
            // Null rows, and rows whose first value has another tag, add nothing. For example,
            // sizes 100, a null row and 250 sum to 350. A null result for the whole batch counts
            // as 0.
            var sizes = this.ObjectHolder.Session.ObjectDataManager.GetProperties(processedDocumentsOIDs, new TPropertyTag[] { PropertyTags.ObjectSize });
            if (sizes == null)
            {
                return 0;
            }

            var size = 0L;
            for (var valuesIndex = 0; valuesIndex < sizes.Length; valuesIndex++)
            {
                if (sizes[valuesIndex] == null)
                {
                    continue;
                }

                if (!sizes[valuesIndex][0].PropertyTag.IsEquals(PropertyTags.ObjectSize))
                {
                    continue;
                }

                var subSize = sizes[valuesIndex][0].Value.GetliVal();
                size = size + subSize;
            }

            return size;
        }

        /// <summary>
        /// Заголовок формы.
        /// </summary>
        protected override string FormText
        {
            get
            {
                return Resource.FormName;
            }
        }

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// Получение строкового значения атрибута.
        /// </summary>
        /// <param name="attributeTag">Тег атрибута.</param>
        /// <returns>Значение или пустая строка.</returns>
        private string _GetStringValue(TPropertyTag attributeTag)
        {
            // Any null holder, missing property or property without a value gives an empty string,
            // so the text boxes never receive null.
            if (this.ObjectHolder != null && this.ObjectHolder[attributeTag] != null && this.ObjectHolder[attributeTag].Exists)
            {
                return this.ObjectHolder[attributeTag].StringValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Получение значения атрибута типа OID.
        /// </summary>
        /// <param name="attributeTag">Тег атрибута.</param>
        /// <returns>Значение или неуказанный OID.</returns>
        private OID _GetOIDValue(TPropertyTag attributeTag)
        {
            // Falls back to OIDConverter.Unspecified, which _InitComboBox then matches to no
            // category, leaving _CurrentCategory null.
            if (this.ObjectHolder != null && this.ObjectHolder[attributeTag] != null && this.ObjectHolder[attributeTag].Exists)
            {
                return this.ObjectHolder[attributeTag].OID;
            }

            return OIDConverter.Unspecified;
        }

        /// <summary>
        /// Инициализация нового объекта.
        /// </summary>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            // After base initialisation, activates the first in-place view whose form is this
            // control and stops there; if no view matches, nothing is activated.
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);

            foreach (IInplaceFormView inplaceFormView in this.InplaceFormCollectionContainer)
            {
                if (inplaceFormView.InplaceForm.Equals(this))
                {
                    inplaceFormView.Activate();
                    return;
                }
            }
        }

        /// <summary>
        /// Активация представления.
        /// </summary>
        public override void Activate()
        {
            // Moves the keyboard focus to the name box after the base activation.
            base.Activate();
            this._NameTextBox.Focus();
        }

        /// <summary>
        /// Определяет, доступно ли действие выдачи копии папки.
        /// </summary>
        /// <returns></returns>
        private bool _UpdateActionsButtons()
        {
            // Returns true only when all four conditions hold: an object is loaded, the user is in
            // the administrators group, the category is not the messages folder category or
            // derived from it, and the object has a unique name value. IsUserInGroups returns one
            // answer per group passed, so [0] is the administrators answer. The result sets the
            // copy wizard's visibility in ActivateRoutine and SaveCompleted.
            if (this.ObjectHolder == null)
            {
                return false;
            }

            if (!this.ObjectHolder.Session.IsUserInGroups(new OID[] { AccessControlObjects.AdministratorsGroupOID })[0])
            {
                return false;
            }

            if (this.ObjectHolder.Category.IsOrInheritedFrom(MessagesFolder.CategoryOID))
            {
                return false;
            }

            // A folder without a unique name keeps the wizard hidden until SaveCompleted checks
            // again after a save.
            var uniqueNameProperty = this.ObjectHolder[CategoryPropertyTags.UniqueName];
            if (uniqueNameProperty == null || !uniqueNameProperty.Exists)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Видимость кнопки управления командами.
        /// </summary>
        public bool VisibleAccessToCommands
        {
            // Asks the server each time it is read and needs ObjectHolder to be set. Unlike
            // _UpdateActionsButtons, it checks only group membership.
            get
            {
                if (!this.ObjectHolder.Session.IsUserInGroups(new OID[] { AccessControlObjects.AdministratorsGroupOID })[0])
                {
                    return false;
                }

                return true;
            }
        }

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
        }

        /// <summary>
        /// Выполнение действия.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles its own actions first. The two names then select this
            // control's handlers, and any other name does nothing here.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionFolderDeployWizardName)
            {
                this._FolderDeployWizard_Perform();
                return;
            }

            if (actionUniqueName == ActionFolderDeployLinkName)
            {
                this._FolderDeployLink_Perform();
                return;
            }
        }

        /// <summary>
        /// Выдача ссылки на папку.
        /// </summary>
        private void _FolderDeployLink_Perform()
        {
            // The dialog receives only the session and the object's Id, so the object is saved
            // first. If the save is ignored, nothing opens. Errors from creating or showing the
            // dialog are shown in ExceptionForm and are not thrown to the caller.
            if (this.ObjectSite.SaveObject() == ActionStatus.Ignored)
            {
                return;
            }

            try
            {
                using (var form = new BusinessLogic.FolderDeployLink.FolderDeployLink(this.ObjectHolder.Session, this.ObjectHolder.Id, this._IsDictionary))
                {
                    form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.IssuingCopyFolderText);
            }
        }

        /// <summary>
        /// Мастер выдачи копии папки.
        /// </summary>
        private void _FolderDeployWizard_Perform()
        {
            // Uses the same save-then-open pattern as the link dialog, but without the dictionary
            // flag; ActivateRoutine and SaveCompleted keep this action hidden for dictionaries.
            if (this.ObjectSite.SaveObject() == ActionStatus.Ignored)
            {
                return;
            }

            try
            {
                using (var wizard = new FolderDeployWizard(this.ObjectHolder.Session, this.ObjectHolder.Id))
                {
                    wizard.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.IssuingCopyFolderText);
            }
        }

        protected override void ActivateRoutine()
        {
            // Clears the size text so no earlier figure shows before the worker's first report.
            this._SizeLabel.Text = string.Empty;

            this._LabelNoAccess.Visible = false;

            // _IsDictionary is decided here, before base.ActivateRoutine and _InitComboBox,
            // because the category list, the category dialog, both deploy actions and CanSave all
            // branch on it. Nothing in this class sets it back to false.
            if (this.ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID))
            {
                this._IsDictionary = true;
                this._AccessingFolderCommandsButton.Text = Resource.AccessToCommandsText;
            }

            // The radio buttons get their loaded state before _AdviceEvents subscribes their
            // CheckedChanged, so this initial selection raises no dirty event.
            this._InitializeExtendedFolderFlagCheckBoxes();

            base.ActivateRoutine();

            // The name box's handler is wired in InitializeComponent, so this assignment already
            // passes through _NameTextBox_TextChanged. The description handler is attached only
            // after its text is set, so loading the description reports no change.
            _NameTextBox.Text = this._GetStringValue(PropertyTags.DisplayName);
            this._DescriptionTextBox.Text = this._GetStringValue(PropertyTags.Description);
            this._DescriptionTextBox.TextChanged += new EventHandler(_DescriptionTextBox_TextChanged);
            // Shutdown removes the handlers subscribed here; activating again without a Shutdown
            // in between would attach them twice.
            this._AccessingFolderCommandsButton.Click += new EventHandler(_AccessingFolderCommandsButton_Click);
            //Работа с AccessToCommands
            _AccessingFolderCommandsButton.Visible = VisibleAccessToCommands;
            // Страница чисто под администраторов
            groupBox3.Visible = false;
            // Hidden by default; _InitComboBox shows it for administrators. The layout engine
            // reads _GroupBox3Visible, so the flag must always be set together with
            // groupBox3.Visible.
            this._GroupBox3Visible = false;

            // The link action is shown only to administrators, and for dictionaries its caption
            // and image switch to the dictionary versions. A null result means there is no action
            // manager or no such action, and this step is skipped.
            var folderDeployLink = this._FindActionByName(ActionFolderDeployLinkName);
            if (folderDeployLink != null)
            {
                folderDeployLink.Visible = this.ObjectHolder.Session.IsUserInGroups(new OID[] { AccessControlObjects.AdministratorsGroupOID })[0];
                if (_IsDictionary)
                {
                    folderDeployLink.Text = Resource.IssuingLinkDictionaryText;
                    folderDeployLink.Image = Resource.dictionary_link;
                }
            }

            var wizardIssuingCopyFolder = this._FindActionByName(ActionFolderDeployWizardName);
            if (wizardIssuingCopyFolder != null)
            {
                // The copy wizard is never shown for dictionaries; for other folders
                // _UpdateActionsButtons decides.
                wizardIssuingCopyFolder.Visible = _IsDictionary ? false : this._UpdateActionsButtons();
            }

            this._UNTextBox.Text = this._GetStringValue(CategoryPropertyTags.UniqueName);
            // Each text box allows two characters fewer than the server's maximum string property
            // size; for example, a maximum of 256 gives 254.
            this._UNTextBox.MaxLength = ObjectHolder.Session.FeaturesProvider.MaxStringPropertySize - 2;
            this._NameTextBox.MaxLength = ObjectHolder.Session.FeaturesProvider.MaxStringPropertySize - 2;
            this._DescriptionTextBox.MaxLength = ObjectHolder.Session.FeaturesProvider.MaxStringPropertySize - 2;

            // Runs after _IsDictionary is known and before _AdviceEvents, so filling the combo box
            // and setting its selected item do not reach FolderTypeComboBox_ValueChanged.
            this._InitComboBox();

            // The category icon is used only when it is at least 48 by 48, and it is scaled to
            // exactly 48 by 48. A smaller or missing icon falls back to the stock folder image.
            var categoryImage = IconManager.LoadIcon(this.ObjectHolder.Category);
            if (categoryImage != null && categoryImage.Height >= ImageSize && categoryImage.Width >= ImageSize)
            {
                this._NamePictureBox.Image = IconManager.FixSize(categoryImage, new Size(ImageSize, ImageSize));
            }
            else
            {
                this._NamePictureBox.Image = Resource.folder;
            }

            this.ObjectHolder.Session.ObjectDataManager.GetChildren(this.ObjectHolder.Id,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag);

            // With no single row selected, this disables both move buttons.
            this._UpdateSubfolderOrderUpDownState();
            
            // Finds the first in-place view that holds the Documents container, has not been
            // activated yet and is not hidden. It is activated below, and only for an existing
            // folder.
            IInplaceFormView documentPresenter = null;
            foreach (IInplaceFormView inpacePresenter in this.InplaceFormCollectionContainer)
            {
                var objectContainerInplaceForm = inpacePresenter.InplaceForm as IObjectContainerInplaceForm;
                if (objectContainerInplaceForm == null)
                    continue;

                if (objectContainerInplaceForm.ContainerAttribute == null)
                    continue;

                if (!objectContainerInplaceForm.ContainerAttribute.Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
                    continue;

                if (inpacePresenter.WasActivated)
                    continue;

                if ((inpacePresenter.FormInfo.Context & FormContext.Hidden) == FormContext.Hidden)
                    continue;

                documentPresenter = inpacePresenter;
                break;
            }
            
            // For a new folder the whole ordering group is hidden.
            if (this.IsNew == true)
            {
                _SubfolderOrderUpdateState(false, false);
            }
            else
            {
                // For an existing folder, the stored sort tag decides. No tag means plain sorting
                // with the box unchecked. The OrderOfFolderInTree tag checks the box, which loads
                // the list through _EnableCustomSortingCheckBox_CheckedChanged;
                // _SubfoldersCustomSortOrder is set first, so that handler finds no difference and
                // Dirty stays false. Any other tag leaves the box as it is and shows the group
                // disabled.
                bool enable = true;
                var sortTagFoldersInTreeProperty = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.SortTagFoldersInTree.Tag];
                if (sortTagFoldersInTreeProperty == null || !sortTagFoldersInTreeProperty.Exists)
                {
                    this._SubfoldersCustomSortOrder = false;
                    this._EnableCustomSortingCheckBox.Checked = false;
                }
                else if (PropertyTag.Equals(PropertyTag.FromInt32(sortTagFoldersInTreeProperty.IntValue), Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.OrderOfFolderInTree.Tag))
                {
                    this._SubfoldersCustomSortOrder = true;
                    this._EnableCustomSortingCheckBox.Checked = true;
                }
                else
                {
                    this._SubfoldersCustomSortOrder = false;
                    enable = false;
                }
                // enable is true in the first two cases, and the group is shown in all three.
                this._SubfolderOrderUpdateState(enable, true);
                if (documentPresenter != null)
                {
                    documentPresenter.Activate();
                }
            }
            // The radio buttons, combo box and category button are subscribed only now, after
            // every control holds its loaded value.
            _AdviceEvents();

            // Regular weight marks the size as still being counted; RunWorkerCompleted switches it
            // to bold.
            this._SizeLabel.Visible = true;
            this._SizeLabel.Font = new Font(this._SizeLabel.Font, FontStyle.Regular);
            // Sizes are counted only for folders whose category is, or inherits from, the messages
            // folder category; other folders keep an empty label. A new worker is created on every
            // activation, and Shutdown unhooks and disposes it.
            if (this.ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(this.ObjectHolder.CategoryId, MessagesFolder.Category.OID) == true)
            {
                //запускаем асинхронный поток для рассчета размера папки
                this._BackgroundWorker = new BackgroundWorker();
                this._BackgroundWorker.WorkerReportsProgress = true;
                this._BackgroundWorker.WorkerSupportsCancellation = true;
                this._BackgroundWorker.DoWork += new DoWorkEventHandler(this._BackgroundWorker_DoWork);
                this._BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._BackgroundWorker_RunWorkerCompleted);
                this._BackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this._BackgroundWorker_ProgressChanged);
                this._BackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Найти action по имени.
        /// </summary>
        /// <param name="name">Имя.</param>
        /// <returns></returns>
        private IAction _FindActionByName(string name)
        {
            // Returns null when no action manager is set, so callers need a single null check for
            // both cases.
            if (this._ActionManager == null)
            {
                return null;
            }

            return this._ActionManager.FindAction(name);
        }

        /// <summary>
        /// Инициализация comboBox
        /// </summary>
        private void _InitComboBox()
        {
            // Only the combo box items are cleared here; _FolderCategoryInfos, which the loop
            // below appends to, is emptied in Shutdown.
            this.CategoryComboBox.Items.Clear();

            // Non-administrators get an empty combo box, and the group box stays hidden.
            if (!this.Session.IsUserInGroups(new OID[] { AccessControlObjects.AdministratorsGroupOID })[0])
            {
                return;
            }

            this.groupBox3.Visible = true;
            this._GroupBox3Visible = true;
            var oid = this._GetOIDValue(PropertyTags.ObjectCategoryOID);

            OID[] oids = null;
            OID[] dictionariesOids = null;

            // Both the folder and the dictionary child categories are fetched whatever the object
            // is; the flag picks one list below. The early return covers a missing or empty folder
            // list, even when the object is a dictionary.
            oids = Session.ObjectDataManager.CategoriesManager.GetChildCategories(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID, false);
            dictionariesOids = Session.ObjectDataManager.CategoriesManager.GetChildCategories(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID, false);

            if (this.ObjectHolder.Session == null || this.ObjectHolder == null || oids == null || oids.Length == 0)
            {
                return;
            }

            // The code pairs row i of each result with OID i, so each category is matched to its
            // display name by position.
            var propertyValueHolders = Session.GetObjectsProperties(oids, new TPropertyTag[] { PropertyTags.DisplayName });
            var dictionariesproperty = Session.GetObjectsProperties(dictionariesOids, new TPropertyTag[] { PropertyTags.DisplayName });

            var categoryOids = oids;
            var categoValueHolders = propertyValueHolders;
            if (_IsDictionary)
            {
                categoryOids = dictionariesOids;
                categoValueHolders = dictionariesproperty;
            }

            if (categoValueHolders != null)
            {
                // Null rows are skipped, and a row whose name value does not exist gives a
                // category with empty text. The entry whose OID equals the object's category
                // becomes _CurrentCategory; if none matches, it stays null and nothing is
                // selected.
                for (var i = 0; i < categoryOids.Length; i++)
                {
                    var currentCategory = string.Empty;
                    var subPropertyValueHolders = categoValueHolders[i];
                    if (subPropertyValueHolders == null)
                    {
                        continue;
                    }
                    if (subPropertyValueHolders[0].Exists)
                    {
                        currentCategory = subPropertyValueHolders[0].Property.GetstrVal();
                    }

                    var categoryInfo = new FolderCategoryInfo(categoryOids[i], currentCategory);
                    this._FolderCategoryInfos.Add(categoryInfo);

                    if (OIDExtensions.IsEquals(categoryOids[i], oid))
                    {
                        _CurrentCategory = categoryInfo;
                    }
                }
            }

            // The combo box is Sorted, so items appear in text order, not server order.
            // SelectedItem finds _CurrentCategory among the added items, and null selects nothing.
            this.CategoryComboBox.Items.AddRange(this._FolderCategoryInfos.ToArray());
            this.CategoryComboBox.SelectedItem = this._CurrentCategory;
        }

        /// <summary>
        /// Инициализация чекбоксов, которые зависят от объекта.
        /// </summary>
        private void _InitializeExtendedFolderFlagCheckBoxes()
        {
            // The helper reads the flag from the object, and the value is kept in
            // _ExtendedFolderFlag as the baseline for ExtendFolderFlagsDirty. ShowUnreadCount and
            // ShowContentCount select their own buttons; every other value selects the hide
            // button.
            this._ExtendedFolderFlagsHelper.Initialize(ObjectHolder);
            this._ExtendedFolderFlag = this._ExtendedFolderFlagsHelper.ExtendedFolderFlag;
            switch (this._ExtendedFolderFlag)
            {
                case ExtendedFolderFlagEnum.ShowUnreadCount:
                    _ShowUnreadRadioButton.Checked = true;
                    break;
                case ExtendedFolderFlagEnum.ShowContentCount:
                    _ShowTotalRadioButton.Checked = true;
                    break;
                default:
                    _HideCountRadioButton.Checked = true;
                    break;
            }
            
        }

        /// <summary>
        /// Подписка на собственные события компонентов формы.
        /// </summary>
        private void _AdviceEvents()
        {
            // Each subscription here has a matching removal in _UnadviceEvents. Removing through a
            // new delegate works because delegates for the same method and target compare equal.
            this._ShowUnreadRadioButton.CheckedChanged += new EventHandler(_RadioButton_CheckedChanged);
            this._ShowTotalRadioButton.CheckedChanged += new EventHandler(_RadioButton_CheckedChanged);
            this._HideCountRadioButton.CheckedChanged += new EventHandler(_RadioButton_CheckedChanged);
            this.CategoryComboBox.SelectedIndexChanged += new EventHandler(this.FolderTypeComboBox_ValueChanged);
            this._OpenFolderCatoriesButton.Click += new EventHandler(_OpenFolderCatoriesButton_Click);
        }
        
        /// <summary>
        /// Клик по кнопке _OpenFolderCatoriesButton.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void _OpenFolderCatoriesButton_Click(object sender, EventArgs e)
        {
            // Passes every category loaded by _InitComboBox to the dialog. It preselects the
            // pending choice if there is one, otherwise the saved category, otherwise Unspecified.
            var folderOIDs = new List<OID>();
            for (int i = 0; i < this._FolderCategoryInfos.Count; i++)
                folderOIDs.Add(this._FolderCategoryInfos[i].Oid);

            var selectedOID = _CurrentCategory != null ? _CurrentCategory.Oid : OIDConverter.Unspecified;
            if (_NewSelectedCategory != null)
            {
                selectedOID = _NewSelectedCategory.Oid;
            }

            using (FolderCategoriesForm form = new FolderCategoriesForm(this.ObjectHolder.Session, folderOIDs.ToArray(), selectedOID))
            {
                if (_IsDictionary)
                {
                    form.Text = Resource.DirectoryСategoriesFormText;
                    form.Icon = Resource.dictionary_ico;
                }
                    

                // After OK, if no saved category was found, the new OID goes straight to
                // ProcessValueChanged with Unspecified as the old value. Otherwise the matching
                // combo item is selected, which raises FolderTypeComboBox_ValueChanged to record
                // the change. An OID not in the list changes nothing.
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                var newSelectedOID = form.SelectedCategoryFolderOID;
                if (this._CurrentCategory == null)
                {
                    this.ProcessValueChanged<OID>(PropertyTags.ObjectCategoryOID, OIDConverter.Unspecified, newSelectedOID);
                    return;
                }

                for (int i = 0; i < this._FolderCategoryInfos.Count; i++)
                {
                    if (this._FolderCategoryInfos[i].Oid.IsEquals(newSelectedOID))
                    {
                        this.CategoryComboBox.SelectedItem = this._FolderCategoryInfos[i];
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик события изменения выбора чекбоксов
        /// </summary>
        /// <param name="sender">Чекбокс, изменение состояния которого послужило событием.</param>
        /// <param name="e">Параметры события.</param>
        private void _RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Only raises DirtyChanged. ExtendFolderFlagsDirty decides dirtiness by comparing with
            // the loaded flag, so switching back to the loaded choice makes the form clean again.
            // One switch fires this twice, once for the button that is unchecked and once for the
            // one that is checked.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Отписка от собственных событий компонентов формы.
        /// </summary>
        private void _UnadviceEvents()
        {
            // Called from Shutdown before base.Shutdown. The handlers attached directly in
            // ActivateRoutine are removed separately at the end of Shutdown.
            this._ShowUnreadRadioButton.CheckedChanged -= new EventHandler(_RadioButton_CheckedChanged);
            this._ShowTotalRadioButton.CheckedChanged -= new EventHandler(_RadioButton_CheckedChanged);
            this._HideCountRadioButton.CheckedChanged -= new EventHandler(_RadioButton_CheckedChanged);
            this.CategoryComboBox.SelectedIndexChanged -= new EventHandler(this.FolderTypeComboBox_ValueChanged);
            this._OpenFolderCatoriesButton.Click -= new EventHandler(_OpenFolderCatoriesButton_Click);
        }

        /// <summary>
        /// Обработчик изменения имени папки.
        /// </summary>
        protected virtual void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, and also when ActivateRoutine loads the name, because
            // InitializeComponent wires it. The base method gets the raw text; CanSave trims it
            // only to test for emptiness.
            ProcessStringValueChanged(this._NameTextBox.Text, PropertyTags.DisplayName);
        }

        /// <summary>
        /// Обработчик изменения описания папки.
        /// </summary>
        private void _DescriptionTextBox_TextChanged(object sender, EventArgs e)
        {
            // Subscribed in ActivateRoutine after the loaded text is set, and removed in Shutdown.
            ProcessStringValueChanged(this._DescriptionTextBox.Text, PropertyTags.Description);
        }

        /// <summary>
        /// Обработчик изменения уникального имени папки.
        /// </summary>
        private void _UNTextBox_TextChanged(object sender, EventArgs e)
        {
            // Like the name box, this is wired in InitializeComponent, so loading the unique name
            // in ActivateRoutine also passes through here.
            ProcessStringValueChanged(this._UNTextBox.Text, CategoryPropertyTags.UniqueName);
        }

        /// <summary>
        /// Обработчик события изменения значения типа папки.
        /// </summary>
        /// <param name="sender">
        /// Тип папки, изменение значения которого послужило событием.
        /// </param>
        /// <param name="e">Параметры события.</param>
        private void FolderTypeComboBox_ValueChanged(object sender, EventArgs e)
        {
            // The new item is kept as _NewSelectedCategory so the category dialog preselects it
            // before a save. The change is reported against the saved category, or against
            // Unspecified when none matched. SaveCompleted then makes the selection the new
            // _CurrentCategory.
            _NewSelectedCategory = (FolderCategoryInfo)CategoryComboBox.SelectedItem;
            if (_CurrentCategory == null)
            {
                ProcessValueChanged<OID>(PropertyTags.ObjectCategoryOID, OIDConverter.Unspecified, this._NewSelectedCategory.Oid);
                return;
            }

            ProcessValueChanged<OID>(PropertyTags.ObjectCategoryOID, this._CurrentCategory.Oid, this._NewSelectedCategory.Oid);
        }

        /// <summary>
        /// Изменялась ли форма.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                // The form counts as changed when the base properties, the count choice or the
                // subfolder order differ from what was loaded.
                return base.Dirty || this.ExtendFolderFlagsDirty || this.SubfoldersCustomSortOrderDirty;
            }
        }

        /// <summary>
        /// Изменялись ли расширенные флаги папки.
        /// </summary>
        private bool ExtendFolderFlagsDirty
        {
            get
            {
                // Before activation the radio buttons hold no loaded state, so no difference is
                // reported.
                if (!Activated)
                    return false;

                return this._ExtendedFolderFlag != this._GetCurrentExtendedFolderFlagCheckBoxState();
            }
        }

        /// <summary>
        /// Изменялась ли пользовательская сортировка группы папок
        /// </summary>
        private bool SubfoldersCustomSortOrderDirty
        {
            get
            {
                // True when the check box differs from the loaded state or any row was moved. The
                // moved flag is cleared by a reload of the list, a save and Shutdown.
                return this._SubfoldersCustomSortOrder != this._EnableCustomSortingCheckBox.Checked
                    || this._SubfoldersCustomSortOrderChanged == true;
            }
        }

        /// <summary>
        /// Можно ли сохранять свойства.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // An inactive form is not checked. Otherwise the trimmed name must not be empty: a
                // name of only spaces counts as empty, shows a warning and blocks the save.
                if (!Activated)
                    return true;
                
                var newValue = _NameTextBox.Text.Trim();
                if (string.IsNullOrEmpty(newValue))
                {
                    MessageBox.Show(Resource.NoNameText, Resource.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // For a dictionary whose parent is, or inherits from, a documents library, this
                // counts the parent's dictionaries that match a restriction built from the new
                // name and this object's OID. Any non-zero count shows a warning and blocks the
                // save.
                if (this._IsDictionary && ObjectHolder.Parent.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Category.OID))
                {
                    var tableRestriction = new TableRestrictionHelper(0,
                        new IRestrictionHelper[]
                        {
                            new ContentRestrictionHelper(PropertyTags.DisplayName, newValue, 65536),
                            new PropertyRestrictionHelper(PropertyTags.ObjectOID, this.ObjectHolder.Id, 5)
                        }).GetTableRestriction();
                    var countDicDirUnderDocLibByName = ObjectHolder.Session.ObjectDataManager.GetChildrenCount(ObjectHolder.Parent.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes.Dictionaries.Tag, tableRestriction);
                    if (countDicDirUnderDocLibByName != 0)
                    {
                        MessageBox.Show(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.Resources.DictionaryFolderFormAlreadyExists, Resource.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Логика сохранения.
        /// </summary>
        protected override void SaveRoutine()
        {
            // The base class saves first. Then the count flag and the subfolder order are written,
            // each only when its own dirty test holds.
            base.SaveRoutine();
            this._SetShowUnreadFlag();
            this._SaveSubfoldersCustomSortOrder();
        }

        /// <summary>
        /// Событие, возникающее после завершения сохранения.
        /// </summary>
        public override void SaveCompleted()
        {
            // The wizard action is checked again because a save can give the folder a unique name,
            // one of the conditions in _UpdateActionsButtons. The combo selection becomes the
            // baseline for FolderTypeComboBox_ValueChanged, and the pending choice is cleared so
            // the category dialog preselects the saved category.
            base.SaveCompleted();
            if (!Activated) return;

            var wizardIssuingCopyFolder = this._FindActionByName(ActionFolderDeployWizardName);
            if (wizardIssuingCopyFolder != null)
            {
                // Когда словарь не показывается кнопка
                wizardIssuingCopyFolder.Visible = _IsDictionary ? false : this._UpdateActionsButtons();
            }

            this._CurrentCategory = (FolderCategoryInfo)this.CategoryComboBox.SelectedItem;
            this._NewSelectedCategory = null;
        }

        /// <summary>
        /// Записывает значение поля "показывать 'жирным' папки с изменённым содержимьым" в БД.
        /// </summary>
        private void _SetShowUnreadFlag()
        {
            // Skips the write when the choice equals the loaded flag. After SetProperty, the
            // helper's value is copied back as the new baseline, so the flag no longer counts as
            // dirty.
            if (!this.ExtendFolderFlagsDirty)
                return; 
            this._ExtendedFolderFlagsHelper.ExtendedFolderFlag = this._GetCurrentExtendedFolderFlagCheckBoxState();
            this._ExtendedFolderFlagsHelper.SetProperty();
            this._ExtendedFolderFlag = this._ExtendedFolderFlagsHelper.ExtendedFolderFlag;
        }

        /// <summary>
        /// Вычитывает значения с чекбоксов. 
        /// </summary>
        /// <returns>Состояние чекбоксов.</returns>
        private ExtendedFolderFlagEnum _GetCurrentExtendedFolderFlagCheckBoxState()
        {
            // Reads the buttons in a fixed order; with none checked the result is
            // HideAdditionalData, the same as the hide button.
            if (this._ShowUnreadRadioButton.Checked)
            {
                return ExtendedFolderFlagEnum.ShowUnreadCount;
            }
            else if (this._ShowTotalRadioButton.Checked)
            {
                return ExtendedFolderFlagEnum.ShowContentCount;
            }
            
            return ExtendedFolderFlagEnum.HideAdditionalData;
        }

        /// <summary>
        /// Действия при закрытии формы.
        /// </summary>
        public override void Shutdown()
        {
            // Unchecking first fires _EnableCustomSortingCheckBox_CheckedChanged, which stays
            // wired from InitializeComponent, so the list and the loaded flag are cleared. The
            // three flags are then reset, so the next activation starts unchecked and clean.
            this._EnableCustomSortingCheckBox.Checked = false;
            this._SubfoldersCustomSortOrder = false;
            this._SubfoldersCustomSortOrderLoaded = false;
            this._SubfoldersCustomSortOrderChanged = false;
            
            this._UnadviceEvents();
            base.Shutdown();

            // фоновый процесс
            if (this._BackgroundWorker != null)
            {
                // The handlers are removed before Dispose, so no later report or completion from
                // this worker reaches the control.
                this._BackgroundWorker.DoWork -= new DoWorkEventHandler(this._BackgroundWorker_DoWork);
                this._BackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this._BackgroundWorker_RunWorkerCompleted);
                this._BackgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(this._BackgroundWorker_ProgressChanged);
                this._BackgroundWorker.Dispose();
                this._BackgroundWorker = null;
            }

            // Clears the category state that _InitComboBox fills, so the next activation rebuilds
            // it from the server.
            this._FolderCategoryInfos.Clear();
            this._CurrentCategory = null;

            this._ExtendedFolderFlagsHelper.Shutdown();

            this._SubfoldersOrderList.Items.Clear();
            // These two handlers were attached in ActivateRoutine itself rather than in
            // _AdviceEvents, so they are removed here.
            this._DescriptionTextBox.TextChanged -= new EventHandler(this._DescriptionTextBox_TextChanged);
            //Работа с AccessToCommands
            this._AccessingFolderCommandsButton.Click -= new EventHandler(_AccessingFolderCommandsButton_Click);
        }

        /// <summary>
        /// Обновление видимости группы контроллов.
        /// </summary>
        private void _SubfolderOrderUpdateState(bool enable, bool show)
        {
            // When show is false, the list, both buttons and the check box are hidden. When it is
            // true, they are shown and all four get Enabled = enable. With enable true, the
            // buttons are then set from the selection; with false that step is skipped, so they
            // stay disabled.
            if (show == false)
            {
                this._SubfolderOrderMoveDown.Visible = this._SubfolderOrderMoveUpButton.Visible = this._SubfoldersOrderList.Visible =
                    this._EnableCustomSortingCheckBox.Visible = false;
            }
            else
            {
                this._SubfolderOrderMoveDown.Visible = this._SubfolderOrderMoveUpButton.Visible = this._SubfoldersOrderList.Visible =
                    this._EnableCustomSortingCheckBox.Visible = true;
                this._SubfolderOrderMoveDown.Enabled = this._SubfolderOrderMoveUpButton.Enabled = this._SubfoldersOrderList.Enabled =
                    this._EnableCustomSortingCheckBox.Enabled = enable;
                if (enable == true)
                {
                    _UpdateSubfolderOrderUpDownState();
                }
            }
        }

        /// <summary>
        /// Нажатие на checkBox пользовательской сортировки.
        /// </summary>
        private void _EnableCustomSortingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Checking loads the list in the background, at most once while the loaded flag is
            // set. Unchecking disables the buttons, empties the list and clears the flag, so the
            // next check loads it again. Either way the form re-evaluates Dirty.
            if (this._EnableCustomSortingCheckBox.Checked == true)
            {
                this._SubfoldersCustomSortOrderLoad();
            }
            else
            {
                this._SubfolderOrderMoveUpButton.Enabled = this._SubfolderOrderMoveDown.Enabled = false;
                this._SubfoldersOrderList.Items.Clear();
                this._SubfoldersCustomSortOrderLoaded = false;
            }

            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Нажатие на кнопку переместить текущий элемент вверх.
        /// </summary>
        private void _SubfolderOrderMoveUpButton_Click(object sender, EventArgs e)
        {
            // Acts only when exactly one row is selected. _UpdateSubfolderOrderUpDownState enables
            // this button only for rows above index 0, so index - 1 stays in range.
            if (this._SubfoldersOrderList.SelectedIndices.Count != 1)
            {
                return;
            }

            var index = this._SubfoldersOrderList.SelectedIndices[0];
            if (index > this._SubfoldersOrderList.Items.Count - 1)
            {
                return;
            }

            // The row is removed and reinserted one place higher between BeginUpdate and
            // EndUpdate, so the list is not redrawn between the two steps. For example, the row at
            // 3 is removed and inserted at 2, and the old row 2 shifts to 3. Selecting it again
            // raises SelectedIndexChanged, which sets the buttons for the new position.
            this._SubfoldersOrderList.BeginUpdate();
            try
            {
                var restoreSelectedItem = this._SubfoldersOrderList.Items[index];
                this._SubfoldersOrderList.Items.Remove(restoreSelectedItem);

                // переходим к новому id
                index--;

                this._SubfoldersOrderList.Items.Insert(index, restoreSelectedItem);
                this._SubfoldersOrderList.Items[index].Selected = true;
            }
            finally
            {
                this._SubfoldersOrderList.EndUpdate();
            }
            this._SubfoldersOrderList.Focus();

            // Marks the order as changed, so Dirty is true even though the check box itself did
            // not change.
            this._SubfoldersCustomSortOrderChanged = true;
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Нажатие на кнопку переместить текущий элемент вниз.
        /// </summary>

        private void _SubfolderOrderMoveDown_Click(object sender, EventArgs e)
        {
            // Mirrors moving up. The button is enabled only above the last row, so after the
            // removal index + 1 is at most Count. For example, in a list of 3 the row at 1 is
            // removed, leaving 2 rows, and is inserted at 2, which appends it.
            if (this._SubfoldersOrderList.SelectedIndices.Count != 1)
            {
                return;
            }

            this._SubfoldersOrderList.BeginUpdate();
            try
            {
                var index = this._SubfoldersOrderList.SelectedIndices[0];
                var restoreSelectedItem = this._SubfoldersOrderList.Items[index];
                this._SubfoldersOrderList.Items.Remove(restoreSelectedItem);

                // переходим к новому id
                index++;

                this._SubfoldersOrderList.Items.Insert(index, restoreSelectedItem);
                this._SubfoldersOrderList.Items[index].Selected = true;
            }
            finally
            {
                this._SubfoldersOrderList.EndUpdate();
            }
            this._SubfoldersOrderList.Focus();

            this._SubfoldersCustomSortOrderChanged = true;
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Сохраняет пользовательскую сортировку.
        /// </summary>
        private void _SaveSubfoldersCustomSortOrder()
        {
            // Returns without writing when the box matches the loaded state and no row was moved.
            // Otherwise the current state becomes the new baseline before anything is written.
            if (this._SubfoldersCustomSortOrder == this._EnableCustomSortingCheckBox.Checked &&
                this._SubfoldersCustomSortOrderChanged == false)
            {
                return;
            }

            this._SubfoldersCustomSortOrder = this._EnableCustomSortingCheckBox.Checked;
            this._SubfoldersCustomSortOrderChanged = false;

            // задание порядка сортировки
            if (this._EnableCustomSortingCheckBox.Checked == false)
            {
                // Unchecking deletes the sort tag value on ObjectHolder and writes no positions.
                ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.SortTagFoldersInTree.Tag].DeleteValue();
                return;
            }
            else
            {
                // Checking stores the OrderOfFolderInTree tag, converted to Int32, as the folder's
                // sort tag. ActivateRoutine compares against this same value to decide whether the
                // box is checked.
                ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.SortTagFoldersInTree.Tag].IntValue =
                    PropertyTag.ToInt32(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.OrderOfFolderInTree.Tag);
            }

            // With the box checked but the list empty, only the tag is set.
            if (this._SubfoldersOrderList.Items.Count == 0)
            {
                return;
            }

            // Each subfolder gets its list position as its OrderOfFolderInTree value; for example,
            // rows A, B and C get 0, 1 and 2. All rows are written in one SetProperties call
            // straight to ObjectDataManager.
            var oids = new OID[this._SubfoldersOrderList.Items.Count];
            var propValues = new ObjectProperty[this._SubfoldersOrderList.Items.Count][];

            for (int i = 0; i < this._SubfoldersOrderList.Items.Count; i++)
            {
                var folderInfo = (FolderHolder)this._SubfoldersOrderList.Items[i].Tag;
                oids[i] = folderInfo.ID;
                propValues[i] = new ObjectProperty[] { ObjectPropertyBuilder.Create(i, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.OrderOfFolderInTree.Tag) };
            }

            ObjectHolder.Session.ObjectDataManager.SetProperties(oids, propValues);
        }

        /// <summary>
        /// Нажатие на выбор нового пользовательского элемента сортировки.
        /// </summary>
        private void _SubfoldersOrderList_SelectedIndexChanged(object sender, EventArgs e)
        {
            _UpdateSubfolderOrderUpDownState();
        }

        /// <summary>
        /// Обновление видимости группы кнопок.
        /// </summary>
        private void _UpdateSubfolderOrderUpDownState()
        {
            // Hides the no-access message first, then disables both buttons unless exactly one row
            // is selected.
            this._LabelNoAccess.Visible = false;
            if (this._SubfoldersOrderList.SelectedIndices.Count != 1)
            {
                this._SubfolderOrderMoveDown.Enabled = this._SubfolderOrderMoveUpButton.Enabled = false;
                return;
            }

            var index = this._SubfoldersOrderList.SelectedIndices[0];
            var folder = (FolderHolder)this._SubfoldersOrderList.Items[index].Tag;
            // A row the user may not modify disables both buttons and names that folder in the
            // message. Other rows can still be moved past it, which shifts its position.
            if (folder.CanModify == false)
            {
                this._SubfolderOrderMoveDown.Enabled = this._SubfolderOrderMoveUpButton.Enabled = false;

                var message = string.Format(Resource.NoAccessRightsToChangeFolderOrder, folder.ToString());
                
                this._LabelNoAccess.Visible = true;

                this._LabelNoAccess.Text = message;
                return;
            }

            // Down is enabled above the last row and up below the first. For example, in a list of
            // 3 the middle row enables both, row 0 only down and row 2 only up.
            if (index < this._SubfoldersOrderList.Items.Count - 1)
            {
                this._SubfolderOrderMoveDown.Enabled = true;
            }
            else
            {
                this._SubfolderOrderMoveDown.Enabled = false;
            }

            if (index > 0)
            {
                this._SubfolderOrderMoveUpButton.Enabled = true;
            }
            else
            {
                this._SubfolderOrderMoveUpButton.Enabled = false;
            }
        }

        /// <summary>
        /// Подгрузить пользовательскую сортировку.
        /// </summary>
        private void _SubfoldersCustomSortOrderLoad()
        {
            // The loaded flag is set before the work is queued, so checking the box again while
            // the query runs does not queue a second load.
            if (this._SubfoldersCustomSortOrderLoaded == true)
            {
                return;
            }

            this._SubfoldersCustomSortOrderLoaded = true;

            MonitoredThreadPoolLocalized.QueueUserWorkItem((state) =>
            {
                try
                {
                    // Clears the moved flag, because the freshly loaded order replaces any earlier
                    // moves.
                    _SubfoldersCustomSortOrderChanged = false;

                    // Runs on a thread-pool thread. It opens the children container of the Folders
                    // attribute, limits the fetched attributes to the category's display
                    // attribute, and adds the sort orders TreeHelper returns for this attribute
                    // and object.
                    var containerProperty = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag];
                    using (var container = containerProperty.OpenChildrenObjectsContainer())
                    {
                        container.FetchedAttributes.Clear();
                        container.FetchedAttributes.Add(new IAttributeDescriptionHolder[] { this.ObjectHolder.Category.DisplayAttribute });

                        var sortOrders = TreeHelper.GetSortOrders(containerProperty.Attribute, this.ObjectHolder);
                        for (var i = 0; i < sortOrders.Count; i++)
                        {
                            container.SortOrders.Add(sortOrders[i]);
                        }

                        // QueryObjects runs on the worker thread. The list is filled through
                        // Invoke, which blocks this thread until the UI work finishes, so the
                        // container is still open while the rows are built.
                        var subObjects = container.QueryObjects(0, true);
                        this.Invoke(new Action(() =>
                        {
                            this._SubfoldersOrderList.Clear();

                            if (subObjects != null && subObjects.Length > 0)
                            {
                                //пакетное получение информации о правах
                                var subObjectsOIDs = subObjects.Select(subObj => subObj.Id).ToArray();
                                // Modify rights for every subfolder come back in one call, and the
                                // loop pairs accesGrants[index] with subObjects[index].
                                var accesGrants = this.ObjectHolder.Session.ObjectDataManager.AccessControlManager.CanIModifyObjects(subObjectsOIDs);

                                for (var index = 0; index < subObjects.Length; index++)
                                {
                                    var subObj = subObjects[index];

                                    //информация о папке
                                    var folderInfo = new FolderHolder(subObj.Id, accesGrants[index], subObj.DisplayName);
                                    
                                    //добавление в контрол списока
                                    var listViewItem = new ListViewItem(subObj.DisplayName, IconManager.GetIconIndex(subObj.Session, subObj.Category, IconManager.IconTypes.CategoryObject));
                                    listViewItem.Tag = folderInfo;
                                    this._SubfoldersOrderList.Items.Add(listViewItem);
                                }
                            }

                            // Selecting the first row raises SelectedIndexChanged, which sets the
                            // move buttons for it.
                            if (this._SubfoldersOrderList.Items.Count > 0)
                            {
                                this._SubfoldersOrderList.Items[0].Selected = true;
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    // The loaded flag is cleared so that the next tick of the checkbox loads the
                    // list again, and the error is shown on the UI thread.
                    if (!this.IsDisposed && this.IsHandleCreated)
                    {
                        // BeginInvoke is called only while the control is not disposed and has a
                        // window handle; otherwise the error is not shown.
                        this.BeginInvoke(new Action(() =>
                        {
                            this._SubfoldersCustomSortOrderLoaded = false;
                            ExceptionForm.ShowException(ex, Resource.FormName);
                        }));
                    }
                }
            }, "_SubfoldersCustomSortOrderLoad");
        }

        /// <summary>
        /// Ctrl+A selects all the text in the text box that raised the event.
        /// </summary>
        private void _DescriptionTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                if (sender != null)
                {
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        /// <summary>
        /// Механизм размещения элементов представления.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get
            {
                // Every layout of this control goes through the shared engine below instead of the
                // default engine.
                return FolderControlLayoutEngine.Instance;
            }
        }

        private class FolderControlLayoutEngine : LayoutEngine
        {
            private static FolderControlLayoutEngine _Instance;

            public static FolderControlLayoutEngine Instance
            {
                get
                {
                    // Created on first access and shared by every FolderControl; it keeps no
                    // per-control state.
                    if (_Instance == null)
                    {
                        _Instance = new FolderControlLayoutEngine();
                    }
                    return _Instance;
                }
            }

            /// <summary>
            /// Returns false without moving anything when the container is not a visible
            /// FolderControl. Otherwise it stacks the controls from top to bottom, adding each
            /// height plus a gap to topMargin, and the subfolder list takes the height that
            /// remains.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                var folderControl = container as FolderControl;
                if (folderControl == null || folderControl.Visible == false)
                {
                    return false;
                }

                var leftMargin = 3;
                var topMargin = 3;
                var width = folderControl.Width - 10;

                // The picture sits at the left and the name group to its right. For example, a
                // 400-pixel control with a 48-pixel picture puts groupBox1 at x = 53 with width
                // 400 - 48 - 15 = 337, and the name box is 327 wide.
                folderControl._NamePictureBox.SetBounds(0, topMargin, folderControl._NamePictureBox.Width, folderControl._NamePictureBox.Height);
                var groupBox1Left = folderControl._NamePictureBox.Width + 5;
                var groupBox1Width = folderControl.Width - folderControl._NamePictureBox.Width - 15;
                var groupBox1Height = folderControl._NameTextBox.Height + 30;
                folderControl.groupBox1.SetBounds(groupBox1Left, topMargin, groupBox1Width, groupBox1Height);
                var nameTextBoxWidth = groupBox1Width - 10;
                folderControl._NameTextBox.SetBounds(6, 19, nameTextBoxWidth, folderControl._NameTextBox.Height);
                // The next row starts 10 pixels below the taller of the picture and the name
                // group.
                topMargin = topMargin + Math.Max(folderControl._NamePictureBox.Height, folderControl.groupBox1.Height) + 10;

                var groupElementWidth = folderControl.Width - 10;
                folderControl.groupBox2.SetBounds(leftMargin, topMargin, groupElementWidth, folderControl.groupBox2.Height);
                var descriptionTextBoxWidth = groupElementWidth - 10;
                var descriptionTextBoxHeight = folderControl.groupBox2.Height - 25;
                folderControl._DescriptionTextBox.SetBounds(6, 19, descriptionTextBoxWidth, descriptionTextBoxHeight);
                topMargin += folderControl.groupBox2.Height + 10;

                //Панелька с задачами для перемещения
                if (folderControl._MoveTasksPanel.Controls != null && folderControl._MoveTasksPanel.Controls.Count > 0)
                {
                    // The move-tasks panel takes space only when it holds a control. It spans the
                    // full control width, and its first child is stretched to width, the control
                    // width minus 10.
                    folderControl._MoveTasksPanel.BringToFront();
                    folderControl._MoveTasksPanel.SetBounds(0, topMargin, folderControl.Width, folderControl._MoveTasksPanel.Height);
                    //изменение ширины panel с задачами на перемещение отдельных документов
                    var moveTasks = folderControl._MoveTasksPanel.Controls[0];
                    moveTasks.SetBounds(3, 3, width, moveTasks.Height);
                    topMargin += folderControl._MoveTasksPanel.Height + 5;
                }
                else
                    folderControl._MoveTasksPanel.SendToBack();

                //AccessTo
                var accessWidth = width - folderControl._AccessingFolderCommandsButton.Width - 5;
                // The commands button sits at the right of the first radio button row. The radio
                // buttons and the check box are 20 pixels narrower than the button's left edge.
                // For example, width 390 and a 100-pixel button give accessWidth 285 and controls
                // 265 wide.
                var checkBoxWidth = accessWidth - 20;

                folderControl._ShowUnreadRadioButton.SetBounds(leftMargin, topMargin, checkBoxWidth, folderControl._ShowUnreadRadioButton.Height);
                folderControl._AccessingFolderCommandsButton.SetBounds(accessWidth, topMargin, folderControl._AccessingFolderCommandsButton.Width, folderControl._AccessingFolderCommandsButton.Height);
                topMargin += folderControl._ShowUnreadRadioButton.Height + 5;

                folderControl._ShowTotalRadioButton.SetBounds(leftMargin, topMargin, checkBoxWidth, folderControl._ShowTotalRadioButton.Height);
                topMargin += folderControl._ShowTotalRadioButton.Height + 5;
                
                folderControl._HideCountRadioButton.SetBounds(leftMargin, topMargin, checkBoxWidth, folderControl._HideCountRadioButton.Height);
                topMargin += folderControl._HideCountRadioButton.Height + 5;

                folderControl._EnableCustomSortingCheckBox.SetBounds(leftMargin, topMargin, checkBoxWidth, folderControl._EnableCustomSortingCheckBox.Height);
                topMargin += folderControl._EnableCustomSortingCheckBox.Height + 5;

                var namePeciatureBoxWidth = folderControl.Width - 30;
                folderControl._LabelNoAccess.SetBounds(20, topMargin, namePeciatureBoxWidth, folderControl._LabelNoAccess.Height);
                topMargin += folderControl._LabelNoAccess.Height + 2;

                // Размер списка папок
                var listViewHeight = folderControl.Height - topMargin - folderControl._SizeLabel.Height - 5;
                // The list gets the height left above the size label. For example, a 600-pixel
                // control with topMargin 300 and a 13-pixel label leaves 282, minus groupBox3's
                // height when that group is shown.
                if (folderControl._GroupBox3Visible == true)
                {
                    listViewHeight = listViewHeight - folderControl.groupBox3.Height;
                }
                // The list leaves room on its right for the move buttons, which sit at
                // listViewWidth + 10, with the down button 10 pixels below the up button.
                var listViewWidth = folderControl.Width - folderControl._SubfolderOrderMoveUpButton.Width - 20;
                
                folderControl._SubfoldersOrderList.SetBounds(0, topMargin, listViewWidth, listViewHeight);

                var moveUpButtonLeft = listViewWidth + 10;
                var moveDownButttonTop = topMargin + folderControl._SubfolderOrderMoveUpButton.Height + 10;
                folderControl._SubfolderOrderMoveUpButton.SetBounds(moveUpButtonLeft, topMargin, folderControl._SubfolderOrderMoveUpButton.Width, folderControl._SubfolderOrderMoveUpButton.Height);
                folderControl._SubfolderOrderMoveDown.SetBounds(moveUpButtonLeft, moveDownButttonTop, folderControl._SubfolderOrderMoveDown.Width, folderControl._SubfolderOrderMoveDown.Height);
                topMargin += listViewHeight + 5;
                
                // The administrators' group goes below the list: the unique name on the first row,
                // and the category combo and dialog button on the second. Both labels take the
                // wider label's width, so both inputs start at labelWidth + 10.
                if (folderControl._GroupBox3Visible == true)
                {
                    folderControl.groupBox3.SetBounds(leftMargin, topMargin, groupElementWidth, folderControl.groupBox3.Height);
                    var subElementLeft = 6;
                    var subElementTop = 20;
                    var labelWidth = Math.Max(folderControl.label1.Width, folderControl.label2.Width);
                    var textComboWidth = labelWidth + 10;

                    folderControl.label1.SetBounds(subElementLeft, subElementTop, labelWidth, folderControl.label1.Height);
                    var unTextBoxWidth = groupElementWidth - labelWidth - 15;
                    folderControl._UNTextBox.SetBounds(textComboWidth, subElementTop, unTextBoxWidth, folderControl._UNTextBox.Height);
                    subElementTop += folderControl._UNTextBox.Height + 5;

                    var labCategoryTopMargin = subElementTop + 3;
                    folderControl.label2.SetBounds(subElementLeft, labCategoryTopMargin, labelWidth, folderControl.label2.Height);

                    var categoryWidth = groupElementWidth - labelWidth - folderControl._OpenFolderCatoriesButton.Width - 20;
                    folderControl.CategoryComboBox.SetBounds(textComboWidth, subElementTop, categoryWidth, folderControl.CategoryComboBox.Height);
                    var openFCLeftMargin = textComboWidth + categoryWidth + 5;
                    var openFCTopMargin = subElementTop - 1;
                    folderControl._OpenFolderCatoriesButton.SetBounds(openFCLeftMargin, openFCTopMargin, folderControl._OpenFolderCatoriesButton.Width, folderControl._OpenFolderCatoriesButton.Height);

                    topMargin += folderControl.groupBox3.Height + 2;
                }

                // The size label is always placed last, under the list or under the
                // administrators' group.
                folderControl._SizeLabel.SetBounds(leftMargin, topMargin, width, folderControl._SizeLabel.Height);

                return true;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.GroupBox groupBox1;        
        private System.Windows.Forms.PictureBox _NamePictureBox;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.RadioButton _ShowTotalRadioButton;
        private System.Windows.Forms.RadioButton _ShowUnreadRadioButton;
        private System.Windows.Forms.Label _SizeLabel;
        private System.Windows.Forms.CheckBox _EnableCustomSortingCheckBox;
        private System.Windows.Forms.ListView _SubfoldersOrderList;
        private System.Windows.Forms.ColumnHeader _FolderOrderNameColumn;
        private System.Windows.Forms.Button _SubfolderOrderMoveUpButton;
        private System.Windows.Forms.Button _SubfolderOrderMoveDown;
        private System.Windows.Forms.Label _LabelNoAccess;
        private System.Windows.Forms.RadioButton _HideCountRadioButton;
        private System.Windows.Forms.GroupBox groupBox2;
        protected System.Windows.Forms.TextBox _DescriptionTextBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label2;
        protected System.Windows.Forms.TextBox _UNTextBox;
        private System.Windows.Forms.Label label1;
        private ComboBox CategoryComboBox;
        /// <summary>
        /// Public. The layout engine gives it room only while it holds at least one child control.
        /// </summary>
        public Panel _MoveTasksPanel;
        private Button _AccessingFolderCommandsButton;
        private Button _OpenFolderCatoriesButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container; the background worker is disposed in Shutdown.
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderControl));
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._NamePictureBox = new System.Windows.Forms.PictureBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._ShowUnreadRadioButton = new System.Windows.Forms.RadioButton();
            this._ShowTotalRadioButton = new System.Windows.Forms.RadioButton();
            this._SizeLabel = new System.Windows.Forms.Label();
            this._EnableCustomSortingCheckBox = new System.Windows.Forms.CheckBox();
            this._SubfoldersOrderList = new System.Windows.Forms.ListView();
            this._FolderOrderNameColumn = new System.Windows.Forms.ColumnHeader();
            this._SubfolderOrderMoveUpButton = new System.Windows.Forms.Button();
            this._SubfolderOrderMoveDown = new System.Windows.Forms.Button();
            this._LabelNoAccess = new System.Windows.Forms.Label();
            this._HideCountRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.CategoryComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this._UNTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._MoveTasksPanel = new System.Windows.Forms.Panel();
            this._AccessingFolderCommandsButton = new System.Windows.Forms.Button();
            this._OpenFolderCatoriesButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NamePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            this._NameTextBox.TextChanged += new System.EventHandler(this._NameTextBox_TextChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._NameTextBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _NamePictureBox
            // 
            resources.ApplyResources(this._NamePictureBox, "_NamePictureBox");
            this._NamePictureBox.Name = "_NamePictureBox";
            this._NamePictureBox.TabStop = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _ShowUnreadRadioButton
            // 
            resources.ApplyResources(this._ShowUnreadRadioButton, "_ShowUnreadRadioButton");
            this._ShowUnreadRadioButton.Name = "_ShowUnreadRadioButton";
            this._ShowUnreadRadioButton.TabStop = true;
            this._ShowUnreadRadioButton.UseVisualStyleBackColor = true;
            // 
            // _ShowTotalRadioButton
            // 
            resources.ApplyResources(this._ShowTotalRadioButton, "_ShowTotalRadioButton");
            this._ShowTotalRadioButton.Name = "_ShowTotalRadioButton";
            this._ShowTotalRadioButton.TabStop = true;
            this._ShowTotalRadioButton.UseVisualStyleBackColor = true;
            // 
            // _SizeLabel
            // 
            resources.ApplyResources(this._SizeLabel, "_SizeLabel");
            this._SizeLabel.Name = "_SizeLabel";
            // 
            // _EnableCustomSortingCheckBox
            // 
            resources.ApplyResources(this._EnableCustomSortingCheckBox, "_EnableCustomSortingCheckBox");
            this._EnableCustomSortingCheckBox.Name = "_EnableCustomSortingCheckBox";
            this._EnableCustomSortingCheckBox.UseVisualStyleBackColor = true;
            this._EnableCustomSortingCheckBox.CheckedChanged += new System.EventHandler(this._EnableCustomSortingCheckBox_CheckedChanged);
            // 
            // _SubfoldersOrderList
            // 
            resources.ApplyResources(this._SubfoldersOrderList, "_SubfoldersOrderList");
            this._SubfoldersOrderList.AutoArrange = false;
            this._SubfoldersOrderList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SubfoldersOrderList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._FolderOrderNameColumn});
            this._SubfoldersOrderList.FullRowSelect = true;
            this._SubfoldersOrderList.HideSelection = false;
            this._SubfoldersOrderList.MultiSelect = false;
            this._SubfoldersOrderList.Name = "_SubfoldersOrderList";
            this._SubfoldersOrderList.UseCompatibleStateImageBehavior = false;
            this._SubfoldersOrderList.View = System.Windows.Forms.View.List;
            // 
            // _FolderOrderNameColumn
            // 
            resources.ApplyResources(this._FolderOrderNameColumn, "_FolderOrderNameColumn");
            // 
            // _SubfolderOrderMoveUpButton
            // 
            resources.ApplyResources(this._SubfolderOrderMoveUpButton, "_SubfolderOrderMoveUpButton");
            this._SubfolderOrderMoveUpButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ArrowUp_16x16;
            this._SubfolderOrderMoveUpButton.Name = "_SubfolderOrderMoveUpButton";
            this._SubfolderOrderMoveUpButton.UseVisualStyleBackColor = true;
            this._SubfolderOrderMoveUpButton.Click += new System.EventHandler(this._SubfolderOrderMoveUpButton_Click);
            // 
            // _SubfolderOrderMoveDown
            // 
            resources.ApplyResources(this._SubfolderOrderMoveDown, "_SubfolderOrderMoveDown");
            this._SubfolderOrderMoveDown.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ArrowDown_16x16;
            this._SubfolderOrderMoveDown.Name = "_SubfolderOrderMoveDown";
            this._SubfolderOrderMoveDown.UseVisualStyleBackColor = true;
            this._SubfolderOrderMoveDown.Click += new System.EventHandler(this._SubfolderOrderMoveDown_Click);
            // 
            // _LabelNoAccess
            // 
            resources.ApplyResources(this._LabelNoAccess, "_LabelNoAccess");
            this._LabelNoAccess.ForeColor = System.Drawing.Color.DarkRed;
            this._LabelNoAccess.Name = "_LabelNoAccess";
            // 
            // _HideCountRadioButton
            // 
            resources.ApplyResources(this._HideCountRadioButton, "_HideCountRadioButton");
            this._HideCountRadioButton.Name = "_HideCountRadioButton";
            this._HideCountRadioButton.TabStop = true;
            this._HideCountRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this._DescriptionTextBox);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _DescriptionTextBox
            // 
            resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
            this._DescriptionTextBox.Name = "_DescriptionTextBox";
            this._DescriptionTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._DescriptionTextBox_KeyDown);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this._OpenFolderCatoriesButton);
            this.groupBox3.Controls.Add(this.CategoryComboBox);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this._UNTextBox);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // CategoryComboBox
            // 
            resources.ApplyResources(this.CategoryComboBox, "CategoryComboBox");
            this.CategoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoryComboBox.FormattingEnabled = true;
            this.CategoryComboBox.Name = "CategoryComboBox";
            this.CategoryComboBox.Sorted = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _UNTextBox
            // 
            resources.ApplyResources(this._UNTextBox, "_UNTextBox");
            this._UNTextBox.Name = "_UNTextBox";
            this._UNTextBox.TextChanged += new System.EventHandler(this._UNTextBox_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _MoveTasksPanel
            // 
            resources.ApplyResources(this._MoveTasksPanel, "_MoveTasksPanel");
            this._MoveTasksPanel.Name = "_MoveTasksPanel";
            // 
            // _AccessingFolderCommandsButton
            // 
            resources.ApplyResources(this._AccessingFolderCommandsButton, "_AccessingFolderCommandsButton");
            this._AccessingFolderCommandsButton.Name = "_AccessingFolderCommandsButton";
            this._AccessingFolderCommandsButton.UseVisualStyleBackColor = true;
            // 
            // _OpenFolderCatoriesButton
            // 
            resources.ApplyResources(this._OpenFolderCatoriesButton, "_OpenFolderCatoriesButton");
            this._OpenFolderCatoriesButton.Name = "_OpenFolderCatoriesButton";
            this._OpenFolderCatoriesButton.UseVisualStyleBackColor = true;
            // 
            // FolderControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._AccessingFolderCommandsButton);
            this.Controls.Add(this._MoveTasksPanel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this._HideCountRadioButton);
            this.Controls.Add(this._LabelNoAccess);
            this.Controls.Add(this._SubfolderOrderMoveDown);
            this.Controls.Add(this._SubfolderOrderMoveUpButton);
            this.Controls.Add(this._SubfoldersOrderList);
            this.Controls.Add(this._EnableCustomSortingCheckBox);
            this.Controls.Add(this._SizeLabel);
            this.Controls.Add(this._ShowTotalRadioButton);
            this.Controls.Add(this._ShowUnreadRadioButton);
            this.Controls.Add(this._NamePictureBox);
            this.Controls.Add(this.groupBox1);
            this.Name = "FolderControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NamePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
