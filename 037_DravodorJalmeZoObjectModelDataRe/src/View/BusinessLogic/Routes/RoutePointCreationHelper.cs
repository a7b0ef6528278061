/*
 * Builds route points for a route, first making sure a route object exists. It either creates a
 * new route in the route storage, opens the route that an existing point belongs to, or reuses the
 * route found on an earlier call. `_Initialize` resolves the route and its category and links the
 * document; both `ShowRouteWizard` and `RoutePointForm` call it first. The modal wizard calls back
 * into this helper as its site (`SaveRoute`, `OnPageLoad`) while `_RouteWizard` is set. The
 * deferred validator shares the route, document, site and new point, and `Dispose` releases the
 * cached form, the objects this helper opened and the route manager reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
	/// <summary>
	/// Serves three roles at once: the point-creation helper, a disposable owner of the objects it
	/// opened, and the site that the route wizard calls back into during its dialog.
	/// </summary>
	public class RoutePointCreationHelper : IDisposable, IRoutePointCreationHelper, IRouteWizardSite
	{
		private IJalmeZoSession _Session;
		private IFormManager _FormManager;
		private ICategoryDescriptionHolder _RoutePointsCategory;
		private IObjectHolder _RouteObject;
		private IObjectHolder _RoutePointObject;
		private IObjectHolder _DocumentObject;

		//Для автоматических отсылок.
		private RouteDefferedValidator _RouteDefferedValidator;

		
		#region IRoutePointCreationHelper Members

		public RoutePointCreationHelper( IJalmeZoSession session, IRouteManager routeManager )
		{
			this.Session = session;
			// The validator gets the route manager passed in here, while the `RouteManager`
			// property resolves its own manager lazily through the session's external modules.
			_RouteDefferedValidator = new RouteDefferedValidator( session.CacheManager, new ObjRefControl<IRouteManager>( routeManager ) );
		}

		public RouteDefferedValidator RouteDefferedValidator
		{
		  get { return _RouteDefferedValidator; }
		}



		/// <summary>
		/// Handles three cases: no route and no point creates a new route in storage; no route but
		/// an existing point opens that point's route; an existing route only refreshes the
		/// category. `RouteObject` has a private setter, so a non-null route here always comes from
		/// an earlier call, which makes repeated calls cheap.
		/// </summary>
		private void _Initialize()
		{
			if ( RouteObject == null )
			{
				if ( RoutePointObject == null )
				{
					var foundCategories = Session.CategoriesManager.GetCategories( new OID[] { Route.Category.OID } );
					// Exactly one non-null category must come back for the route category OID,
					// otherwise it throws.
					if ( ( foundCategories == null ) || ( foundCategories.Length != 1 ) || ( foundCategories[ 0 ] == null ) )
						throw new ApplicationException( "Schema.Route.Category.OID not found: " + Route.Category.OID.ToStringRepresentation() );
					// A category set by the caller beforehand takes precedence over the schema's
					// route category.
					if ( RouteObjectCategory == null )
						RouteObjectCategory = foundCategories[0];
					OID routeStorageOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
					var routeStorageManager = ( IRouteStorageManager )Session.ExternalModuleManager.GetExternalModuleInterface( "Business logic", typeof( IRouteStorageManager ).FullName );
					routeStorageOid = routeStorageManager.GetRouteStorage();
					// Only the storage handle is disposed at the end of this block; the created
					// route is kept and owned by this helper.
					using ( var hRouteStorage = Session.OpenObject( routeStorageOid ) )
					{
						var routesAttribute = hRouteStorage.Category[ RoutesStorage.Attributes.Routes.Tag ];
						if ( routesAttribute == null )
							throw new ApplicationException( "hRouteStorage.Category:" + hRouteStorage.Category.Id.ToStringRepresentation() + " attrib not found: " + RoutesStorage.Attributes.Routes.Tag.ToStringRepresentation() );
						this.RouteObject = hRouteStorage.CreateObject( routesAttribute, RouteObjectCategory );
						if ( DocumentObject != null )
						{
							this.RouteObject[ Route.Attributes.LinkedDocument.Tag ].OID = this.DocumentObject.Id;
						}
						if ( Site != null )
						{
							Site.OnRouteObjectCreated( RouteObject );
						}
						// Marks the route as owned so `Dispose` releases it.
						_NeedToDisposeRouteObject = true;
					}
				}
				else
				{
					//Если уже есть точка маршрута, значит, нам нужно, чтобы в RouteObject.Category
					//попали данные из Category соответсвующего маршрута.
					var routePointRoute = RoutePointObject[ RoutePoint.Attributes.Route.Tag ];
					// An existing point whose route reference is missing or empty is rejected, and
					// the message carries the point's id.
					if ( ( routePointRoute == null ) || ( !routePointRoute.Exists ) )
						throw new InvalidOperationException( string.Format( Resources.InvalidPoint, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString( RoutePointObject.Id ) ) );
					this.RouteObject = routePointRoute.OpenObject();
					RouteObjectCategory = RouteObject.Category;
					_NeedToDisposeRouteObject = true;
				}
			}
			else
			{
				RouteObjectCategory = RouteObject.Category;
			}

			if ( RouteObject != null )
			{
				// Applies to all three cases, so a route that already existed is also linked to
				// the current document.
				if ( DocumentObject != null )
				{
					this.RouteObject[ Route.Attributes.LinkedDocument.Tag ].OID = this.DocumentObject.Id;
				}
				// Keeps the validator pointed at the same route the wizard or form will use.
				RouteDefferedValidator.RouteObject = RouteObject;
			}
		}


		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public virtual ObjRefControl<InterfaceHolder<IRouteManager>> RouteManager
		{
			get
			{
				// Created once, with one `AddRef`; `Dispose` calls the matching `Release` and
				// clears the field.
				if ( _RouteManager == null )
				{
					_RouteManager = new ObjRefControl<InterfaceHolder<IRouteManager>>(
						new InterfaceHolder<IRouteManager>( _Session, "Business logic", typeof( IRouteManager ).FullName ) );
					_RouteManager.AddRef();
				}
				return _RouteManager;
			}
		}

		public OID RestrictUserGroup { get; set; }
		public OID? ExecutorOIDForSendToRevision { get; set; }
		public bool RouteStarted { get; private set; }
		private IRouteWizard _RouteWizard;

		public void ShowRouteWizard( string caption )
		{
			using ( new SystemWaitCursor() )
			{
				try
				{
					_Initialize();
					// The wizard is stored in a field because `SaveRoute` checks `_RouteWizard`
					// while the dialog runs. The local copy `w` is what gets disposed.
					IRouteWizard w = _RouteWizard = _Session.ViewSite.BusinessLogic.CreateRouteWizard();
					try
					{
						// Settings are keyed by this helper's full type name. They are loaded
						// before the dialog and saved only if `ShowDialog` returns without
						// throwing.
						var persist = _RouteWizard as IPersistComponentSettings;
						_RouteWizard.RouteObject = RouteObject;
						_RouteWizard.WizardSite = this;
						_RouteWizard.Caption = caption;
						_RouteWizard.Session = _Session;
						_RouteWizard.DepartmentControl.MultiSelect = true;
						_RouteWizard.DepartmentControl.DepartamentSelect = true;
						_RouteWizard.CanCreatePointToMySelf = true;
						_RouteWizard.RoutePointsCategory = RoutePointsCategory;
						_RouteWizard.RoutePointContainerAttribute = RouteObjectCategory[ Route.Attributes.RoutePoints.Tag ];
						_RouteWizard.DocumentObject = DocumentObject;
						_RouteWizard.DepartmentControl.RestrictUserGroup = RestrictUserGroup;

						// Preselects one executor in the department control when a revision
						// recipient is given.
						if ( ExecutorOIDForSendToRevision != null )
							_RouteWizard.DepartmentControl.SelectedItems = new[] { ExecutorOIDForSendToRevision.Value };

						_RouteWizard.DepartmentControl.ShowAddressBooks = ShowAddressBooks;
						_RouteWizard.DepartmentControl.ShowRoutingAddressBooks = ShowRoutingAddressBooks;

						if ( persist != null )
						{
							persist.SettingsKey = GetType().FullName;
							persist.LoadComponentSettings();
						}
						// Blocks until the wizard closes; during this call the wizard may invoke
						// `SaveRoute` and `OnPageLoad` on this helper.
						_RouteWizard.WizardMasterForm.ShowDialog();
						RouteStarted = _RouteWizard.RouteStarted;

						if ( persist != null )
						{
							persist.SaveComponentSettings();
						}
					}
					finally
					{
                        if (w != null)
                        {
						    w.Dispose();
                        }
					}
				}
				finally
				{
					// Clearing the field makes any later `SaveRoute` call return immediately.
					_RouteWizard = null;
				}
			}
		}

		public bool ShowAddressBooks { get; set; }

		public bool ShowRoutingAddressBooks { get; set; }

		public IWindowForm RoutePointForm
		{
			get
			{
				// The form is built once and cached, so later reads return the same form without
				// running initialization again.
				if ( _RoutePointForm == null )
				{
					_Initialize();
					IAttributeDescriptionHolder nextPointAttr = null;
					// With no existing point, the new point goes into the route's `RoutePoints`
					// attribute. With an existing point, it goes into that point's
					// `NextRoutePoints`, looked up in `RoutePointsCategory`, which must therefore
					// be set.
					if ( RoutePointObject == null )
					{
						nextPointAttr = RouteObjectCategory[ Route.Attributes.RoutePoints.Tag ];
					}
					else
					{
						nextPointAttr = RoutePointsCategory[ RoutePoint.Attributes.NextRoutePoints.Tag ];
					}
					if ( nextPointAttr == null )
						throw new InvalidOperationException( Resources.AttrNotFound );

					IObjectHolder newObject = null;
					// The parent is the existing point when there is one, else the route.
					_RoutePointForm = FormManager.CreateNewForm( RoutePointObject ?? RouteObject,
						nextPointAttr, RoutePointsCategory, null, out newObject );

					// An existing point is kept; only when there was none does the newly created
					// object become `RoutePointObject`.
					if ( _RoutePointObject == null )
						_RoutePointObject = newObject;
					if ( _RoutePointObject == null )
						return null;

					var defaultForm = _RoutePointForm as IDefaultWindowForm;
					if ( defaultForm != null )
					{
						var containter = defaultForm.InplaceFormCollectionContainer;
						if ( containter != null )
						{
							// Each in-place page that is a route point control receives the route,
							// so it works against the same route this helper resolved.
							foreach ( IInplaceFormView form in containter )
							{
								var routePointForm = form.InplaceForm as IRoutePointControl;
								if ( routePointForm != null )
								{
									routePointForm.RouteObject = RouteObject;
								}
							}
						}
					}
					// The validator is attached to the newly created point.
					RouteDefferedValidator.Attach( newObject );
					_RoutePointForm.OnBeforeShutdown += new System.ComponentModel.CancelEventHandler( form_OnBeforeShutdown );
				}
				return _RoutePointForm;
			}
		}

		/// <summary>
		/// Unsubscribes itself first, so each form saves its settings at most once when it shuts
		/// down.
		/// </summary>
		private void form_OnBeforeShutdown( object sender, System.ComponentModel.CancelEventArgs e )
		{
			var form = sender as IWindowForm;
			if ( form == null )
				return;
			form.OnBeforeShutdown -= new System.ComponentModel.CancelEventHandler( form_OnBeforeShutdown );
			var persist = form as IPersistComponentSettings;
			if ( persist != null )
			{
				persist.SaveComponentSettings();
			}
		}

		#endregion

		#region ObjectProperties

		/// <summary>
		/// Сессия JalmeZo.
		/// </summary>
		public IJalmeZoSession Session
		{
			get
			{
				return _Session;
			}
			set
			{
				_Session = value;
			}
		}

		/// <summary>
		/// Менеждер, который создает WizardForm и его страницы.
		/// </summary>
		public IFormManager FormManager
		{
			get
			{
				if ( _FormManager == null )
				{
					_FormManager = Session.ViewSite.CreateFormManager();
				}
				return _FormManager;
			}
			set
			{
				_FormManager = value;
			}
		}

		/// <summary>
		/// Категория точки маршрута, которую необходимо создать.
		/// </summary>
		public ICategoryDescriptionHolder RoutePointsCategory
		{
			get
			{
				return _RoutePointsCategory;
			}
			set
			{
				_RoutePointsCategory = value;
			}
		}

		/// <summary>
		/// Категория объекта маршрута, который при необходимости надо создать.
		/// </summary>
		public ICategoryDescriptionHolder RouteObjectCategory { get; set; }

		/// <summary>
		/// Объект маршрута.
		/// </summary>
		public IObjectHolder RouteObject
		{
			get
			{
				return _RouteObject;
			}
			private set
			{
				_RouteObject = value;
			}
		}

		/// <summary>
		/// Существующий объект точки маршрута
		/// </summary>
		public IObjectHolder RoutePointObject
		{
			get
			{
				return _RoutePointObject;
			}
			set
			{
				_RoutePointObject = value;
			}
		}

		/// <summary>
		/// Существующий объект документа, который зарегистрирован в маршруте
		/// </summary>
		public IObjectHolder DocumentObject
		{
			get
			{
				return _DocumentObject;
			}
			set
			{
				_DocumentObject = value;
				// The validator is created in the constructor, so this setter always has a
				// validator to forward the document to.
				RouteDefferedValidator.DocumentObject = value;
			}
		} 

		#endregion ObjectProperties

		#region IDisposable members
		public void Dispose()
		{
			Dispose( true );
		}

		private bool _NeedToDisposeRouteObject;
		private bool _NeedToDisposeRoutePointObject;
		private IWindowForm _RoutePointForm;

		/// <summary>
		/// The flag is cleared in `finally`, so an object is never disposed twice, even if
		/// disposing throws.
		/// </summary>
		private void _DisposeObjectIfNeed( ref bool needToDispose, ref IObjectHolder disposable )
		{
			if ( needToDispose )
			{
				try
				{
					Disposable.TryDisposeAndClear( ref disposable );
				}
				finally
				{
					needToDispose = false;
				}
			}
		}

		/// <summary>
		/// Releases the cached form first, then the route and point only if owned, then drops the
		/// route manager reference.
		/// </summary>
		private void Dispose( bool disposing )
		{
			if ( disposing )
			{
				Disposable.TryDisposeAndClear( ref _RoutePointForm );
				_DisposeObjectIfNeed( ref _NeedToDisposeRouteObject, ref _RouteObject );
				_DisposeObjectIfNeed( ref _NeedToDisposeRoutePointObject, ref _RoutePointObject );
				if ( _RouteManager != null )
				{
					_RouteManager.Release();
					_RouteManager = null;
				}
			}
		} 
		#endregion

		protected ObjRefControl<InterfaceHolder<IRouteManager>> _RouteManager;
		private IRoutePointCreationHelperSite _RoutePointCreationHelperSite;

		public IRoutePointCreationHelperSite Site
		{
			get
			{
				return _RoutePointCreationHelperSite;
			}
			set
			{
                // The same site is shared with the validator in a single assignment.
                RouteDefferedValidator.RoutePointCreationHelperSite = _RoutePointCreationHelperSite = value;
			}
		}

		public bool CustomSaving
		{
			// Always true; `OnBeforeSave` and `OnAfterSave` below do nothing, so the save work
			// happens in `SaveRoute`.
			get { return true; }
		}

		public void OnBeforeSave( IProgressInfo progressInfo )
		{
		}

		public void OnAfterSave( bool completed )
		{
		}

		/// <summary>
		/// Does nothing outside a running wizard, because `_RouteWizard` is non-null only inside
		/// `ShowRouteWizard`.
		/// </summary>
		public void SaveRoute( IProgressInfo progressInfo )
		{
			if ( _RouteWizard == null )
				return;

			if ( _RouteWizard.ApplyToAllExecutors )
			{
				var template = _RouteWizard.NewRoutePointTemplateObject;
				var executors = _RouteWizard.TemplateRoutePointExecutors2;
				// For each selected executor, creates one point under the route from the template,
				// excluding no properties from the copy. Each point's display name is "category.
				// executor"; for example, category "Review" and executor text "X" give "Review.
				// X". Each point advances progress by one step and is saved at once.
				if ( template.IsNew )
				{
					var ch = _RouteWizard.RoutePointsCategory.DisplayName;
					for ( int i = 0; i < executors.Length; i++ )
					{
						var executor = executors[ i ];
						using ( var hNewPoint = RouteObject.CreateObject( RouteObject.Category[ Route.Attributes.RoutePoints.Tag ], _RouteWizard.RoutePointsCategory ) )
						{
							template.CopyTo( hNewPoint, new TPropertyTag[ 0 ] );
							RoutePointExecutor.CreateExecutorAddressInPoint( hNewPoint, executor );
							var T = executors[ i ].ToString();
							var ds = string.Format( "{0}. {1}", ch, T );
							hNewPoint[ Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName ].StringValue = ds;
							progressInfo.StatusMessage = string.Format( Resources.CreationOfObject, ch, T );
							progressInfo.DoStep();
							hNewPoint.SaveChanges();
						}
					}
				}
				else
				{
					throw new NotImplementedException( "RoutePointCreationHelper not implemented block" );
				}
			}

			// The route's display attribute must exist. If it has no value, it becomes the
			// category name and the acting user's display name in quotes, for example Route
			// "Admin".
			var dispNameProp = RouteObject[ RouteObject.Category.DisplayAttribute.Tag ];
			if ( dispNameProp == null )
				throw new KeyNotFoundException( "dispNameProp: " + RouteObject.Category.DisplayAttribute.Tag.ToStringRepresentation() );
			if ( !dispNameProp.Exists )
			{
				using ( var hUser = RouteObject.Session.OpenObject( RouteObject.Session.ActAsUserOID, new TPropertyTag[] { PropertyTags.DisplayName } ) )
					dispNameProp.StringValue = string.Format( "{0} \"{1}\"", RouteObject.Category.DisplayName, hUser.DisplayName );
			}
			// The route is saved before validation, so the route manager validates it by id
			// together with its linked document.
			RouteObject.SaveChanges();

			RouteManager.Obj.Interface.ValidateRoute( RouteObject.Id, RouteObject[ Route.Attributes.LinkedDocument.Tag ].OID );
		}

		/// <summary>
		/// On the wizard's route point page, hides and turns off start-route-on-finish and
		/// close-main-form, so finishing the wizard does not start the route. The page is then
		/// forwarded to the site, if any.
		/// </summary>
		public void OnPageLoad( object pageObject, IForm pageForm )
		{
			if ( pageForm == null ) return;

			RoutePointFormPage routePointFormPage = pageObject as RoutePointFormPage;
			if ( routePointFormPage != null )
			{
				routePointFormPage.CloseMainFormAfterWizardFinishedVisible = false;
				routePointFormPage.StartRouteOnFinishVisible = false;
				routePointFormPage.StartRouteOnFinish = false;
			}

		    if ( Site != null )
		    {
		        Site.OnRouteRevisionPageLoad(pageForm);
		    }
		}

        /// <summary>
        /// Both apply methods report false and leave the point unchanged.
        /// </summary>
        public bool ApplyRoutePointAuthor(IObjectHolder routePointObject, OID authorOID)
        {
            return false;
        }

	    public bool ApplyRoutePointExecutor(IObjectHolder routePointObject, OID executorOID)
	    {
	        return false;
	    }
	}
}
