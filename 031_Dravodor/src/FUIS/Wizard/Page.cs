/*
 * A wizard page control. Pages form a chain through NextPage and PreviousPage links, and each page
 * is tied to a Master through SetMaster, which subscribes it to the master's Next, Back and Finish
 * clicks. When a page has no static next page, EffectiveNextPage asks the NextPageResolve handlers
 * for one and links whatever they return into the chain through SetSequence. Finishing runs
 * ProcessValidation, which raises ValidatePage and then ValidatedPage, before the master is closed
 * with an OK result. Most property setters raise a matching change event, kept in the control's
 * Events list under a static key. In design mode OnPaint draws guide lines to help place controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using Dravodor.FUIS.Linguistics;

namespace Dravodor.FUIS.Wizard
{
	/// <summary>
	/// Design-time view for WizardPage
	/// </summary>
	[DefaultEvent("ShowPage")]
	public class Page : UserControl
	{
		/// <summary>
		/// Exterior pages are narrower and taller than interior ones: 324x313 against 472x236.
		/// </summary>
		protected static readonly Size DefaultExteriorPageSize = new Size(324,313);
		protected static readonly Size DefaultInteriorPageSize = new Size(472,236);

		/// <summary>
		/// Carries the page whose next page is being resolved.
		/// </summary>
		public class ResolveEventArgs : EventArgs
		{
			public readonly Page Page;

			public ResolveEventArgs(Page Page)
				: base()
			{
				this.Page = Page;
			}
		}
		/// <summary>
		/// A resolver returns a Page, a Page[] or null. EffectiveNextPage throws on any other
		/// non-null type.
		/// </summary>
		public delegate object ResolveEventHandler(object sender, ResolveEventArgs e);
		/// <summary>
		/// Carries the direction of navigation in which the page is being shown.
		/// </summary>
		public class ShowEventArgs : EventArgs
		{
			public readonly Master.PageDirection Direction;

			public ShowEventArgs(Master.PageDirection Direction)
				: base()
			{
				this.Direction = Direction;
			}
		}
		public delegate void ShowEventHandler(object sender, ShowEventArgs e);
		#region Константы, определяющие Page-категорию в свойствах дизайнера формы.
		private const string DesignerCategory = "Wizard Page";
		#endregion Константы, определяющие Page-категорию в свойствах дизайнера формы.

		/// <summary>
		/// Assigned only through SetMaster, so that click subscriptions stay matched to the current
		/// master.
		/// </summary>
		private Master wizard;
		private System.Drawing.Image sideBarLogo;
		private System.Drawing.Image sideBarImage;
		private System.Drawing.Image logo;
		private PageLayout pageLayout;
		private System.Windows.Forms.Label Description;
		private System.ComponentModel.Container components;
		private System.Drawing.Image _TitleImage;

		/// <summary>
		/// Handlers are kept in their own list rather than in Events, so that each can be called on
		/// its own and its return value checked.
		/// </summary>
		[Browsable(true), Category(DesignerCategory)
		, Description("Событие, возникающее при недоступной следующей статической странице. Позволяет находить следующие страницы динамически.")]
		public event ResolveEventHandler NextPageResolve
		{
			add
			{
				this.NextPageResolveHandlers.Add(value);
			}
			remove
			{
				this.NextPageResolveHandlers.Remove(value);
			}
		}

		/// <summary>
		/// Вызывается перед обработкой HandleNextClick если nextPage == null.
		/// </summary>
		protected object OnNextPageResolve(ResolveEventArgs e)
		{
			// Walks from the last-added handler to the first, and the first non-null result wins.
			// For example, with A added before B, B is called first, and A is tried only if B
			// returns null.
			for (int i = this.NextPageResolveHandlers.Count - 1; i >= 0; --i)
			{
				object result = ((ResolveEventHandler)this.NextPageResolveHandlers[i])(this, e);
				if (result != null)
					return result;
			}
			return null;
		}
		private Page previousPage;
		private Page nextPage;
		/// <summary>
		/// True by default, matching the DefaultValue on AutoSelectPageControl.
		/// </summary>
		private bool _AutoSelectPageControl = true;
		
		/// <summary>
		/// One static key per event, shared by all instances, used to store and find that event's
		/// delegate in the Events list.
		/// </summary>
		private static object _NextPageChangedEventKey = new object();
		private static object _PreviousPageChangedEventKey = new object();
		private static object _PageTitleChangedEventKey = new object();
		private static object _PageTitleImageChangedEventKey = new object();
		private static object _PageDescriptionChangedEventKey = new object();
		private static object _ShowPageEventKey = new object();
		private static object _PageShownEventKey = new object();
		private static object _ResetPageEventKey = new object();
		private static object validatePage = new object();
		private static object validatedPage = new object();
		private static object _PageLayoutChangedEventKey = new object();
		private static object _LogoChangedEventKey = new object();
		private static object _SideBarLogoChangedEventKey = new object();
		private static object _SideBarImageChangedEventKey = new object();

		/// <summary>
		/// Holds ResolveEventHandler delegates in subscription order. Duplicates are allowed, and
		/// ArrayList.Remove drops only the first matching entry.
		/// </summary>
		System.Collections.ArrayList NextPageResolveHandlers = new System.Collections.ArrayList();
		bool _Finished = false;
		private string title = String.Empty;
		private int _LogoWidth = 0;
		private int numLinesToDraw = 3;
		
		public Page()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page));
			this.Description = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Description
			// 
			resources.ApplyResources(this.Description, "Description");
			this.Description.Name = "Description";
			this.Controls.Add(this.Description);
			this.DoubleBuffered = true;
			this.Name = "Page";
			resources.ApplyResources(this, "$this");
			this.Resize += new System.EventHandler(this.Page_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		#region Настоящие public свойства класса.
		[Browsable(true), Category(DesignerCategory)
		,Description("Gets/Sets the text that will be displayed in the white portion above the page")
		,DefaultValue(""), Localizable(true)]
		public string PageTitle
		{
			get { return title; }
			set
			{
				// Skips the event when the text is unchanged.
				if (title == value)
					return;

				title = value;
				OnPageTitleChanged(EventArgs.Empty);
			}
		}

		[Browsable(true), Category(DesignerCategory)
		, Description("Получить/установить иконку названия страницы.")
		, DefaultValue(null)]
		public System.Drawing.Image PageTitleImage
		{
			get { return this._TitleImage; }
			set
			{
				// Compares by reference, so assigning the same image object again raises no event.
				if (object.ReferenceEquals(this._TitleImage, value))
					return;

				this._TitleImage = value;
				OnPageTitleImageChanged(EventArgs.Empty);
			}
		}

		[Localizable(true), Browsable(true), Category(DesignerCategory)
		,Description("Gets/Sets the text that will be displayed in the white portion above the page")
		,DefaultValue("Page description.")]
		public string PageDescription
		{
			get { return Description.Text; }
			set
			{
				// Exterior pages drop the sentence end sign. Interior pages get one added, but
				// only for non-empty text.
				if (this.PageLayout == PageLayout.Exterior)
					value = Sentence.RemoveDeclarativeSentenceEndSign(value);
				else
				{
					if (!String.IsNullOrEmpty(value))
						value = Sentence.EnsureDeclarativeSentenceEndSign(value);
				}

				// Compares after normalizing, so a value that differs only by its end sign raises
				// no event.
				if (value == Description.Text)
					return;

				Description.Text = value;
				OnPageDescriptionChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Reassigns the description so the setter normalizes it again under the current layout.
		/// The PageLayout setter calls this after a layout change.
		/// </summary>
		public void CorrectPageDescription()
		{
			this.PageDescription = this.PageDescription;
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Page PreviousPage
		{
			get { return previousPage; }
			set
			{
				// Raises the event even if the value is unchanged. Only this page's link changes;
				// the other page's NextPage is not touched.
				previousPage = value;
				OnPreviousPageChanged(EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public Page[] PreviousPages
		{
			get
			{
				List<Page> pages = new List<Page>();
				// Collects pages from nearest to farthest, then reverses them. For example, for
				// A←B←C, C collects B then A, and returns A, B. The chain must end in null for the
				// loop to stop.
				for (Page p = this.PreviousPage; p != null; p = p.PreviousPage)
				{
					pages.Add(p);
				}
				pages.Reverse();
				return pages.ToArray();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Page[] PreviousAndCurrentPages
		{
			get
			{
				List<Page> pages = new List<Page>();

				// The earlier pages come first and this page is last.
				pages.AddRange(this.PreviousPages);
				pages.Add(this);

				return pages.ToArray();
			}
		}

		/// <summary>
		/// These lookups search only the pages already linked before or after this page, through
		/// Master's static helpers.
		/// </summary>
		public Page GetPreviousPage(string Name)
		{
			return Master.FindPage(this.PreviousPages, Name);
		}
		public Page GetPreviousPage(System.Type Type)
		{
			return Master.FindPage(this.PreviousPages, Type);
		}
		public Page[] GetPreviousPages(System.Type Type)
		{
			return Master.FindPages(this.PreviousPages, Type);
		}
		public Page GetNextPage(string Name)
		{
			return Master.FindPage(this.NextPages, Name);
		}
		public Page GetNextPage(System.Type Type)
		{
			return Master.FindPage(this.NextPages, Type);
		}

		/// <summary>
		/// Resets only the pages reachable through NextPage links. A next page that has not been
		/// resolved yet is not included.
		/// </summary>
		public void ResetNextPages()
		{
			Master.Reset(this.NextPages);
		}
		public void ResetPreviousPages()
		{
			Master.Reset(this.PreviousPages);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Page NextPage
		{
			get { return nextPage; }
			set
			{
				// As with PreviousPage, the event is raised on every assignment.
				nextPage = value;
				OnNextPageChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Если nextPage == null, запускает процедуру динамического определения следующей страницы.
		/// </summary>
		[Browsable(false)]
		public Page EffectiveNextPage
		{
			get
			{
				// The getter can change state. A resolved Page is stored as NextPage, so later
				// reads skip the resolvers. A Page[] is linked through SetSequence and its first
				// page is returned. A null result leaves NextPage null and returns null.
				Page result = this.NextPage;
				if (result == null)
				{
					object o = this.OnNextPageResolve(new ResolveEventArgs(this));
					if (o is Page)
					{
						this.NextPage = (Page)o;
						result = this.NextPage;
					}
					else if (o is Page[])
					{
						// For example, a resolver returning [X, Y] gives this.NextPage = X,
						// X.NextPage = Y and Y.NextPage = null, and X is returned. An empty array,
						// or one holding only nulls, makes SetSequence throw an ArgumentException.
						Page[] next_pages = (Page[])o;
						this.SetSequence(next_pages);
						result = this.NextPage;
					}
					else if (o != null)
						throw new ApplicationException(string.Format("Разрешитель динамических страниц вернул не поддерживаемый тип {0}.", o.ToString()));
				}

				return result;
			}
		}

		[Browsable(false)]
		public Page[] NextPages
		{
			get {
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				// Follows the stored links only and never calls the resolvers.
				for (Page p = this.NextPage; p != null; p = p.NextPage)
				{
					al.Add(p);
				}
				return (Page[])al.ToArray(typeof(Page));
			}
		}
		[Browsable(false)]
		public Master Master
		{
			get { return this.wizard; }
		}
		/// <summary>
		/// Detaches from the old master before the field changes, because DetachWizard unsubscribes
		/// through this.Master. Passing null leaves the page detached.
		/// </summary>
		internal void SetMaster(Master Master)
		{
			if (this.wizard != null)
				this.DetachWizard();

			this.wizard = Master;
			
			if (Master != null)
				AttachWizard();
		}
		/// <summary>
		/// A new delegate removes the earlier subscription because delegates compare equal when
		/// they have the same target and method.
		/// </summary>
		internal void DetachWizard()
		{
			this.Master.NextClicked -= new EventHandler(Wizard_OnNextClicked);
			this.Master.BackClicked -= new EventHandler(Wizard_OnBackClicked);
			this.Master.FinishClicked -= new EventHandler(Wizard_OnFinishClicked);
		}
		internal void AttachWizard()
		{
			this.Master.NextClicked += new EventHandler(Wizard_OnNextClicked);
			this.Master.BackClicked += new EventHandler(Wizard_OnBackClicked);
			this.Master.FinishClicked += new EventHandler(Wizard_OnFinishClicked);
		}

		[Browsable(true), Category(DesignerCategory)
		,Description("Gets/Sets whether this is the last page of the wizard")
		,DefaultValue(false)]
		public bool Finished
		{
			get { return _Finished; }
			set
			{
				// Calls Master.UpdateFinish only when the flag actually changes and a master is
				// set.
				if (_Finished == value)
					return;

				_Finished = value;

				if (this.Master != null)
				{
					this.Master.UpdateFinish();
				}
			}
		}

		[Browsable(true), Category(DesignerCategory)
		,Description("Получить/установить значение флага, отвечающего за автоматическую установку фокуса на подходящий элемент, содержащийся в странице.")
		,DefaultValue(true)]
		public bool AutoSelectPageControl
		{
			get { return this._AutoSelectPageControl; }
			set { this._AutoSelectPageControl = value; }
		}

		[Browsable(true), Category(DesignerCategory)
		,Description("Gets/Sets the page layout for this page")
		,DefaultValue(PageLayout.Interior)]
		public PageLayout PageLayout
		{
			get { return this.pageLayout; }
			set
			{
				// The order matters. UpdateLayout runs first, then CorrectPageDescription
				// normalizes the text under the new layout, and only then is the change event
				// raised.
				if (this.pageLayout == value)
					return;

				this.pageLayout = value;
				UpdateLayout(this.pageLayout);

				CorrectPageDescription();
				OnPageLayoutChanged(EventArgs.Empty);
			}
		}

		[Browsable(true), Category(DesignerCategory)
		,Description("Gets/Sets the custom logo for this page")
		,DefaultValue(null)]
		public Image Logo
		{
			get { return logo; }
			set
			{
				logo = value;
				OnLogoChanged(EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Stored only; no change event is raised and nothing in this class reads it.
		/// </summary>
		[Category(DesignerCategory)
		,DefaultValue(0)]
		public int LogoWidth
		{
			get { return this._LogoWidth; }
			set
			{
				this._LogoWidth = value;
			}
		}

		[Browsable(true), Category(DesignerCategory)
		,Description("Gets/Sets the logo to be displayed in the sidebar")
		,DefaultValue(null)]
		public Image SideBarLogo
		{
			get { return sideBarLogo; }
			set
			{
				sideBarLogo = value;
				OnSideBarLogoChanged(EventArgs.Empty);
			}
		}

		[Browsable(true), Category(DesignerCategory)
		,Description("Gets/Sets the image to display in the sidebar for exterior pages")
		,DefaultValue(null)]
		public Image SideBarImage
		{
			get { return sideBarImage; }
			set
			{
				sideBarImage = value;
				OnSideBarImageChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The setter redraws at once. OnPaint draws these lines only in design mode.
		/// </summary>
		[Browsable(true), Category("Design"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		,Description("The number of lines to draw on the outside to help with placing controls, not used at runtime")
		,DefaultValue(3)]
		protected int NumLinesToDraw
		{
			get { return numLinesToDraw; }
			set
			{
				numLinesToDraw = value;
				this.Invalidate();
				this.Refresh();
			}
		}

		#region Events
		/// <summary>
		/// Each event below follows the same pattern: its accessors add and remove handlers in
		/// Events under a static key, and its On method fetches the combined delegate and calls it
		/// if there is one.
		/// </summary>
		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the NextPage property has changed")]
		public event EventHandler NextPageChanged
		{
			add { this.Events.AddHandler(_NextPageChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_NextPageChangedEventKey, value); }
		}

		protected virtual void OnNextPageChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_NextPageChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the PreviousPage property has changed")]
		public event EventHandler PreviousPageChanged
		{
			add { this.Events.AddHandler(_PreviousPageChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_PreviousPageChangedEventKey, value); }
		}

		protected virtual void OnPreviousPageChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_PreviousPageChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the PageTitle property has changed")]
		public event EventHandler PageTitleChanged
		{
			add { this.Events.AddHandler(_PageTitleChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_PageTitleChangedEventKey, value); }
		}

		protected virtual void OnPageTitleChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_PageTitleChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the PageTitleImage property has changed")]
		public event EventHandler PageTitleImageChanged
		{
			add { this.Events.AddHandler(_PageTitleImageChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_PageTitleImageChangedEventKey, value); }
		}

		protected virtual void OnPageTitleImageChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_PageTitleImageChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the PageDescription property has changed")]
		public event EventHandler PageDescriptionChanged
		{
			add { this.Events.AddHandler(_PageDescriptionChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_PageDescriptionChangedEventKey, value); }
		}

		protected virtual void OnPageDescriptionChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_PageDescriptionChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired every time the page is shown in the wizard")]
		public event ShowEventHandler ShowPage
		{
			add { this.Events.AddHandler(_ShowPageEventKey, value); }
			remove { this.Events.RemoveHandler(_ShowPageEventKey, value); }
		}

		/// <summary>
		/// Virtual, so subclasses can react to the page being shown without subscribing to the
		/// event.
		/// </summary>
		protected virtual void OnShowPage(ShowEventArgs e)
		{
			ShowEventHandler h = (ShowEventHandler)Events[_ShowPageEventKey];
			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Handlers run inside a Master.UIControlsFreezer. The using block disposes it even if a
		/// handler throws.
		/// </summary>
		internal void FireShowEvent(ShowEventArgs e)
		{
			using (new Master.UIControlsFreezer(this.Master))
			{
				OnShowPage(e);
			}
		}

		[Browsable(true), Category(DesignerCategory)
		,Description("Fired every time the page has shown in the wizard")]
		public event ShowEventHandler PageShown
		{
			add { this.Events.AddHandler(_PageShownEventKey, value); }
			remove { this.Events.RemoveHandler(_PageShownEventKey, value); }
		}

		protected virtual void OnPageShown(ShowEventArgs e)
		{
			ShowEventHandler h = (ShowEventHandler)Events[_PageShownEventKey];
			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Follows the same freezer pattern as FireShowEvent, for the event raised once the page
		/// has been shown.
		/// </summary>
		internal void FireShownEvent(ShowEventArgs e)
		{
			using (new Master.UIControlsFreezer(this.Master))
			{
				OnPageShown(e);
			}
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the page needs to reset itself, this is fired when the wizard is reset and when the wizard is first shown")]
		public event EventHandler ResetPage
		{
			add { this.Events.AddHandler(_ResetPageEventKey, value); }
			remove { this.Events.RemoveHandler(_ResetPageEventKey, value); }
		}

		protected virtual void OnResetPage(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_ResetPageEventKey];
			if (h != null)
				h(this, e);
		}


		/// <summary>
		/// A handler stops navigation by setting Cancel. ProcessValidation then skips
		/// ValidatedPage.
		/// </summary>
		[Browsable(true), Category(DesignerCategory)
		,Description("Fired before moving to the next page")]
		public event CancelEventHandler ValidatePage
		{
			add { this.Events.AddHandler(validatePage, value); }
			remove { this.Events.RemoveHandler(validatePage, value); }
		}

		protected virtual void OnValidatePage(CancelEventArgs e)
		{
			CancelEventHandler h = (CancelEventHandler)Events[validatePage];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when moving to the next page")]
		public event EventHandler ValidatedPage
		{
			add { this.Events.AddHandler(validatedPage, value); }
			remove { this.Events.RemoveHandler(validatedPage, value); }
		}

		protected virtual void OnValidatedPage(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[validatedPage];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the PageLayout property has changed")]
		public event EventHandler PageLayoutChanged
		{
			add { this.Events.AddHandler(_PageLayoutChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_PageLayoutChangedEventKey, value); }
		}

		protected virtual void OnPageLayoutChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_PageLayoutChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the Logo property has changed")]
		public event EventHandler LogoChanged
		{
			add { this.Events.AddHandler(_LogoChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_LogoChangedEventKey, value); }
		}

		protected virtual void OnLogoChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_LogoChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the SideBarLogo property has changed")]
		public event EventHandler SideBarLogoChanged
		{
			add { this.Events.AddHandler(_SideBarLogoChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_SideBarLogoChangedEventKey, value); }
		}

		protected virtual void OnSideBarLogoChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_SideBarLogoChangedEventKey];
			if (h != null)
				h(this, e);
		}


		[Browsable(true), Category(DesignerCategory)
		,Description("Fired when the SideBarImage property has changed")]
		public event EventHandler SideBarImageChanged
		{
			add { this.Events.AddHandler(_SideBarImageChangedEventKey, value); }
			remove { this.Events.RemoveHandler(_SideBarImageChangedEventKey, value); }
		}

		protected virtual void OnSideBarImageChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[_SideBarImageChangedEventKey];
			if (h != null)
				h(this, e);
		}
		#endregion
		#endregion		
		
		#region Non-public members.
		/// <summary>
		/// Shows a wait cursor and freezes the master's controls. Application.DoEvents runs first
		/// so that pending window messages are handled before the validators. A cancelled
		/// validation returns false with no ValidatedPage event; otherwise ValidatedPage is raised
		/// and the method returns true. Both using blocks are disposed on every return path.
		/// </summary>
		internal bool ProcessValidation()
		{
			using (new SystemWaitCursor())
			{
				CancelEventArgs evtArgs = new CancelEventArgs();

				using (new Master.UIControlsFreezer(this.Master))
				{
					Application.DoEvents();
					this.OnValidatePage(evtArgs);

					if (evtArgs.Cancel)
						return false;

					OnValidatedPage(EventArgs.Empty);
				}

				return true;
			}
		}

		/// <summary>
		/// Next and Back hand navigation to the master.
		/// </summary>
		void Wizard_OnNextClicked(object o, EventArgs _e)
		{
			this.Master.MoveNext();
		}

		void Wizard_OnBackClicked(object o, EventArgs e)
		{
			this.Master.MoveBack();
		}

		/// <summary>
		/// Closes the master with DialogResult.OK only if validation passes. A cancelled validation
		/// leaves the wizard open.
		/// </summary>
		void Wizard_OnFinishClicked(object o, EventArgs _e)
		{
			if (!ProcessValidation())
				return;

			this.Master.DialogResult = DialogResult.OK;
			this.Master.Close();
		}
		#endregion		
		
		#region Overridden methods.
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			//нужно вызвать UpdateLayout, т.к событие PageLayoutChanged может не возникнуть если дизайнеру выбрать в свойствах "Interior"
			this.UpdateLayout(this.pageLayout);

			// Demands UI permission for all windows. This throws a SecurityException if the
			// permission is not granted.
			UIPermission perm = new UIPermission(UIPermissionWindow.AllWindows);
			perm.Demand();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing is painted at runtime; the guide lines exist only for the designer.
			if (!DesignMode)
				return;    

			Point pt1 = new Point(8, 0);
			Point pt2 = new Point(8, Height);

			Graphics g = e.Graphics;
			Color c1 = SystemColors.ControlText;
			Color c2 = SystemColors.Control;

			// The pen colour is the channel-by-channel average of the text and control colours.
			// For example, (0,0,0) and (240,240,240) give (120,120,120).
			using (Pen pen = new Pen(Color.FromArgb((c1.A + c2.A) / 2, (c1.R + c2.R) / 2, (c1.G + c2.G) / 2, (c1.B + c2.B) / 2)))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;

				// Draws vertical lines every 16 pixels, starting 8 pixels in from the left. With
				// numLinesToDraw = 3 they fall at x = 8, 24 and 40.
				for (int i = 0; i < numLinesToDraw; ++i)
				{
					g.DrawLine(pen, pt1, pt2);
					pt1.Offset(16, 0);
					pt2.Offset(16, 0);
				}
				// The same lines are mirrored from the right edge. With a width of 324 they fall
				// at x = 316, 300 and 284.
				pt1 = new Point(Width - 8, 0);
				pt2 = new Point(Width - 8, Height);

				for (int i = 0; i < numLinesToDraw; ++i)
				{
					g.DrawLine(pen, pt1, pt2);
					pt1.Offset(-16, 0);
					pt2.Offset(-16, 0);
				}

				// Draws horizontal lines at one half, one quarter and three quarters of the
				// height. With a height of 236 they fall at y = 118, 59 and 177.
				int centerY = Height / 2;
				g.DrawLine(pen, 0, centerY, Width - 1, centerY);
				int yOffset = centerY / 2;

				g.DrawLine(pen, 0, yOffset, Width - 1, yOffset);

				centerY += yOffset;
				g.DrawLine(pen, 0, centerY, Width - 1, centerY);
			}
		}
		#endregion		
		
		#region Virtual methods.
		/// <summary>
		/// Exterior pages get a white background and a visible description. Interior pages get the
		/// system control colour and a hidden description. Any other value changes nothing.
		/// </summary>
		protected virtual void UpdateLayout(PageLayout layout)
		{
			switch (layout)
			{
				case PageLayout.Exterior:
					this.BackColor = Color.White;
					Description.Visible = true;
					break;
				case PageLayout.Interior:
					this.BackColor = System.Drawing.SystemColors.Control;
					Description.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Lets the master raise ResetPage, since OnResetPage is protected.
		/// </summary>
		internal void FireResetPageEvent()
		{
			OnResetPage(EventArgs.Empty);
		}
		#endregion	
	
		/// <summary>
		/// Redraws the guide lines after a resize, but only in the designer.
		/// </summary>
		private void Page_Resize(object sender, System.EventArgs e)
		{
			if (DesignMode)
				Invalidate();
		}

		/// <summary>
		/// Flattens the arguments into one list: nulls are skipped and Page arrays are expanded.
		/// Any other type throws, and so does an empty result. A single Page[] argument binds
		/// directly as the params array, so each of its elements is checked as a Page. Only
		/// NextPage links are set.
		/// </summary>
		public void SetSequence(params object[] pages)
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			foreach (object o in pages)
			{
				if (o == null)
					continue;

				if (o is Page)
					al.Add(o);
				else if (o is Page[])
					al.AddRange((Page[])o);
				else
					throw new ArgumentException("unsupported page type");
			}

			if (al.Count == 0)
				throw new ArgumentException("Length of page sequence must be greater than 0", "pages");

			Page newPage = this;
			foreach (Page page in al)
			{
				// Links the previous page to this one, then clears this page's NextPage so the
				// chain ends at the last page. A repeated page cuts the chain short: A, B, A
				// leaves this→A→null, while B still points to A.
				newPage.NextPage = page;
				newPage = page;
				newPage.NextPage = null;
			}
		}

		[Browsable(false)]
		public bool HasNoMaster
		{
			get { return null == this.Master; }
		}

		[Browsable(false)]
		public bool HasMaster
		{
			get { return (null != this.Master); }
		}

		/// <summary>
		/// Compares by reference with the master's current page. A page without a master is never
		/// current.
		/// </summary>
		public bool IsCurrentPage
		{
			get { return this.HasMaster && object.ReferenceEquals(this.Master.CurrentPage, this); }
		}
	}
}
