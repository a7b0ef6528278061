using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
  /// <summary>
  /// Action helper for object option 'Create route'.
  /// </summary>  
  public class RouteHelper : IDisposable, ISerialRoutesCreationHelperSite, IRoutePointCreationHelperSite
  {
    #region Fields

    /// <summary>
    /// Session object holder.
    /// </summary>
    private IObjectHolder _ObjectHolder;

    private IRouteManager _RouteManager;
    private RouteHelperRevisionSite _RevisionSite;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="objectHolder">Session object holder.</param>
    public RouteHelper(IObjectHolder objectHolder)
      : base()
    {
      _ObjectHolder = objectHolder;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Session object.
    /// </summary>
    internal IObjectHolder Object
    {
      get 
      { 
        return _ObjectHolder;
      }
    }

    /// <summary>
    /// Session.
    /// </summary>
    internal IJalmeZoSession Session
    {
      get 
      { 
        if (_ObjectHolder == null)
          return null;

        return _ObjectHolder.Session; 
      }
    }

    /// <summary>
    /// Business logic route manager module.
    /// </summary>
    internal IRouteManager RouteManager
    {
      get 
      {
        if (_ObjectHolder == null)
          return null;

        // Built on first use and cached for the helper's lifetime; the module from the module
        // manager is wrapped in a RouteManagerReactivator, and Dispose(true) passes the cached
        // instance to Disposable.TryDisposeAndClear.
        if (_RouteManager == null)
        {
          IRouteManager rm = (IRouteManager)_ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
          _RouteManager = new RouteManagerReactivator(_ObjectHolder.Session, rm);
        }
        return _RouteManager; 
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Opens selection forms needed for start document route.
    /// </summary>
    /// <param name="startRoutePointOID">Object OID of route point object's category.</param>
    /// <param name="routeCategoryOID">
    /// OID of object category of start route object. 
    /// It may be null. In this case user will select one from the list 
    /// defined in association between signified object and 
    /// possible route objects.
    /// </param>
    /// <param name="restrictUserGroup">User group restriction for route routing slips. User must be in this group.</param>
    /// <param name="caption">Custom caption.</param>
    /// <returns>Returns object OID of created route object or unspecified object oid.</returns>
    public OID ShowStartDocumentRouteForm(OID startRoutePointOID, OID? routeCategoryOID, OID restrictUserGroup, string caption)
    {
      return this.ShowStartDocumentRouteForm(startRoutePointOID, routeCategoryOID, restrictUserGroup, caption, null);
    }

    /// <summary>
    /// Result of ShowStartDocumentRouteForm processing
    /// </summary>
    public bool RouteStarted
    {
      get;
      private set;
    }

    /// <summary>
    /// Opens selection forms needed for start document route.
    /// </summary>
    /// <param name="startRoutePointOID">Object OID of route point object's category.</param>
    /// <param name="routeCategoryOID">
    /// OID of object category of start route object. 
    /// It may be null. In this case user will select one from the list 
    /// defined in association between signified object and 
    /// possible route objects.
    /// </param>
    /// <param name="restrictUserGroup">User group restriction for route routing slips. User must be in this group.</param>
    /// <param name="caption">Custom caption.</param>
    /// <param name="revisionPointOID">Object oid of route point object where opened route must be sent to, after it^s finished</param> 
    /// <returns>Returns object OID of created route object or unspecified object oid.</returns>
    public OID ShowStartDocumentRouteForm(OID startRoutePointOID, OID? routeCategoryOID, OID restrictUserGroup, string caption, OID? revisionPointOID)
    {
      // With no object holder there is nothing to route, so Unspecified is returned instead of
      // throwing.
      if (_ObjectHolder == null)
        return OIDConverter.Unspecified;

      // Any failure, including one raised inside the wizard, is shown in the exception form, and
      // the method then returns Unspecified.
      try
      {
        using (new SystemWaitCursor())
        {
          IRouteManager updatableRouteManager = this.RouteManager;
          IJalmeZoSession session = _ObjectHolder.Session;          

          using (IRoutePointCreationHelper helper = session.ViewSite.BusinessLogic.CreateRoutePointHelper(session, this.RouteManager))
          {
            // A null routeCategoryOID leaves RouteObjectCategory unset, so the user picks the
            // route category in the wizard.
            if (routeCategoryOID != null)
              helper.RouteObjectCategory = session.CategoriesManager.GetCategories(new[] {routeCategoryOID.Value})[0];
            ICategoryDescriptionHolder routePointsCategory = session.CategoriesManager.GetCategories(new[] { startRoutePointOID })[0];
            // Only the first lookup result is used; if it is null, Unspecified is returned and the
            // using block still disposes the helper.
            if (routePointsCategory == null)
              return OIDConverter.Unspecified;
            helper.DocumentObject = _ObjectHolder;           
            helper.RoutePointsCategory = routePointsCategory;
            helper.RestrictUserGroup = restrictUserGroup;
            // Without a user group restriction, routing address books are offered as well.
            if (restrictUserGroup.IsEmptyOrUnspecified())
               helper.ShowRoutingAddressBooks = true;

            // Address books are shown only when the TicketAuthentication module exists and is
            // enabled; a NotFound from the module manager counts as disabled.
            bool showAddressBook = false;
            try
            {
              ExternalModuleInformation ticketAuthenticationModuleInfo = session.ExternalModuleManager.GetExternalModuleByName("TicketAuthentication");
              if (ticketAuthenticationModuleInfo != null && ticketAuthenticationModuleInfo.Status == ExternalModuleInformation.StatusEnum.Started)
                showAddressBook = true;
            }
            catch (Dravodor.JalmeZo.ApplicationServer.ExternalModules.NotFound )
            { }

            helper.ShowAddressBooks = showAddressBook;
            
            // Read executorOID if send to revision required
            if (revisionPointOID.HasValue)
            {
              ObjectProperty[] props = session.ObjectDataManager.GetProperties(revisionPointOID.Value, new[] { RoutePoint.Attributes.Executor.Tag });
              // The executor is copied only when the first returned property is the Executor tag;
              // otherwise ExecutorOIDForSendToRevision stays unset, but the revision site is still
              // attached.
              if (props != null && props[0].PropertyTag.Equals(RoutePoint.Attributes.Executor.Tag))
                helper.ExecutorOIDForSendToRevision = props[0].Value.GetoidVal();
              // Kept in a field until Dispose clears the reference.
              _RevisionSite = new RouteHelperRevisionSite(session, revisionPointOID.Value);
              helper.Site = _RevisionSite;
            }
            helper.ShowRouteWizard(caption);

            // Taken from the wizard even when no saved route object is returned below.
            this.RouteStarted = helper.RouteStarted;

            // A route object that is still new was never saved, so Unspecified is returned for it.
            if (helper.RouteObject != null && !helper.RouteObject.IsNew)
              return helper.RouteObject.Id;
          }
        }
      }
      catch (Exception exc)
      {
        Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, "JalmeZo");
      }
      return OIDConverter.Unspecified;
    }

    /// <summary>
    /// Opens route point form for start document route with visa selection.
    /// </summary>
    /// <param name="startRoutePointOID">Object OID of route point object's category.</param>
    /// <param name="routeCategoryOID">OID of object category of start route object. It may be null.</param>
    /// <returns>Returns object OID of created route object or unspecified object oid.</returns>
    public OID ShowStartDocumentRouteFormWithVise(OID startRoutePointOID, OID? routeCategoryOID)
    {
      if (_ObjectHolder == null)
        return OIDConverter.Unspecified;

      try
      {
        using (new SystemWaitCursor())
        {
          IRouteManager updatableRouteManager = this.RouteManager;

          using (IRoutePointCreationHelper helper = _ObjectHolder.Session.ViewSite.BusinessLogic.CreateRoutePointHelper(_ObjectHolder.Session, this.RouteManager))
          {
            if (routeCategoryOID != null)
              helper.RouteObjectCategory = _ObjectHolder.Session.CategoriesManager.GetCategories(new[] { routeCategoryOID.Value })[0];
            ICategoryDescriptionHolder routePointsCategory = _ObjectHolder.Session.CategoriesManager.GetCategories(new[] { startRoutePointOID })[0];
            if (routePointsCategory == null)
              return OIDConverter.Unspecified;
            helper.DocumentObject = _ObjectHolder;
            helper.RoutePointsCategory = routePointsCategory;
            // This instance becomes the site, so its route object and route point callbacks run
            // while the form is open.
            helper.Site = this;
            IWindowForm routePointForm = helper.RoutePointForm;
            if (routePointForm == null)
              return OIDConverter.Unspecified;

            routePointForm.Form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if (helper.RoutePointObject != null)
            {
              OID objectOID = helper.RoutePointObject.Id;
            }

            // A ShutdownFormException from the modal loop forces the form to shut down; afterwards
            // the route object is still checked as usual.
            try
            {
              routePointForm.ShowModal();
            }
            catch (ShutdownFormException)
            {
              routePointForm.QueryShutdown(ShutdownMode.ForgetChanges);
              routePointForm.Shutdown();
            }

            if (helper.RouteObject != null && !helper.RouteObject.IsNew)
              return helper.RouteObject.Id;
          }
        }
      }
      catch (Exception exc)
      {
        Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, "JalmeZo");
      }
      return OIDConverter.Unspecified;
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region Destructor

    /// <summary>
    /// Destructor.
    /// </summary>
    ~RouteHelper()
    {
      Dispose(false);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Dispose class instance resources.
    /// </summary>
    /// <param name="disposing">State flag.</param>
    protected virtual void Dispose(bool disposing)
    {
      // Only an explicit Dispose releases the route manager; the finalizer path only drops the
      // revision site reference, because other managed objects may already be finalized.
      if (disposing)
        Disposable.TryDisposeAndClear(ref _RouteManager); 

      _RevisionSite = null;
    }

    #endregion

    #region ISerialRoutesCreationHelperSite members

    public delegate void PointCreated(object sender, RoutePointCreatedEventArgs e);

    public event PointCreated OnRoutePointCreated;

    /// <summary>
    /// If the route's display attribute has no value, fills it as the category display name plus
    /// the acting user's name in quotes, e.g. Route "User A". Throws KeyNotFoundException when the
    /// object has no display attribute property. categoryIndex is not used.
    /// </summary>
    public void OnRouteObjectCreating(IObjectHolder routeObject, int categoryIndex)
    {
      OnRouteObjectCreated(routeObject);
      IObjectPropertyHolder dispNameProp = routeObject[routeObject.Category.DisplayAttribute.Tag];
      if (dispNameProp == null)
        throw new KeyNotFoundException("dispNameProp: " + routeObject.Category.DisplayAttribute.Tag.ToStringRepresentation());

      if (!dispNameProp.Exists)
      {
        using (IObjectHolder currentUser = routeObject.Session.OpenObject(routeObject.Session.ActAsUserOID, new[] { PropertyTags.DisplayName }))
        {
          dispNameProp.StringValue = String.Format("{0} \"{1}\"",
                                                              routeObject.Category.DisplayName,
                                                              currentUser.DisplayName);
        }
      }
    }

    public void OnRouteObjectCreated(IObjectHolder routeObject)
    {
    }

    /// <summary>
    /// Raises OnRoutePointCreated first. Then the point's display name is copied to the route only
    /// when the route has none and the point has one; otherwise OnRouteObjectCreating runs with
    /// index -1, which fills the name only if it is still empty.
    /// </summary>
    public void OnRouteObjectPointCreated(IObjectHolder routeObject, IObjectHolder routeObjectPoint)
    {
      if (OnRoutePointCreated != null)
        OnRoutePointCreated(this, new RoutePointCreatedEventArgs(routeObjectPoint));

      IObjectPropertyHolder dispNameProp = routeObject[routeObject.Category.DisplayAttribute.Tag];
      if (!dispNameProp.Exists && routeObjectPoint[routeObjectPoint.Category.DisplayAttribute.Tag].Exists)
        dispNameProp.StringValue = routeObjectPoint.DisplayName;
      else
        this.OnRouteObjectCreating(routeObject, -1);
    }

    #endregion

    #region IRoutePointCreationHelperSite Members

    /// <summary>
    /// Called after page load
    /// </summary>
    /// <param name="form">form</param>
    public void OnRouteRevisionPageLoad(IForm form)
    { }

    #endregion
  }


}
