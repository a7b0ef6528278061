using System;
using System.Windows.Forms;
using Dravodor.FUIS;
using Wizard = Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
	/// <summary>
	/// This page will contain an entry of a specific executor attribute contained within the route.
	/// </summary>
	[Browsable(false), ToolboxItem(false)]
	public partial class RoutePointFormPage: Wizard.Page, IObjectSite3, IObjectSite2, IObjectSite
	{
		#region Member variables
		readonly RoutePointExecutor _Executor;
		readonly IRouteWizard _RouteWizard;
		IInplaceFormCollectionContainer _InplaceForm = null;
		IPersistObject _PersistObject = null;
		IObjectHolder _RoutePointObject = null;
		Boolean _ApplyToAllExecutorsVisible;
		Boolean _StartRouteOnFinishVisible;
		Boolean _CloseMainFormAfterWizardFinishedVisible;
		#endregion  Member variables

		#region Constructor
		internal RoutePointFormPage(IRouteWizard routeWizard, RoutePointExecutor executor)
		{
			_Executor = executor;
			_RouteWizard = routeWizard;
			InitializeComponent();
			_ApplyToAllExecutorsVisible = this._ApplyCurrentToAll.Visible;
			_StartRouteOnFinishVisible = this._StartRouteOnFinish.Visible;
			_CloseMainFormAfterWizardFinishedVisible = this._CloseMainFormAfterWizardFinished.Visible;
			// Hidden at first; setting any of the three option visibilities brings it back through
			// _CheckAdvancedOptionsVisibility.
			AdvancedOptionsVisible = false;
		}
		#endregion Constructor

		#region Overrides
		/// <summary>
		/// Raises the Load event of the <see cref="Page"/>.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			using(new SystemWaitCursor())
			{
				base.OnLoad(e);
				// OnLoad can run again when the page is shown again; the form, the route point
				// object and the executor and author are only set up the first time, while
				// _InplaceForm is still null.
				if (_InplaceForm == null)
				{
					//Icon:
					ICategoryDescriptionHolder routePointCategory = _RouteWizard.RoutePointsCategory;
					Int32 ix = IconManager.GetIconIndex(routePointCategory.Session, routePointCategory, IconManager.IconTypes.CategoryObject);
					if (ix >= 0)
					{
						// The category icon is used only when the icon manager finds one; a
						// negative index leaves the page image as it was.
						PageTitleImage = IconManager.ImageList.Images[ix];
					}

					//Title & descriptions:
					if (String.IsNullOrEmpty(PageTitle))
					{
						PageTitle = routePointCategory.DisplayName;
					}
					if (String.IsNullOrEmpty(PageDescription))
					{
						PageDescription = routePointCategory.Description;
					}

					//Get the Form Info to use:
					FormContext fc = FormContext.Inplace | FormContext.Window;
					IFormInfo[] fis = routePointCategory.FormInfoManager.GetFormInfos(fc, true);
					_InplaceForm = _RouteWizard.Session.ViewSite.CreateInplaceFormCollectionContainer(ViewContext.InplaceForm);
					_InplaceForm.InstallFormInfos(routePointCategory, fis, fc, _RouteWizard.Session);
					DataRepresentation.ViewSite viewSite = new DataRepresentation.ViewSite();    //To not be null, because if it's null, we cannot send edit-events.
					viewSite.ContextForm = null;    //Don't send events to the wizard.
					viewSite.ServerCultureInfo = _RouteWizard.Session.ServerCultureInfo;
					_InplaceForm.SetSite(viewSite);
					_InplaceForm.Control.Dock = DockStyle.Fill;
					IToolStripProvider toolStripProvider = _InplaceForm as IToolStripProvider;
					if (toolStripProvider != null)
					{
						// The page saves through SaveObject as part of the wizard, so the form's
						// own Save and Delete actions are hidden.
						IAction action = toolStripProvider.ActionManager.FindAction(StandardActionNames.ActionSaveObject);
						if (action != null) action.Visible = false;
						action = toolStripProvider.ActionManager.FindAction(StandardActionNames.ActionDeleteObject);
						if (action != null) action.Visible = false;
					}
					this._MainPanel.Controls.Add(_InplaceForm.Control);
					// This is null when the container does not implement IPersistObject;
					// InitNewObject below relies on it being set.
					_PersistObject = _InplaceForm as IPersistObject;
					IAttributeDescriptionHolder adhAttr = _RouteWizard.RoutePointContainerAttribute;

					//If there is a route point present, use attribute inside it, if it hasn't been specified:
					if (_RouteWizard.RoutePointObject != null)
					{
						// An explicit container attribute from the wizard takes precedence; the
						// NextRoutePoints attribute of the current route point is used only when
						// none was given.
						if (adhAttr == null) adhAttr = _RouteWizard.RoutePointObject.Category[RoutePoint.Attributes.NextRoutePoints.Tag];
						_RoutePointObject = _RouteWizard.RoutePointObject.CreateObject(adhAttr, routePointCategory);
					}
					else
					{
						if (adhAttr == null)
						{
							adhAttr = _RouteWizard.RouteObject.Category[Route.Attributes.RoutePoints.Tag];
							// Without an attribute to hold it there is nowhere to create the route
							// point, so loading the page stops here.
							if (adhAttr == null) throw new System.ApplicationException(Resource.UnableToFindAttributeForRoutePointCreation);
						}
						_RoutePointObject = _RouteWizard.RouteObject.CreateObject(adhAttr, routePointCategory);
					}

					//Apply executor to the object holder:
					Boolean executorSet = false;
					Boolean authorSet = false;
					if (_RouteWizard.WizardSite != null)
					{
						// An empty or unspecified ExecutorID on the executor is passed to the site
						// as Unspecified, so the site always gets one well-defined "no executor"
						// value.
						DS.OID id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
						if (!DS.OIDExtensions.IsEmptyOrUnspecified(_Executor.ExecutorID))
						{
							id = _Executor.ExecutorID;
						}
						executorSet = _RouteWizard.WizardSite.ApplyRoutePointExecutor(_RoutePointObject, id);
						authorSet = _RouteWizard.WizardSite.ApplyRoutePointAuthor(_RoutePointObject, _RoutePointObject.Session.ActAsUserOID);
					}
					// The wizard site has the first say on the executor and the author; the
					// default executor address is built only when the site is absent or reports
					// that it set nothing.
					if (!executorSet)
					{	//Build default executor address:
						RoutePointExecutor.CreateExecutorAddressInPoint(_RoutePointObject, _Executor);
					}
					if (!authorSet)
					{
						_RoutePointObject[RoutePoint.Attributes.Author.Tag].OID = _RoutePointObject.Session.ActAsUserOID;
					}

					//Notify site of _RoutePointObject initialization completed:
					IRouteWizardSite3 thisSite3 = _RouteWizard.WizardSite as IRouteWizardSite3;
					if (thisSite3 != null)
					{
						// The site is told about the object holder once the executor and author
						// are applied but before the form is initialised, so any changes it makes
						// here are part of what InitNewObject gets.
						thisSite3.ObjectHolderInitCompleted(this, _RoutePointObject);
					}

					//Init Form:
					_PersistObject.InitNewObject(_RoutePointObject, null, this);

					//Check for IRoutePointControl inside the form so we can send the route object to them:
					if (_RouteWizard.RouteObject != null)
					{
						// Each inplace form view that implements IRoutePointControl is given the
						// route object; views without it are left as they are.
						foreach (IInplaceFormView inplaceFormView in _InplaceForm)
						{
							IRoutePointControl routePointControl = inplaceFormView.InplaceForm as IRoutePointControl;
							if (routePointControl != null)
							{
								routePointControl.RouteObject = _RouteWizard.RouteObject;
							}
						}
					}
					if (_RouteWizard.WizardSite != null)
					{
						// OnPageLoad is called last, once the form is fully set up and filled.
						_RouteWizard.WizardSite.OnPageLoad(this, _InplaceForm);
					}
				}
			}
		}

		/// <summary>
		/// Protected virtual function that will validate the controls in the page.
		/// </summary>
		/// <param name="e"><see cref="CancelEventArgs"/> object holding cancel-info.</param>
		protected override void OnValidatePage(CancelEventArgs e)
		{
			// A form that cannot save yet keeps the wizard on this page; with no form loaded the
			// page passes validation.
			if (_PersistObject != null && !_PersistObject.CanSave)
			{
				e.Cancel = true;
			}
			base.OnValidatePage(e);
		}
		#endregion Overrides

		#region Local functions

		/// <summary>
		/// The advanced options panel is shown when at least one of its three options is visible
		/// and hidden when none is, so an empty panel never takes up space.
		/// </summary>
		void _CheckAdvancedOptionsVisibility()
		{
			//Hide advanced options if none are visible:
			if (ApplyToAllExecutorsVisible || StartRouteOnFinishVisible || CloseMainFormAfterWizardFinishedVisible)
			{
				AdvancedOptionsVisible = true;
			}
			else
			{
				AdvancedOptionsVisible = false;
			}
		}
		#endregion Local functions

		#region Public properties

		/// <summary>
		/// Gets or sets a value that indicates wether the option to use this executor for all other route points is visible or not.
		/// </summary>
		public Boolean ApplyToAllExecutorsVisible
		{
			get { return _ApplyToAllExecutorsVisible; }
			set
			{
				_ApplyToAllExecutorsVisible = value;
				this._ApplyCurrentToAll.Visible = value;
				this._CheckAdvancedOptionsVisibility();
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the option to start the route after the finish-button has been pressed in the wizard is visible.
		/// </summary>
		public Boolean StartRouteOnFinishVisible
		{
			get { return _StartRouteOnFinishVisible; }
			set
			{
				_StartRouteOnFinishVisible = value;
				this._StartRouteOnFinish.Visible = value;
				this._CheckAdvancedOptionsVisibility();
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the option to close the current main form after the finish-button has been pressed in the wizard is visible.
		/// </summary>
		public Boolean CloseMainFormAfterWizardFinishedVisible
		{
			get { return _CloseMainFormAfterWizardFinishedVisible; }
			set
			{
				_CloseMainFormAfterWizardFinishedVisible = value;
				this._CloseMainFormAfterWizardFinished.Visible = value;
				this._CheckAdvancedOptionsVisibility();
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates wether the advanced options are visible or not.
		/// </summary>
		public Boolean AdvancedOptionsVisible
		{
			get { return this._TableLayoutPanel.Visible; }
			set
			{
				this._TableLayoutPanel.Visible = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="IObjectHolder"/> used as route point.
		/// </summary>
		public IObjectHolder RoutePointObject
		{
			get { return _RoutePointObject; }
		}

		/// <summary>
		/// Gets the <see cref="RoutePointExecutor"/> used.
		/// </summary>
		internal RoutePointExecutor Executor
		{
			get { return _Executor; }
		}

		/// <summary>
		/// Gets or sets the value that indicates whether
		/// all other executors in all other pages but this should be set to this value or not.
		/// </summary>
		public Boolean ApplyToAllExecutors
		{
			get { return _ApplyCurrentToAll.Checked; }
			set { _ApplyCurrentToAll.Checked = value; }
		}

		/// <summary>
		/// Gets or sets a Boolean that indicates wether to close the main form after this wizard has been completed (pressed
		/// finish etc).
		/// </summary>
		public Boolean CloseMainFormAfterFinished
		{
			get { return _CloseMainFormAfterWizardFinished.Checked; }
			set { _CloseMainFormAfterWizardFinished.Checked = value; }
		}

		/// <summary>
		/// Gets or sets a value that indicates wether to start the route after the wizard has been completed (pressed finish etc).
		/// </summary>
		public Boolean StartRouteOnFinish
		{
			get { return _StartRouteOnFinish.Checked; }
			set { _StartRouteOnFinish.Checked = value; }
		}
		#endregion Public properties

		#region Implementation of IObjectSite

		public ActionStatus SaveObject()
		{
			// Nothing has been loaded, so there is nothing to save.
			if (_InplaceForm == null) return ActionStatus.Ignored;

			OnBeforeSave(EventArgs.Empty);
			IPersistObject persistObject = _InplaceForm as IPersistObject;
			// SaveChanges and the after-save events only follow a save that was not cancelled;
			// Done is returned only then, Ignored on a cancel or when the form cannot persist.
			if (persistObject != null &&
				persistObject.Save() != ActionStatus.Ignored)
			{
				((DS.ITransactiveEntity)_RoutePointObject).SaveChanges();
				OnAfterSave(EventArgs.Empty);
				persistObject.SaveCompleted();
				OnAfterSaveCompleted(EventArgs.Empty);
				return ActionStatus.Done;
			}
			return ActionStatus.Ignored;
		}

		public ActionStatus DeleteObject()
		{
			// This page never deletes its route point.
			return ActionStatus.Ignored;
		}

		/// <summary>
		/// This event occurs before the object is saved.
		/// </summary>
		public event EventHandler BeforeSave;

		/// <summary>
		/// Called by this class to raise an event that occurs before the object is saved.
		/// </summary>
		/// <param name="e">Standard event argument.</param>
		protected virtual void OnBeforeSave(EventArgs e)
		{
			if (this.BeforeSave != null) BeforeSave(this, e);
		}

		/// <summary>
		/// This event occurs after the object has been saved.
		/// </summary>
		public event EventHandler AfterSave;

		/// <summary>
		/// Called by this class to raise the AfterSave event.
		/// </summary>
		/// <param name="e">Standard event arguments.</param>
		protected virtual void OnAfterSave(EventArgs e)
		{
			if (this.AfterSave != null) AfterSave(this, e);
		}

		/// <summary>
		/// This event occurs after all the objects have been saved.
		/// </summary>
		public event EventHandler AfterSaveCompleted;

		/// <summary>
		/// This event occurs before the object is deleted.
		/// </summary>
		public event EventHandler BeforeDelete;

		/// <summary>
		/// This event occurs after the object has been deleted.
		/// </summary>
		public event EventHandler AfterDelete;

		/// <summary>
		/// This event occurs after all the objects have been deleted.
		/// </summary>
		public event EventHandler AfterDeleteCompleted;

		/// <summary>
		/// Called by this class to raise the AfterSaveCompleted event.
		/// </summary>
		/// <param name="e">Standard event arguments.</param>
		protected virtual void OnAfterSaveCompleted(EventArgs e)
		{
			if (this.AfterSaveCompleted != null) AfterSaveCompleted(this, e);
		}
		#endregion  Implementation of IObjectSite

		/// <summary>
		/// Disposes managed and unmanaged resources created by this object.
		/// </summary>
		/// <param name="disposing">Must be true if called by Dispose().</param>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				this.Shutdown();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Shutdown can be called more than once: the fields are cleared once released, so a second
		/// call does nothing. Dispose calls it as well.
		/// </summary>
		internal void Shutdown()
		{
			if (_InplaceForm != null)
			{
				// The form is asked to shut down before it is shut down; the result of the query
				// is not used.
				_InplaceForm.QueryShutdown(ShutdownMode.QuerySaveChanges);
				_InplaceForm.Shutdown();
				_InplaceForm = null;
				_PersistObject = null;
			}
			if (_RoutePointObject != null)
			{
				// The page owns the route point object it created in OnLoad and disposes it here.
				_RoutePointObject.Dispose();
				_RoutePointObject = null;
			}
		}
	}
}
