namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.TemplateLibrary;
    using DS;

    /// <summary>
    /// Диалоговое окно для выбора страниц списка рассылки.
    /// </summary>
    public partial class ChoiceFellowsForm : Form, IPersistComponentSettings
    {
        // Холдер объекта.
        private IObjectHolder _ObjectHolder;
        /// <summary>
        /// Настройки.
        /// </summary>
        private Settings _Settings;
        // Костыль для отделения UI и логики.
        private List<OID> _SelectedItems;
        private IAddressBooksViewControl addressBooksViewControl;

        #region Из-за охоты мелкомягких перебирать свойства спрячем

        // Выбранные страницы.
        private List<OID> _FellowsOIDs;

        #endregion

        #region Ctors

        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        /// <param name="objectHolder">Холдер объекта страницы выбора адресатов.</param>
        public ChoiceFellowsForm(IObjectHolder objectHolder)
        {
            InitializeComponent();

            _ObjectHolder = objectHolder;

            // The type name is the key for both the view control and the form, so every instance
            // shares one saved size and position.
            string persistenceKey = this.GetType().FullName;

            _AddressBooksViewControl.SettingsKey = persistenceKey;
            _Settings = new Settings();
            _Settings.SettingsKey = persistenceKey;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Вызывается после выбора одного или нескольких элементов.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументы события.</param>
        private void _AddressBooksViewControl_SelectedObjectsChoosed(object sender,
          SelectedObjectsChoosedEventArgs e)
        {
                // Choosing objects in the view acts like pressing the pick button. Null arguments
                // are enough because that handler does not read them.
                _FellowsButton_Click(null, null);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Выбранные элементы.
        /// </summary>
        internal List<OID> SelectedItems
        {
            // This is null until OK accepts a choice.
            get { return _SelectedItems; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Процедура, исполняемая в момент загрузки формы.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Параметры события.</param>
        private void ChoiceFellowsForm_Load(object sender, EventArgs e)
        {
            // Придется указать все атрибуты, из-за невозможности указания иерархии атрибутов.
            ((IFetchedAttributes)_ObjectHolder).ReSetFetchedAttributes(
              new TPropertyTag[] { 
          AddressBookContainer.Attributes.AddressBooks.Tag
      });

            IObjectPropertyHolder addressBooksPropertyHolder = _ObjectHolder[
              AddressBookContainer.Attributes.AddressBooks.Tag];

            if (addressBooksPropertyHolder.Exists
              && (addressBooksPropertyHolder.Tag.Type
              == 7936))
            {
                IObjectContainer addressBooksContainer
                  = addressBooksPropertyHolder.OpenChildrenObjectsContainer();

                // Получаем информацию об адресных книгах.
                IObjectHolder[] addressBookHolders = addressBooksContainer.QueryObjects(
                  0,
                  true);
            }

            // The holder must implement ISessionHolder, or this cast throws.
            _AddressBooksViewControl.Session = ((ISessionHolder)_ObjectHolder).Session;
            _AddressBooksViewControl.SelectedObjectsChoosed
              += _AddressBooksViewControl_SelectedObjectsChoosed;
            _AddressBooksViewControl._Sort();
            _AddressBooksViewControl.LoadComponentSettings();
            // Form settings load after the control's settings.
            LoadComponentSettings();


            // при загрузке формы сразу нельзя выбрать ничего.
            button1.Enabled = false;
            // OK is enabled later, only by the selection-change handler.
            _OKButton.Enabled = false;

            this.addressBooksViewControl = _AddressBooksViewControl;
            // The field keeps the same control so that FormClosing can unsubscribe from it.
            this.addressBooksViewControl.ObjectContainerView.SelectionChanged += this.ObjectContainerView_SelectionChanged;
        }

        /// <summary>
        /// Устанавливает доступность кнопки Выбрать в зависимости от выделения.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Параметры события.</param>
        private void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            // OK stays enabled with an empty selection only while members have already been added
            // to the text box.
            if (_AddressBooksViewControl == null || _AddressBooksViewControl.SelectionObgectsOIDs == null
                || (_AddressBooksViewControl.SelectionObgectsOIDs.Count == 0 && String.IsNullOrEmpty(_FellowsTextBox.Text)))
            {
                _OKButton.Enabled = false;
                return;
            }
            _OKButton.Enabled = true;

        }
        /// <summary>
        /// Вызывается после нажатия на кнопку "Выбрать".
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргументы события.</param>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            // Members added with the pick button take priority, and the current view selection is
            // then ignored.
            if (!String.IsNullOrEmpty(_FellowsTextBox.Text))
            {
                // The dialog hands back this list itself, not a copy.
                _SelectedItems = _FellowsOIDs;
                DialogResult = DialogResult.OK;
                return;
            }

            // With no added members and no selection, the dialog stays open.
            if (_AddressBooksViewControl.SelectionObgectsOIDs != null)
            {
                _SelectedItems = _AddressBooksViewControl.SelectionObgectsOIDs;
                DialogResult = DialogResult.OK;
            }

        }

        /// <summary>
        /// Формирование выбранных страниц.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Параметры.</param>
        private void _FellowsButton_Click(object sender, EventArgs e)
        {
            // Базовые элементы.
            List<OID> selectionObjectsOIDs = _AddressBooksViewControl.SelectionObgectsOIDs;

            // Пользователь определился.
            if (selectionObjectsOIDs != null)
            {
                // Формируем выбранные адресаты.
                if (_FellowsOIDs == null)
                {
                    // Адресаты пусты.
                    _FellowsOIDs = new List<OID>();
                }
                // Добавляем новых.
                for (int i = 0; i < selectionObjectsOIDs.Count; i++)
                {
                    // OIDs already in the list are skipped, so this list holds no repeats.
                    if (!_FellowsOIDs.Contains(selectionObjectsOIDs[i]))
                    {
                        _FellowsOIDs.Add(selectionObjectsOIDs[i]);
                    }
                }

                // Получаем реквизиты пользователей.
                string[] userNames = ((ISessionHolder)_ObjectHolder).Session.ObjectDataManager.GetObjectDisplayNames(selectionObjectsOIDs.ToArray());

                // Берем имеющихся адресатов.
                string[] fellows = _FellowsTextBox.Text.Split(';');
                // Генерим список, чтобы не было дублирований.
                string[] cnFellows = Sets.Subtract<string>(userNames, fellows, StringComparer.CurrentCulture);

                // Добавляем новых адресатов, чтобы не было повторений.
                for (int i = 0; i < cnFellows.Length; i++)
                {
                    // Every name ends with ";", so "A;B;" splits into "A", "B" and an empty entry.
                    _FellowsTextBox.Text += cnFellows[i] + ";";
                }

            }
            else
            {
                // Пользователь ничего не выбрал.
                _FellowsOIDs = null;
                _FellowsTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Закрытие формы.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Параметры.</param>
        private void ChoiceFellowsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved on every close, whether by OK or Cancel.
            _AddressBooksViewControl.SaveComponentSettings();
            SaveComponentSettings();

            this.addressBooksViewControl.ObjectContainerView.SelectionChanged -= this.ObjectContainerView_SelectionChanged;
        }

        #endregion

        #region Members of IPersistComponentSettings

        /// <summary>
        /// Загружает сохраненные настройки компонента.
        /// </summary>
        public void LoadComponentSettings()
        {
            // X and Y are stored separately and replace the current location as they are.
            Size = _Settings.Size;
            Point location = Location;
            location.X = _Settings.LocationX;
            location.Y = _Settings.LocationY;
            Location = location;
        }

        /// <summary>
        /// Сбрасывает настройки компонента к версии по умолчанию.
        /// </summary>
        public void ResetComponentSettings()
        {
            // Only the stored values change. The form keeps its current size until
            // LoadComponentSettings runs.
            _Settings.Reset();
            _Settings.Reload();
        }

        /// <summary>
        /// Сохраняет настройки компонента.
        /// </summary>
        public void SaveComponentSettings()
        {
            _Settings.Size = Size;
            _Settings.LocationX = Location.X;
            _Settings.LocationY = Location.Y;
            _Settings.Save();
        }

        /// <summary>
        /// True - если нужно сохранять настройки, иначе - false;
        /// </summary>
        public bool SaveSettings
        {
            // This is always false and writes are ignored. Saving in FormClosing does not check
            // it.
            get { return false; }
            set { }
        }

        /// <summary>
        /// Ключ по которому будут сохранятся настройки компонента.
        /// </summary>
        public string SettingsKey
        {
            // This changes only the form's key. The view control keeps the key set in the
            // constructor.
            get { return _Settings.SettingsKey; }
            set { _Settings.SettingsKey = value; }
        }

        #endregion

        /// <summary>
        /// Clears the added members. If nothing was added through the pick button, the text is left
        /// as it is.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (_FellowsOIDs != null)
            {
                _FellowsOIDs = null;
                _FellowsTextBox.Text = "";
                ObjectContainerView_SelectionChanged(this, EventArgs.Empty);
            }
        }

        private void _FellowsTextBox_TextChanged(object sender, EventArgs e)
        {
            // The text box is read-only, so only code changes its text. Clear is enabled only
            // while the text is not empty.
            if (string.IsNullOrEmpty(this._FellowsTextBox.Text))
            {
                this.button1.Enabled = false;
                return;
            }
            this.button1.Enabled = true;
        }
    }
}
