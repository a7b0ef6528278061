namespace Dravodor.FUIS.Wizard
{
    #region Using directives
    using Dravodor.TemplateLibrary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Deployment.Application;
    using System.Drawing;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using Dravodor.FUIS.Properties;
    #endregion

    public partial class Master : Form, IPersistComponentSettings
    {
        #region Fields

        private Page _CurrentPage;
        protected volatile bool _WizardClosed;

        #endregion

        #region Enums
        /// <summary>
        /// Jump moves without changing any page links. InitialPage marks a page shown as the start
        /// of a chain.
        /// </summary>
        public enum PageDirection
        {
            InitialPage,
            PreviousPage,
            NextPage,
            Jump
        };
        #endregion

        #region Controls

        #region Fields

        protected MasterPanel WizardTop;
        protected PictureBox LogoPictureBox;
        protected MasterPanel BottomPanel;

        private string _MoveNextButtonText;
        private int _DefaultLogoWidth;
        private Hashtable m_GlobalData;
        private Image imageSideBarLogo;
        /// <summary>
        /// Счётчик, что UI элементы замёрзли
        /// </summary>
        private int _UIControlsFreezeCounter;
        private bool _CurrentPageRemoved;


        #endregion

        /// <summary>
        /// Создаёт мастер
        /// </summary>
        public Master()
        {
            InitializeComponent();
            // These are captured after InitializeComponent has applied resources. SetFinish(false)
            // restores this localized Next text, and pages with LogoWidth 0 fall back to this
            // width.
            _MoveNextButtonText = _NextButton.Text;
            _DefaultLogoWidth = LogoPictureBox.Width;
            // Saved window settings are applied last, so they override the designer position and
            // size.
            InternalLoadComponentSettings();
        }

        #region Properties

        /// <summary>
        /// get/sets the current page
        /// set - moves to that page, and sets Next/Previous based on the 
        /// current sequence
        /// get - returns the page being displayed
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Page CurrentPage
        {
            get
            {
                return _CurrentPage;
            }
            set
            {
                _SetCurrentPage(value, PageDirection.Jump);
            }
        }

        /// <summary>
        /// Получить/установить признак того, что нажата кнопка "Cancel"
        /// </summary>
        public bool Cancelled
        {
            get
            {
                // From another thread, the result is read on the UI thread through
                // SynchronizeInvoker. Only a Cancel result counts.
                bool result = false;
                // вызов из другого потока
                if (this.InvokeRequired)
                {
                    SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(() =>
                        {
                            if (DialogResult == DialogResult.Cancel)
                            {
                                result = true;
                            }
                        }));
                }
                else if (DialogResult == DialogResult.Cancel)
                {
                    result = true;
                }
                return result;
            }

        }

        private HashSet<Control> _PagesForDispose = new HashSet<Control>();
        private AllowClose _AllowClose = AllowClose.AlwaysAllow;
        private string m_CloseMessageText;

        /// <summary>
        /// Общие данные, разделяемые страницами мастера
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Hashtable GlobalData
        {
            get
            {
                // The table is created on first access.
                if (m_GlobalData == null)
                {
                    m_GlobalData = new Hashtable();
                }
                return m_GlobalData;
            }
        }

        /// <summary>
        /// get/sets the title displayed at the top of the wizard
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Title
        {
            get
            {
                return _PageTitleLabel.Text;
            }
            set
            {
                _PageTitleLabel.Text = value;
            }
        }

        /// <summary>
        /// The image that is displayed in wizard's upper-right corner.
        /// </summary>
        [Category("Wizard")]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets/Sets the image that is displayed in the upper-right corner of the wizard")]
        public Image Logo
        {
            get
            {
                return imageLogo;
            }
            set
            {
                // Images are compared by reference, so assigning the same instance does not
                // refresh the header.
                if (value == imageLogo)
                {
                    return;
                }

                imageLogo = value;
                OnLogoChanged(null, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("Используйте свойство Logo")]
        public bool LogoVisible
        {
            get
            {
                return Logo != null;
            }

            set
            {
                // Setting true does nothing; only false acts, by clearing the image.
                if (!value)
                {
                    Logo = null;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the image that is displayed along the left side of the wizard, 
        /// seen only on Exterior pages
        /// </summary>
        [Category("Wizard")]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets/Sets the image that is displayed along the left side of the wizard, seen only on Exterior pages")]
        public Image SideBarLogo
        {
            get
            {
                return imageSideBarLogo;
            }
            set
            {
                if (value == imageSideBarLogo)
                {
                    return;
                }

                imageSideBarLogo = value;
                OnSideBarLogoChanged(null, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("Используйте свойство SideBarLogo")]
        public bool SideBarLogoVisible
        {
            get
            {
                return SideBarLogo != null;
            }

            set
            {
                // As with LogoVisible, only false acts.
                if (!value)
                {
                    SideBarLogo = null;
                }
            }
        }

        /// <summary>
        /// Logo and SideBarImage start with built-in resource images, while SideBarLogo starts
        /// empty.
        /// </summary>
        private Image imageLogo = Dravodor.FUIS.Properties.Resources.WizardLogo;
        /// <summary>
        /// Gets/Sets the image that is displayed along the left side of the wizard, 
        /// seen only on Exterior pages
        /// </summary>
        [Category("Wizard")]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets/Sets the image that is displayed along the left side of the wizard, seen only on Exterior pages")]
        public Image SideBarImage
        {
            get
            {
                return imageSideBarImage;
            }
            set
            {
                if (value == imageSideBarImage)
                {
                    return;
                }

                imageSideBarImage = value;
                OnSideBarImageChanged(null, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("Используйте свойство SideBarImage")]
        public bool SideBarImageVisible
        {
            get
            {
                return SideBarImage != null;
            }

            set
            {
                // As with LogoVisible, only false acts.
                if (!value)
                {
                    SideBarImage = null;
                }
            }
        }

        private Image imageSideBarImage = Dravodor.FUIS.Properties.Resources.WizardSideImage;

        /// <summary>
        /// Gets/Sets if the back button will be enabled
        /// </summary>
        [Browsable(true)]
        [Category("Wizard")]
        [Description("Gets/Sets whether the back button will be enabled")]
        [DefaultValue(true)]
        public bool BackEnabled
        {
            get
            {
                return _BackButton.Enabled;
            }
            set
            {
                _BackButton.Enabled = value;
            }
        }

        /// <summary>
        /// Getst/Sets if the cancel button will be enabled
        /// Потокобезопасно
        /// </summary>
        [Browsable(false)]
        [Category("Wizard")]
        [Description("Gets/Sets whether the cancel button will be enabled")]
        [DefaultValue(true)]
        public bool CancelEnabled
        {
            get
            {
                return _CancelButton.Enabled;
            }
            set
            {
                // Invoke blocks the calling thread until the UI thread has applied the value. The
                // getter is not marshalled.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        _CancelButton.Enabled = value;
                    }));
                    return;
                }

                _CancelButton.Enabled = value;
            }
        }

        /// <summary>
        /// Gets/Sets if the Next button will be enabled.
        /// An example of where we may want to set this is 
        /// a situation where the choice they make on the current page
        /// means you don't want them to be able to hit "Next" ever
        /// </summary>
        [Browsable(false)]
        [Category("Wizard")]
        [Description("Gets/Sets whether the next button will be enabled")]
        [DefaultValue(true)]
        public bool NextEnabled
        {
            get
            {
                return _NextButton.Enabled;
            }
            set
            {
                _NextButton.Enabled = value;
            }
        }

        private bool _FinishEnabled = true;
        /// <summary>
        /// Gets/Sets if the Finish button will be enabled.
        /// </summary>
        [Browsable(false)]
        [Category("Wizard")]
        [Description("Gets/Sets whether the finish button will be enabled")]
        [DefaultValue(true)]
        public bool FinishEnabled
        {
            get
            {
                return _FinishEnabled;
            }
            // This is only a flag. It reaches the button when ValidateFinish runs on a finishing
            // page.
            set
            {
                _FinishEnabled = value;
            }
        }

        #endregion

        #region Controls Freezing

        /// <summary>
        /// Признак того, что UI "замёрзло". 
        /// </summary>
        private bool _UIControlsFrozen
        {
            get
            {
                // Freezers nest. The UI stays frozen until every one of them has been disposed.
                return _UIControlsFreezeCounter > 0;
            }
        }

        #endregion

        #endregion

        #region Methods
                /// <summary>
        /// sets the sequence of pages in the wizard.  The first page in the list
        /// will always be the first one seen.  
        /// </summary>
        /// <param name="pages">the pages to be in this sequence</param>
        public void SetSequence(params Page[] pages)
        {
            if (pages.Length == 0)
            {
                throw new ArgumentException("Length of page sequence must be greater than 0", "pages");
            }

            // Null entries are dropped. The first remaining page is shown as the initial page,
            // without validation.
            List<Page> list = new List<Page>(pages);
            list.RemoveAll(delegate(Page page)
            {
                return null == page;
            });

            Pages = list.ToArray();

            _SetCurrentPage(list[0], PageDirection.InitialPage);
        }

        /// <summary>
        /// Удаляет страницу из последовательности 
        /// после того, как wizard был открыт.
        /// </summary>
        /// <param name="page"></param>
        /// <returns>true, если страница была удалена, иначе false</returns>
        public bool RemovePage(Page page)
        {
            // Only the current chain is searched. A page not in it returns false and nothing
            // changes.
            List<Page> list = new List<Page>(Pages);
            if (!list.Remove(page))
            {
                return false;
            }
            // перестраиваем последовательность
            Pages = list.ToArray();

            // A removed current page stays on screen. The flag makes Pages omit it and makes the
            // next move link around it.
            if (page == _CurrentPage)
            {
                _CurrentPageRemoved = true;
            }

            return true;
        }

        /// <summary>
        /// Получить/установить поведение мастера относительно разрешения закрытия 
        /// пользователем.
        /// </summary>
        [Browsable(true)]
        [Category("Wizard")]
        [Description("Gets/Sets the kind of closing allowed")]
        [DefaultValue(AllowClose.AlwaysAllow)]
        public AllowClose AllowClose
        {
            get
            {
                return _AllowClose;
            }
            set
            {
                _AllowClose = value;
            }
        }

        private PageLayout currentLayout;

        /// <summary>
        /// Получить/установить вид макета вида для дизайна
        /// </summary>
        [Browsable(true)]
        [Category("Design")]
        [Description("Allows you to switch the design-time view from page layout to another")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PageLayout PageLayout
        {
            get
            {
                return currentLayout;
            }
            set
            {
                // Outside the designer the value is ignored. At run time each page's own layout is
                // applied instead.
                if (!DesignMode)
                {
                    return;
                }

                UpdateLayout(value);
                currentLayout = value;
            }
        }

        /// <summary>
        /// Forces a call to NextPage, even if the user did not click the "next" button.
        /// 
        /// Validation is initiated when this is called, if the page requests it.
        /// </summary>
        public void MoveNext()
        {
            if (_CurrentPage != null)
            {
                // A failed validation returns quietly and keeps the current page. With no current
                // page the call does nothing.
                if (!_CurrentPage.ProcessValidation())
                {
                    return;
                }

                Page nextPage;
                // EffectiveNextPage, not NextPage, decides the target. Having no target throws.
                nextPage = _CurrentPage.EffectiveNextPage;
                if (nextPage == null)
                {
                    throw new InvalidOperationException("Next page is unavailable.");
                }
                _SetCurrentPage(nextPage, PageDirection.NextPage);
            }
        }

        /// <summary>
        /// Forces a call to PreviousPage, even if the user did not click the "back" button.
        /// 
        /// Validation is never initiated by this.
        /// </summary>
        public void MoveBack()
        {
            if (_CurrentPage != null)
            {
                // No validation runs. Having no previous page throws InvalidOperationException.
                Page previousPage;
                previousPage = _CurrentPage.PreviousPage;
                if (previousPage == null)
                {
                    throw new InvalidOperationException("Previous page in unavailable.");
                }
                _SetCurrentPage(previousPage, PageDirection.PreviousPage);
            }
        }

        public void MakeFinish()
        {
            // Only a finishing current page may finish. This raises FinishClicked without running
            // validation.
            if (!Finished)
            {
                throw new InvalidOperationException();
            }
            OnFinishClicked(EventArgs.Empty);
        }

        public void Skip(PageDirection Direction)
        {
            // Forward directions go through MoveNext, with validation, and throw when there is no
            // next page. Backward moves only when a previous page exists. Jump does nothing.
            switch (Direction)
            {
                case PageDirection.NextPage:
                case PageDirection.InitialPage:
                    MoveNext();
                    break;
                case PageDirection.PreviousPage:
                    if (CurrentPage.PreviousPage != null)
                    {
                        MoveBack();
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves to a specific page, all others will be hidden (not removed
        /// from the sequence but just set not visible) and validation is ignored
        /// </summary>
        /// <param name="PageName"></param>
        public void MoveTo(String PageName)
        {
            // Only pages in the current chain are searched, and the jump leaves all links
            // untouched.
            _SetCurrentPage(GetPage(PageName), PageDirection.Jump);
        }

        /// <summary>
        /// Moves to the first page of the specified type, all others will be hidden 
        /// (not removed from the sequence but just set not visible) and validation is ignored
        /// </summary>
        /// <param name="Type"></param>
        public void MoveTo(Type Type)
        {
            // The first page in chain order that is an instance of the type is used, subclasses
            // included.
            _SetCurrentPage(GetPage(Type), PageDirection.Jump);
        }

        /// <summary>
        /// Gets/Sets the pages belonging to this master
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Page[] Pages
        {
            // The sequence is rebuilt from the links around the current page. It is empty before
            // any page is shown. A removed current page is left out even though it is still
            // displayed.
            get
            {
                List<Page> list = new List<Page>();
                if (_CurrentPage != null)
                {
                    list.AddRange(_CurrentPage.PreviousPages);
                    if (!_CurrentPageRemoved)
                    {
                        list.Add(_CurrentPage);
                    }
                    list.AddRange(_CurrentPage.NextPages);
                }
                return list.ToArray();
            }
            set
            {
                // An empty array changes nothing. The setter only relinks pages; the current page
                // and the display stay as they are.
                if (value.Length == 0)
                {
                    return;
                }

                Page page, previous, next;

                page = value[0];
                previous = null;
                // Example for A, B, C: A gets previous null and next B, B gets A and C, and the
                // last page C gets previous B and next null.
                for (int i = 1; i < value.Length; i++)
                {
                    next = value[i];
                    page.NextPage = next;
                    page.PreviousPage = previous;
                    previous = page;
                    page = next;
                }
                // handles the last page
                page.PreviousPage = previous;
                page.NextPage = null;
            }
        }

        #region Static Methods
        static internal Page FindPage(Page[] Pages, string Name)
        {
            if (String.IsNullOrEmpty(Name))
            {
                throw new ArgumentException("Page name is null or empty", "Name");
            }

            // The first page with a matching Name wins; no match returns null.
            foreach (Page page in Pages)
            {
                if (page.Name == Name)
                {
                    return page;
                }
            }
            return null;
        }

        static internal Page FindPage(Page[] Pages, Type Type)
        {
            foreach (Page page in Pages)
            {
                if (Type.IsInstanceOfType(page))
                {
                    return page;
                }
            }
            return null;
        }

        static internal Page[] FindPages(Page[] Pages, Type Type)
        {
            ArrayList list = new ArrayList();
            foreach (Page page in Pages)
            {
                if (Type.IsInstanceOfType(page))
                {
                    list.Add(page);
                }
            }

            // The result keeps the input order and is an empty array when nothing matches.
            return (Page[])list.ToArray(typeof(Page));
        }

        ///<summary>
        /// Finds the Page object with the specified name in this
        /// Master object.
        ///</summary>
        ///<param name="Name">The name of the Page object to find.</param>
        ///<remarks>
        /// This method will throw an <see cref="ArgumentException"/> if
        /// a null or empty string value is specified for Name.
        /// This method will return a null reference if no Page object 
        /// with the specifed name is found in this Master object.
        ///</remarks>
        public Page GetPage(String Name)
        {
            return FindPage(Pages, Name);
        }

        /// <summary>
        /// Finds the first instance of a Page type in this Master object.
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public Page GetPage(Type Type)
        {
            return FindPage(Pages, Type);
        }

        /// <summary>
        /// calls FireResetEvent on all the Page objects passed in.  Typically you
        /// call this when you are going to reuse the same Master object and you
        /// want to reset the pages to their initial state.
        /// </summary>
        /// <param name="Pages">An array of Page objects to reset.</param>
        public static void Reset(Page[] Pages)
        {
            foreach (Page page in Pages)
            {
                page.FireResetPageEvent();
            }
        }

        #endregion

        /// <summary>
        /// Back needs both a current page and a predecessor.
        /// </summary>
        private void _UpdateBackButtonState()
        {
            BackEnabled = (CurrentPage != null) && (CurrentPage.PreviousPage != null);
        }

        /// <summary>
        /// calls FireResetEvent on all the Page objects in this Master object. 
        /// Typically you call this when you are going to reuse the same Master object
        /// and you want to reset the pages to their initial state.
        /// </summary>
        public void Reset()
        {
            // Pages are reset through the current chain, so a page already removed from it gets no
            // reset event. GlobalData is cleared only if it was ever created.
            Reset(Pages);
            if (m_GlobalData != null)
            {
                m_GlobalData.Clear();
            }
            CancelEnabled = true;
            NextEnabled = true;
            _UpdateBackButtonState();
        }

        #endregion

        #region Implementation

        private void _SetCurrentPage(Page newPage, PageDirection direction)
        {
            if (_CurrentPage != null)
            {
                // Jump and InitialPage leave all links as they are.
                switch (direction)
                {
                    case PageDirection.PreviousPage:
                        // Going back links the target forward to the page just left. If that page
                        // was removed, the link skips past it to its effective next page, so Next
                        // retraces the same route.
                        newPage.NextPage = _CurrentPageRemoved ? _CurrentPage.EffectiveNextPage : _CurrentPage;
                        break;
                    case PageDirection.NextPage:
                        Page previousPage;
                        // Going forward links the target back to the page just left, so Back
                        // returns there even when pages were skipped. If the removed current page
                        // had no predecessor, the target becomes the first page and is shown as an
                        // InitialPage.
                        previousPage = _CurrentPageRemoved ? _CurrentPage.PreviousPage : _CurrentPage;
                        if (previousPage == null)
                        {
                            direction = PageDirection.InitialPage;
                        }
                        newPage.PreviousPage = previousPage;
                        break;
                }
            }

            _ReatachPage(newPage, direction);

            // A finishing page ends with Finish text, Back and Cancel disabled, and Next following
            // FinishEnabled.
            ValidateFinish();
        }

        private void _ReatachPage(Page newPage, PageDirection direction)
        {
            Page oldPage;
            // Handlers are unhooked before DetachWizard, so later changes on the outgoing page no
            // longer reach the header.
            if (_CurrentPage != null)
            {
                // unhook the PageTitleChanged event
                _CurrentPage.PageTitleChanged -= new EventHandler(OnPageTitleChanged);
                _CurrentPage.PageTitleImageChanged -= new EventHandler(OnPageTitleImageChanged);
                _CurrentPage.PageDescriptionChanged -= new EventHandler(OnPageDescriptionChanged);
                _CurrentPage.NextPageChanged -= new EventHandler(OnNextPageChanged);
                _CurrentPage.PreviousPageChanged -= new EventHandler(OnPreviousPageChanged);
                _CurrentPage.PageLayoutChanged -= new EventHandler(OnPageLayoutChanged);
                _CurrentPage.LogoChanged -= new EventHandler(OnLogoChanged);
                _CurrentPage.SideBarLogoChanged -= new EventHandler(OnSideBarLogoChanged);
                _CurrentPage.SideBarImageChanged -= new EventHandler(OnSideBarImageChanged);

                // detach the current wizard
                oldPage = _CurrentPage;
                _CurrentPage.DetachWizard();
            }
            else
            {
                oldPage = null;
            }

            _CurrentPage = newPage;
            // The removed flag belongs to the outgoing page and is cleared for the new one.
            _CurrentPageRemoved = false;

            // now, re-attach it
            if (_CurrentPage != null)
            {
                _CurrentPage.SetMaster(this);
                _CurrentPage.PageTitleChanged += new EventHandler(OnPageTitleChanged);
                _CurrentPage.PageTitleImageChanged += new EventHandler(OnPageTitleImageChanged);
                _CurrentPage.PageDescriptionChanged += new EventHandler(OnPageDescriptionChanged);
                _CurrentPage.NextPageChanged += new EventHandler(OnNextPageChanged);
                _CurrentPage.PreviousPageChanged += new EventHandler(OnPreviousPageChanged);
                _CurrentPage.PageLayoutChanged += new EventHandler(OnPageLayoutChanged);
                _CurrentPage.LogoChanged += new EventHandler(OnLogoChanged);
                _CurrentPage.SideBarLogoChanged += new EventHandler(OnSideBarLogoChanged);
                _CurrentPage.SideBarImageChanged += new EventHandler(OnSideBarImageChanged);

                // set the title and description synchronously
                OnPageTitleChanged(null, EventArgs.Empty);
                OnPageDescriptionChanged(null, EventArgs.Empty);
                OnPageTitleImageChanged(null, EventArgs.Empty);

                _CurrentPage.Dock = DockStyle.Fill;

                // make sure they get set accordingly
                OnPreviousPageChanged(null, EventArgs.Empty);
                OnNextPageChanged(null, EventArgs.Empty);
                OnLogoChanged(null, EventArgs.Empty);
                OnSideBarLogoChanged(null, EventArgs.Empty);
                OnSideBarImageChanged(null, EventArgs.Empty);

                // The new page is added hidden and behind the old one, so its Show handler can
                // fill it before anything appears. It becomes visible and comes to the front only
                // after the layout is applied.
                _CurrentPage.Visible = false;
                _PagePanel.Controls.Add(_CurrentPage);
                // Every page that is ever displayed is recorded here, so Dispose reaches it even
                // if the user never navigates away from it.
                _PagesForDispose.Add(_CurrentPage);
                _CurrentPage.SendToBack();

                using (new SystemWaitCursor())
                {
                    _CurrentPage.FireShowEvent(new Page.ShowEventArgs(direction));
                }

                // Layout is applied after Show, so a layout the page sets in its Show handler
                // takes effect on the first display.
                OnPageLayoutChanged(null, EventArgs.Empty);

                _CurrentPage.Visible = true;
                _CurrentPage.BringToFront();
            }

            // The old page leaves the panel only after the new one is in front. Once removed from
            // the panel it is no longer disposed with the form's controls, so it is kept in
            // _PagesForDispose. The set ignores a page added twice.
            if (oldPage != null)
            {
                _PagesForDispose.Add(oldPage);
                _PagePanel.Controls.Remove(oldPage);
            }

            // Focus goes to the first tab stop inside the page, searching forward through nested
            // controls without wrapping. If there is no such control, the page itself takes focus.
            if ((_CurrentPage != null) && (_CurrentPage.AutoSelectPageControl))
            {
                if (!_CurrentPage.SelectNextControl(_CurrentPage, true, true, true, false))
                {
                    _CurrentPage.Select();
                }
            }

            if (_CurrentPage != null)
            {
                using (new SystemWaitCursor())
                {
                    // While DoEvents pumps queued input here, the freeze counter is above zero.
                    // Clicks on Back, Next and Cancel that arrive before Shown are dropped by
                    // their handlers instead of starting another navigation in the middle of this
                    // one.
                    using (new UIControlsFreezer(this)) // пока страница не видна, Wizard "замёрзнет".
                    {
                        // пока без этого не рисовался PspWaitPage. Но это немного помогло. 
                        Application.DoEvents();
                    }
                    // Shown fires only after the pump has had a chance to paint the visible page.
                    // Show fired earlier, while the page was still hidden.
                    _CurrentPage.FireShownEvent(new Page.ShowEventArgs(direction));
                }
            }
        }


        /// <summary>
        /// Gets/Sets whether the current page finishes the wizard.
        /// </summary>
        [Browsable(false)]
        protected bool Finished
        {
            get
            {
                // This throws when there is no current page. next_Click checks for one first.
                return CurrentPage.Finished;
            }
            set
            {
                CurrentPage.Finished = value;
            }
        }

        #region Event Handling

        private void OnPageTitleChanged(object o, EventArgs e)
        {
            Title = _CurrentPage.PageTitle;
        }

        private void OnPageTitleImageChanged(object o, EventArgs e)
        {
            _TitleImagePictureBox.Image = (_CurrentPage != null) ? _CurrentPage.PageTitleImage : null;
            _SetPictureBoxVisibility(_TitleImagePictureBox);
        }

        private void OnPageDescriptionChanged(object o, EventArgs e)
        {
            _PageDescriptionLabel.Text = _CurrentPage.PageDescription;
        }

        private void back_Click(object sender, EventArgs e)
        {
            if (_UIControlsFrozen)
            {
                // Проигнорируем нажатие
                return;
            }
            OnBackClicked(EventArgs.Empty);
        }

        /// <summary>
        /// Выполняет проверку, что текущая страница присутствует в мастере
        /// </summary>
        private void _EnsureCurrentPageIsPresent()
        {
            if (_CurrentPage == null)
            {
                throw new ApplicationException("There is no current page in master.");
            }
        }

        private void next_Click(object sender, EventArgs e)
        {
            if (_UIControlsFrozen)
            {
                // Проигнорируем нажатие
                return;
            }

            // Убедимся, что текущая страница присутствует в мастере
            _EnsureCurrentPageIsPresent();

            // Next on a finishing page raises FinishClicked instead of NextClicked.
            if (!Finished)
            {
                OnNextClicked(EventArgs.Empty);
            }
            else
            {
                OnFinishClicked(EventArgs.Empty);
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            if (_UIControlsFrozen)
            {
                // Проигнорируем нажатие
                return;
            }

            // Setting DialogResult closes a modal form by itself; a modeless one must be closed
            // explicitly.
            DialogResult = DialogResult.Cancel;

            if (!Modal)
            {
                Close();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!this.DesignMode)
            {
                // Outside the designer the header images are refreshed before Load handlers run,
                // from the current page or the master defaults.
                OnLogoChanged(this, EventArgs.Empty);
                OnSideBarImageChanged(this, EventArgs.Empty);
                OnSideBarLogoChanged(this, EventArgs.Empty);
            }

            base.OnLoad(e);

            // atghis point, set the control states of our controls to their
            // design-time only values
            if (DesignMode)
            {
                UpdateLayout(currentLayout);
            }
            
            // This runs after base.OnLoad, so Load handlers have already run when a missing
            // UIPermission for all windows throws SecurityException.
            new UIPermission(UIPermissionWindow.AllWindows).Demand();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (CurrentPage != null)
            {
                // The finishing state is read once and used for both checks below.
                bool finishWasRequested = Finished;
                // With Cancel disabled, closing is refused outright unless the page is finishing.
                // This includes the title bar close box.
                if (!CancelEnabled && !finishWasRequested)
                {
                    e.Cancel = true;
                    return;
                }

                // Confirmation is asked only when closing as Cancel or with no result, only on a
                // page that is not finishing, and only with AllowClose.Ask. Answering No
                // keeps the form open.
                if ((DialogResult == DialogResult.Cancel) || (DialogResult == DialogResult.None))
                {
                    if (!finishWasRequested && (AllowClose == AllowClose.Ask))
                    {
                        e.Cancel = !AskToClose();
                    }
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Получить/установить текст сообщения при закрытии мастера
        /// </summary>
        [Browsable(true)]
        [Category("Wizard")]
        [Description("Получить/установить текст сообщения при закрытии мастера")]
        [DefaultValue(null)]
        public string CloseMessageText
        {
            get
            {
                return m_CloseMessageText;
            }
            set
            {
                m_CloseMessageText = value;
            }
        }

        private string EffectiveCloseMessageText
        {
            get
            {
                // A null or empty text falls back to the localized default confirmation.
                if (String.IsNullOrEmpty(m_CloseMessageText))
                {
                    return LocalizableResources.WizardCloseConfirmation;
                }

                return m_CloseMessageText;
            }
        }

        /// <summary>
        /// Override to replace the message box. Returning true lets the form close.
        /// </summary>
        protected virtual bool AskToClose()
        {
            return MessageBox.Show(EffectiveCloseMessageText, this.Text, 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private void OnPreviousPageChanged(object sender, EventArgs e)
        {
            // CAN ONLY GO BACK IF THERE IS A PREV PAGE
            BackEnabled = (_CurrentPage.PreviousPage != null);
        }
        
        private bool ValidateFinish()
        {
            if (Finished)
            {
                // On a finishing page Next acts as Finish, so its enabled state follows
                // FinishEnabled.
                NextEnabled = FinishEnabled; // покажем кнопки завершения.
                SetFinish(true);
                return true;
            }

            return false;
        }

        internal void UpdateFinish()
        {
            // A page that is not finishing gets Next and Cancel enabled, and Back according to the
            // chain.
            if (!ValidateFinish())
            {
                NextEnabled = true;
                SetFinish(false);
                _UpdateBackButtonState();
            }
        }

        private void OnNextPageChanged(object sender, EventArgs e)
        {
            // CAN ONLY GO NEXT IF THERE IS A NEXT PAGE
            if (_CurrentPage.NextPage == null)
            {
                SetFinish(false);
                NextEnabled = true;
            }
            else
            {
                UpdateFinish();
            }
        }

        private void OnPageLayoutChanged(object sender, EventArgs e)
        {
            UpdateLayout(_CurrentPage.PageLayout);
        }

        private static void _SetPictureBoxVisibility(PictureBox pictureBox)
        {
            pictureBox.Visible = pictureBox.Image != null;
        }

        private void OnLogoChanged(object sender, EventArgs e)
        {
            // A page logo overrides the master logo. Its LogoWidth overrides the default width
            // unless it is 0. Example: with a designer width of 64, a page with LogoWidth 120
            // widens the box to 120, and the next page without its own logo returns it to 64 with
            // the master logo.
            int width = _DefaultLogoWidth;
            if (_CurrentPage == null || (_CurrentPage.Logo == null))
            {
                LogoPictureBox.Image = imageLogo;
            }
            else
            {
                if (_CurrentPage.LogoWidth != 0)
                {
                    width = _CurrentPage.LogoWidth;
                }
                LogoPictureBox.Image = _CurrentPage.Logo;
            }

            LogoPictureBox.Width = width;
        }

        private void OnSideBarLogoChanged(object sender, EventArgs e)
        {
            // A page's side logo overrides the master one. The box is hidden when neither is set,
            // which is the starting state because SideBarLogo has no initial image.
            if ((_CurrentPage == null) || (_CurrentPage.SideBarLogo == null))
            {
                _SideLogoPictureBox.Image = imageSideBarLogo;
            }
            else
            {
                _SideLogoPictureBox.Image = _CurrentPage.SideBarLogo;
            }
            _SetPictureBoxVisibility(_SideLogoPictureBox);
        }

        private void OnSideBarImageChanged(object sender, EventArgs e)
        {
            // The image is a panel background. With no image at either level, the panel's own
            // background shows.
            if ((_CurrentPage == null) || (_CurrentPage.SideBarImage == null))
            {
                _SidePanel.BackgroundImage = imageSideBarImage;
            }
            else
            {
                _SidePanel.BackgroundImage = _CurrentPage.SideBarImage;
            }
        }

        #region Events (custom)

        [Browsable(false)]
        internal event EventHandler BackClicked
        {
            add
            {
                Events.AddHandler(backClicked, value);
            }
            remove
            {
                Events.RemoveHandler(backClicked, value);
            }
        }

        protected virtual void OnBackClicked(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[backClicked];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Browsable(false)]
        internal event EventHandler NextClicked
        {
            add
            {
                Events.AddHandler(nextClicked, value);
            }
            remove
            {
                Events.RemoveHandler(nextClicked, value);
            }
        }

        protected virtual void OnNextClicked(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[nextClicked];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        [Browsable(false)]
        internal event EventHandler FinishClicked
        {
            add
            {
                Events.AddHandler(finishClicked, value);
            }
            remove
            {
                Events.RemoveHandler(finishClicked, value);
            }
        }

        protected virtual void OnFinishClicked(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[finishClicked];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #endregion

        public void Restart(Page startPage)
        {
            // Restart jumps, so the start page keeps its existing links and no validation runs.
            Reset();
            CurrentPage = startPage;
        }

        private void SetFinish(bool finish)
        {
            // Finishing disables Cancel and Back. Leaving the finishing state re-enables Cancel
            // and restores the Next text captured in the constructor, but Back is left to the
            // caller.
            if (finish)
            {
                _NextButton.Text = LocalizableResources.WizardFinish;
                CancelEnabled = BackEnabled = false;
            }
            else
            {
                CancelEnabled = true;
                _NextButton.Text = _MoveNextButtonText;
            }
        }

        protected virtual void UpdateLayout(PageLayout layout)
        {
            // None leaves the current layout in place, and an unchanged layout does nothing.
            if (layout == PageLayout.None)
            {
                return;
            }

            if (layout == currentLayout)
            {
                return;
            }

            // The page is hidden while the panels switch. It is shown again in finally, even if
            // the switch throws.
            Page page = CurrentPage;
            if (page != null)
            {
                page.Visible = false;
            }

            this.SuspendLayout();
            try
            {
                switch (layout)
                {
                    // Interior shows the header and its line and hides the side bar. Exterior does
                    // the reverse, with a white page background.
                    case PageLayout.Interior:
                        WizardTop.Visible = true;
                        topLine.Visible = true;
                        _SidePanel.Visible = false;
                        _PadPanel.BackColor =
                        _PagePanel.BackColor = SystemColors.Control;
                        break;
                    case PageLayout.Exterior:
                        WizardTop.Visible = false;
                        topLine.Visible = false;
                        _PadPanel.BackColor =
                        _PagePanel.BackColor = Color.White;
                        _SidePanel.Visible = true;
                        break;
                    default:
                        // this shouldn't be possible, since we check for all enum values
                        throw new InvalidOperationException("WizardLayout is not set to one of the allowed values");
                }
                _PadPanel.BringToFront();
            }
            finally
            {
                this.ResumeLayout();

                if (page != null)
                {
                    page.Visible = true;
                }
            }

            // The layout is stored only after a successful switch, so a failed one is retried on
            // the next call.
            currentLayout = layout;
        }

        #region Allow browser navigation keys control to navigate
        private const int WM_APPCOMMAND = 0x0319; // WINUSER.H
        private const int APPCOMMAND_BROWSER_BACKWARD = 1;
        private const int APPCOMMAND_BROWSER_FORWARD = 2;

        private static int GET_APPCOMMAND_LPARAM(IntPtr lParam)
        {
            // The command sits in the high word of lParam, and the top four bits of that word
            // carry the input device, so they are masked off. Example: lParam 0x80010000 gives
            // high word 0x8001, and clearing 0xF000 leaves 1, the browser back command.
            return ((int)(((long)lParam & 0xFFFF0000) >> 16)) & ~0xF000;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void WndProc(ref Message m)
        {

            // Every message, handled or not, still goes on to base.WndProc below.
            switch (m.Msg)
            {
                case WM_APPCOMMAND:
                    int commandIndex = GET_APPCOMMAND_LPARAM(m.LParam);
                    switch (commandIndex)
                    {
                        case APPCOMMAND_BROWSER_BACKWARD:
                            // The back key moves through MoveBack directly, while the Back button
                            // raises BackClicked. The key is honoured only while Back is enabled.
                            if (BackEnabled)
                            {
                                MoveBack();
                            }
                            break;
                        case APPCOMMAND_BROWSER_FORWARD:
                            // Forward mirrors next_Click: NextClicked on an ordinary page,
                            // FinishClicked on a finishing one, and nothing while Next is
                            // disabled.
                            if (NextEnabled)
                            {
                                if (!Finished)
                                {
                                    OnNextClicked(EventArgs.Empty);
                                }
                                else
                                {
                                    OnFinishClicked(EventArgs.Empty);
                                }
                            }
                            break;
                    }
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion

        /// <summary>
        /// Запускает указанное действие и ожидает его завершения, обрабатывая Windows события
        /// </summary>
        /// <param name="action"></param>
        public static void ExecuteInAnotherThread(ThreadStart action)
        {
            // The action runs on a new thread while the caller pumps messages every 10 ms, so the
            // window keeps repainting and its buttons stay clickable. Any UI access inside the
            // action must be marshalled, as CancelEnabled does.
            Thread thread = new Thread(action);
            thread.Start();
            while (!thread.Join(10))
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        #endregion

        #region Implementation of IPersistComponentSettings

        #region Settings
        /// <summary>
        /// Hold all settings
        /// </summary>
        Settings _Settings = new Settings();
        #endregion

        /// <summary>
        /// Load Component Settings
        /// </summary>
        protected virtual void InternalLoadComponentSettings()
        {
            // Setup Default Window state & position
            Location = _Settings.DefaultWindowFormLocation;
            // A stored location of 0,0 is taken as nothing saved, and the form is centred.
            if (Location.X == 0 && Location.Y == 0)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
            }
            // A minimized state is never restored.
            if (_Settings.DefaultWindowFormState != FormWindowState.Minimized)
            {
                WindowState = _Settings.DefaultWindowFormState;
            }
            // An invalid stored size is ignored and the designer size is kept. Nothing stored
            // reads as an empty size, which is not applied either.
            try
            {
                if (!_Settings.DefaultWindowFormClientSize.IsEmpty)
                    Size = _Settings.DefaultWindowFormClientSize;
            }
            catch
            {
                // Sometimes there is an error ("Value of '0, 0' is not valid for 'ClientSize'")
                // Maybe the setting is not available, or None
            }
        }

        /// <summary>
        /// Load Component Settings
        /// </summary>
        public virtual void LoadComponentSettings()
        {
            // Reload discards unsaved values before they are reapplied.
            _Settings.Reload();
            InternalLoadComponentSettings();
        }

        /// <summary>
        /// Reset Component Settings
        /// </summary>
        public virtual void ResetComponentSettings()
        {
            _Settings.Reset();
            InternalLoadComponentSettings();
        }

        /// <summary>
        /// Save Component Settings
        /// </summary>
        public virtual void SaveComponentSettings()
        {
            _Settings.DefaultWindowFormLocation = (WindowState == FormWindowState.Minimized) ? RestoreBounds.Location : Location;
            // Minimized is never saved, and the size is saved only in the normal state, so a
            // maximized window does not overwrite the normal size.
            if (WindowState != FormWindowState.Minimized)
            {
                _Settings.DefaultWindowFormState = WindowState;
            }
            if (WindowState == FormWindowState.Normal)
            {
                _Settings.DefaultWindowFormClientSize = Size;
            }
            _Settings.Save();
        }

        #region Component Settings Save Setting Properties

        private bool _SaveSettings = true;

        /// <summary>
        /// Save SaveSettings Setting
        /// </summary>
        public virtual bool SaveSettings
        {
            get
            {
                return _SaveSettings;
            }
            set
            {
                // This value is only stored; nothing in this class reads it.
                _SaveSettings = value;
            }
        }

        /// <summary>
        /// Save SettingsKey Setting
        /// </summary>
        public virtual string SettingsKey
        {
            get
            {
                return _Settings.SettingsKey;
            }
            set
            {
                _Settings.SettingsKey = value;
            }
        }

        #endregion

        #endregion
        /// <summary>
        /// Закончил работу мастер установки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void WizardClosed(object sender, EventArgs e);

        /// <summary>
        /// Событие закрытия мастера
        /// </summary>
        public event WizardClosed OnWizardClosed;

        private void Master_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The flag is volatile so other threads polling it see the closure without a lock.
            _WizardClosed = true;

            if (OnWizardClosed != null)
            {
                OnWizardClosed(this, new EventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Every page ever shown is disposed here, the current one included. The set is nulled
            // so that a second Dispose skips this step.
            if (_PagesForDispose != null)
            {
                // для высвобождения ресурсов, сделаем Dispose для Page-ей.
                foreach (Control page in _PagesForDispose)
                {
                    page.Dispose();
                }
                _PagesForDispose = null;
            }
            
            base.Dispose(disposing);
        }
    }
}
