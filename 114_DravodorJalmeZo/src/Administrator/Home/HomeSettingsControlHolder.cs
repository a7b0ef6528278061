using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.AdministratorWizard.UI.SettingsControls;

namespace Dravodor.JalmeZo.Administrator.Home
{
    /// <summary>
    /// Описание контрола настроек (а точнее Главная).
    /// </summary>
    public class HomeSettingsControlHolder : BaseSettingsControlHolder
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="mainForm">Главная форма.</param>
        /// <param name="settingsControlsManager">Менеджер контролов настроек.</param>
        public HomeSettingsControlHolder(IMainForm mainForm, SettingsControlsManager settingsControlsManager)
            : base(mainForm)
        {
            _SettingsControlsManager = settingsControlsManager;
        }

        /// <summary>
        /// Уникальное имя (используется для идентификации записи).
        /// </summary>
        public override string UniqueName
        {
            get
            {
                // The full type name keeps this key unique among holders and stable across builds.
                return typeof(HomeSettingsControlHolder).FullName;
            }
        }

        /// <summary>
        /// Отображаемое имя записи.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Resources.Home;
            }
        }

        /// <summary>
        /// Описание (используется в ToolTip для кнопки в NavigationToolBar).
        /// </summary>
        public override string Description
        {
            get
            {
                return Resources.Home;
            }
        }

        /// <summary>
        /// Картинка записи.
        /// </summary>
        public override System.Drawing.Image Image
        {
            get
            {
                return Resources.homeImage;
            }
        }

        /// <summary>
        /// Показ контрола, если нужно контрол сначала создает.
        /// </summary>
        /// <returns>контрол.</returns>
        public override Control ShowControl()
        {
            _CreateHomePageControlIfNeed();

            _MainForm.ShowControl(_HomePageControl);

            return _HomePageControl;
        }

        /// <summary>
        /// Создает контрол, если нужно.
        /// </summary>
        private void _CreateHomePageControlIfNeed()
        {
            // The page is built once and reused; it is rebuilt only while _NeedCreatePageControl
            // is true, which is true just before the first build.
            if ((_HomePageControl != null) && (!_NeedCreatePageControl))
            {
                return;
            }

            // Cleared before building, so later ShowControl calls reuse this instance.
            _NeedCreatePageControl = false;

            // The new control is added to the main form before its list handler is attached and
            // the list is loaded.
            _HomePageControl = new HomePageControl();
            _HomePageControl.Dock = DockStyle.Fill;

            // сначала добавляем, дальше отработают обработчики событий в открытиях окон
            _MainForm.AddControl(_HomePageControl);

            // Subscribing after AddControl keeps selection events from firing while the control is
            // being attached.
            _HomePageControl.SelectItemChanged += new NavigationListItemgEventHandler(_HomePageControl_SelectItemChanged);

            // загрузка навигатора
            ReloadNavigationList();
        }

        /// <summary>
        /// Выбор пункта в списке.
        /// </summary>
        void _HomePageControl_SelectItemChanged(object sender, NavigationListItemEventArgs e)
        {
            // A selection without item data, such as a cleared selection, is ignored.
            if ((e == null) || (e.NavigationListItemInfo == null))
            {
                return;
            }

            // Opening a section goes through the main form by the item's unique name, the same key
            // UniqueName returns for this holder.
            _MainForm.SelectedItem(e.NavigationListItemInfo.UniqueName);
        }

        /// <summary>
        /// Перезагрузка списка.
        /// </summary>
        public void ReloadNavigationList()
        {
            // если контрол еще не создали, то обновлять не нужно
            if (_HomePageControl == null)
            {
                // Before the page exists there is nothing to refill; the list is loaded when the
                // page is first created.
                return;
            }

            // Old items are cleared first so repeated reloads do not duplicate entries.
            _HomePageControl.RemoveNavigationItems();

            NavigationListItemInfo[] items = _SettingsControlsManager.NavigationListItems;

            // With an empty manager list the page is left cleared.
            if (items.Length < 1)
            {
                // пустого списка и так быть не может (Главная всегда есть)
                return;
            }

            _HomePageControl.AddNavigationItems(items);
        }

        /// <summary>
        /// URL.
        /// </summary>
        public override string Url
        {
            get
            {
                return string.Empty;
            }
        }

        private HomePageControl _HomePageControl;

        private bool _NeedCreatePageControl = true;

        private SettingsControlsManager _SettingsControlsManager;
    }
}
