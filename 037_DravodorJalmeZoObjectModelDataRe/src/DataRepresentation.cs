/*
 * Two helpers for a form layer: one shows and hides a top-docked warning banner inside a host
 * control, and the other finds a document's serial route chain and creates or removes routes in
 * it. The route helper needs RequestedRoutesCategories set before LoadRoutesInfo is called.
 * LoadRoutesInfo fills RouteInfos with one slot per category. CreateRoutes and RemoveRoutes then
 * take indices into that same category list. Route creation links each new route to its neighbours
 * in RouteInfos, or to the route created just before it, inside a transaction that is committed
 * only when one was returned.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
	using System;
	using System.Security.Principal;
	using System.Windows.Forms;

	using DS;
	using DevAge.Drawing;
	using SourceGrid;
	
	using Dravodor.FUIS;
	using Dravodor.JalmeZo.ObjectModel.Data;	
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
	using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;


	#region Class WarningControlHelper
	
	/// <summary>
	/// Keeps one banner per host control: the banner is looked up among the host's direct children
	/// by the banner type name and then cached, so Show and Hide may be called repeatedly in any
	/// order.
	/// </summary>
	public class WarningControlHelper
	{
		/// <summary>
		/// Key for Controls.ContainsKey and the indexer, which match a child's Name; a child found
		/// under this name must be a WarningControl, or the cast in FindControl throws.
		/// </summary>
		private readonly static string ControlName = typeof(WarningControl).Name;
		private Control _Control;
		private string _DefaultMessage = string.Empty;
		private WarningControl _WarningControl;
		
		public WarningControlHelper(Control control)
		{
			if (control == null)
				throw new ArgumentNullException("control");
				
			this._Control = control;
		}
		
		public Control Control
		{
			get
			{
				return this._Control;
			}
		}
		
		public bool FindControl(out WarningControl warningControl)
		{
			if (this.Control.Controls.ContainsKey(ControlName))
			{
				warningControl = (WarningControl) (this.Control.Controls[ControlName]);
				return true;
			}
			else
			{
				warningControl = null;
				return false;
			}
		}
		/// <summary>
		/// Found or created once and then kept; Hide removes the banner from the host but not this
		/// reference, so a later Show re-adds the same instance.
		/// </summary>
		public WarningControl WarningControl
		{
			get
			{
				if (this._WarningControl == null)
				{
					if (this.FindControl(out this._WarningControl) == false)
						this._WarningControl = new WarningControl();
				}
				return this._WarningControl;
			}
		}
		
		public virtual string DefaultMessage
		{
			get
			{
				return this._DefaultMessage;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("DefaultMessage");
					
				this._DefaultMessage = value;
			}
		}
		public virtual void Show()
		{
			this.Show(this.DefaultMessage);
		}
		public virtual void Show(string message)
		{		
			this.WarningControl.Label.Text = message;
			// Adding only when absent stops repeated Show calls from stacking several banners; the
			// text is updated either way.
			if (!this.Control.Controls.Contains(this.WarningControl))
			{
				this.WarningControl.Dock = DockStyle.Top;
				this.Control.Controls.Add(this.WarningControl);
			}						
			
			this.WarningControl.Label.Invalidate();
		}
		/// <summary>
		/// Does nothing when no child with the banner name is present.
		/// </summary>
		public virtual void Hide()
		{
			WarningControl warningControl = null;
			if (this.FindControl(out warningControl))
				this.Control.Controls.Remove(warningControl);
		}
	}
	#endregion	
}

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SerialRoutes
{
	using System;
	using System.Collections.Generic;
	
	using DS;
	using Dravodor.FUIS;
	using Dravodor.JalmeZo.ApplicationServer;	
	using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
	using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
	using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
	
	/// <summary>
	/// Places a document's existing routes by requested-category index and creates or removes
	/// routes at given indices through the route manager.
	/// </summary>
	public class SerialRoutesCreationHelper : ISerialRoutesCreationHelper
	{
		private InterfaceHolder<IRouteManager> _RouteManager;
		private IObjectHolder _DocumentObjectHolder;
		private OID[] _RequestedRoutesCategoriesOIDs;		
		private Route2[] _RouteInfos;
		private ISerialRoutesCreationHelperSite _Site;
		/// <summary>
		/// Keyed by route OID with the OID comparer, so lookups of NextRoutes entries match by
		/// value; if the manager returns a duplicate OID, the route returned last is kept.
		/// </summary>
		private Dictionary<OID, Route2> _RoutesDictionary = new Dictionary<OID, Route2>(Converters.OID.EqualityComparer.Instance);
		
		public SerialRoutesCreationHelper(IObjectHolder documentObjectHolder, InterfaceHolder<IRouteManager> routeManager)
		{
			this._RouteManager = routeManager;
			this._DocumentObjectHolder = documentObjectHolder;
		}
			
		public IObjectHolder ObjectHolder
		{
			get			
			{
				return _DocumentObjectHolder;
			}
		}
		/// <summary>
		/// Fills RouteInfos with one slot per requested category, indexed like
		/// RequestedRoutesCategories; unmatched slots stay null. If the document has no routes,
		/// RouteInfos stays null. The dictionary is rebuilt from the routes returned by each
		/// call.
		/// </summary>
		public void LoadRoutesInfo(RoutePointFields routePointFields)
		{
			if (this.RequestedRoutesCategories == null)
				throw new Exception("Specifiy RequestedRoutesCategories property first!");
			
			// Reset before the fetch so that an empty result leaves RouteInfos null rather than
			// filled from an earlier call; the dictionary, however, is left as it was on that
			// early return.
			this._RouteInfos = null;
			
			IRouteManager routeManager = this._RouteManager.Interface;
			IObjectHolder docHolder = this._DocumentObjectHolder;
			
			// All routes of the document are fetched.
			Route[]	routes = routeManager.GetDocumentRoutes(docHolder.Id, RouteFields.All, routePointFields, RouteFilter.None);						
			if (routes == null || routes.Length == 0)
				return;
			
			int i;
			Route2 route2;
			this._RoutesDictionary.Clear();
			for (i = 0; i < routes.Length; i++)
			{
				route2 = routes[i] as Route2;
				if (route2 != null)
					this._RoutesDictionary[route2.OID] = route2;
			}
			
			Route2 route;						
			Route2[] previousRoutes;
			foreach (KeyValuePair<OID, Route2> pair in this._RoutesDictionary)
			{
				// Start points are routes whose NextRoutes is null or holds exactly one entry and
				// that have no previous routes; each is placed under the first requested category
				// that its category equals or inherits from, and its chain is then followed.
				route = pair.Value;
				
				// Имеем дело только с ПЕРВЫМ маршрутом
				if (route.NextRoutes == null || route.NextRoutes.Length == 1)
				{
					previousRoutes = Route2.GetPreviousRoutes(routes, route);
					if (previousRoutes == null)
					{
						for (i = 0; i < this.RequestedRoutesCategories.Length; i++)
						{
							if (this._DocumentObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(route.CategoryOID, this.RequestedRoutesCategories[i]))
							{
								this._AppendFoundedRoute(route, i);
								break;							
							}
						}
					}
				}
			}			
		}
		
		/// <summary>
		/// Recursive: stores the route at its slot, then follows a single-successor link and places
		/// the successor at the first matching category index not below the current one. Example:
		/// with categories [A, B, C], route r1 of A whose only next route r2 is of C gives [r1,
		/// null, r2]. A successor missing from the dictionary or matching no later category ends
		/// the chain.
		/// </summary>
		private void _AppendFoundedRoute(Route2 route, int routeIndex)
		{
			if (this._RouteInfos == null)
				this._RouteInfos = new Route2[this.RequestedRoutesCategories.Length];
				
			this._RouteInfos[routeIndex] = route;
			
			// Переход только к одному следующему маршруту
			if (route.NextRoutes == null || route.NextRoutes.Length != 1)
				return;
				
			Route2 nextRouteInfo = null;
			// Ищем следующий маршрут		
			if (!this._RoutesDictionary.TryGetValue(route.NextRoutes[0], out nextRouteInfo))
				return;
				
			int nextRouteIndex;
			// The search begins at routeIndex itself, so a successor of the same category
			// overwrites the current slot instead of moving forward.
			for (nextRouteIndex = routeIndex; nextRouteIndex < this.RequestedRoutesCategories.Length; nextRouteIndex++)
			{
				if (this._DocumentObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(nextRouteInfo.CategoryOID, this.RequestedRoutesCategories[nextRouteIndex]))
				{
					this._AppendFoundedRoute(nextRouteInfo, nextRouteIndex);
					break;							
				}
			}
		}
		
		public Route2[] RouteInfos
		{
			get
			{
				return _RouteInfos;
			}
		}
		public ISerialRoutesCreationHelperSite Site
		{
			get
			{
				return _Site;
			}
			set
			{
				_Site = value;
			}
		}
		/// <summary>
		/// Each entry of cateroyIndeces is an index into both RequestedRoutesCategories and
		/// RouteInfos. Routes are created in the order given, each with one route point whose
		/// author is the session's ActAsUserOID. The return value is always null.
		/// </summary>
		public OID[] CreateRoutes(int[] cateroyIndeces)
		{
			using (new SystemWaitCursor())
			{
				IJalmeZoSession session = this._DocumentObjectHolder.Session;
				IRouteManager3 routeManager3 = this._RouteManager.Interface as IRouteManager3;
				Route2[] routeInfos = this.RouteInfos;
				
				using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
				{
					using (IObjectHolder routesHolder	= session.OpenObject(Schema.RoutesStorage.OID, new IAttributeDescriptionHolder[0])) 
					{	
						// Holds the route created in the previous iteration; it becomes the
						// predecessor of a new route that has no loaded route directly before it.
						OID lastRouteOID = Converters.OID.Unspecified;					
						int i;
						for (i = 0; i < cateroyIndeces.Length; i++)
						{
							int routeInfosIndex = cateroyIndeces[i];
							ICategoryDescriptionHolder categoryHolder = session.CategoriesManager.GetCategories(new OID[]{RequestedRoutesCategories[routeInfosIndex]})[0];
							// Both Site callbacks run before the point and the route are saved, so
							// attributes they set are persisted by the SaveChanges calls below.
							using (IObjectHolder routeHolder = routesHolder.CreateObject(routesHolder.Category[Schema.RoutesStorage.Attributes.Routes.Tag], categoryHolder))
							{			
								if (this.Site != null)											
									this.Site.OnRouteObjectCreating(routeHolder, routeInfosIndex);
							
								IAttributeDescriptionHolder routePointsAttributeHolder = routeHolder.Category[Schema.Route.Attributes.RoutePoints.Tag];										
								using (IObjectHolder routePointHolder = routeHolder.CreateObject(routePointsAttributeHolder, routePointsAttributeHolder.ContainedCategory)) 
								{																
									if (this.Site != null)											
										this.Site.OnRouteObjectPointCreated(routeHolder, routePointHolder);
									
									routePointHolder[Schema.RoutePoint.Attributes.Author.Tag].OID = session.ActAsUserOID;																					
									routePointHolder.SaveChanges();
								}
								
								routeHolder.SaveChanges();
								
								// Рассылаем сообщения только для созданных объектов
								if (!routeHolder.IsNew)
									this._RouteManager.Interface.ValidateRoute(routeHolder.Id, this._DocumentObjectHolder.Id);
															
								// Linking happens only when the manager also implements
								// IRouteManager3; otherwise routes are created unlinked.
								if (routeManager3 != null)
								{												
									OID previousRouteOID = Converters.OID.Unspecified;
									OID nextRouteOID = Converters.OID.Unspecified;
									// Only the slots directly at index-1 and index+1 count as
									// neighbours; a loaded route two slots away is ignored.
									// Example: RouteInfos [R0, null, R2] and index 1 give previous
									// R0 and next R2, so the new route is inserted between them.
									if (routeInfos != null)
									{
										// соседние маршруты
										int previousIndex = routeInfosIndex - 1;
										if (previousIndex >= 0 && routeInfos[previousIndex] != null)
											previousRouteOID = routeInfos[previousIndex].OID;
											
										int nextIndex = routeInfosIndex + 1;
										if (nextIndex < routeInfos.Length && routeInfos[nextIndex] != null)
											nextRouteOID = routeInfos[nextIndex].OID;										
									}
									
									if (Converters.OID.IsEmptyOrUnspecified(previousRouteOID))
									{
										// если созданный маршрут первый пытаемся привязать
										// к прерыдущему последний созданный маршрут									
										previousRouteOID = lastRouteOID;
									}
									
									// With neither neighbour known, no link call is made. Example:
									// RouteInfos [null, null, R2] and indices [0, 1]: the route
									// for 0 gets no link, and the route for 1 takes the first new
									// route as predecessor and R2 as successor.
									if (!Converters.OID.IsEmptyOrUnspecified(previousRouteOID) && !Converters.OID.IsEmptyOrUnspecified(nextRouteOID))
									{
										routeManager3.AddRoutesToExistingRoutes(new OID[]{previousRouteOID}, new OID[]{nextRouteOID}, new OID[]{routeHolder.Id});
									}
									else if (Converters.OID.IsEmptyOrUnspecified(previousRouteOID) && !Converters.OID.IsEmptyOrUnspecified(nextRouteOID))
									{
										routeManager3.AddRoutesToExistingRoutes(null, new OID[]{nextRouteOID}, new OID[]{routeHolder.Id});
									}
									else if (!Converters.OID.IsEmptyOrUnspecified(previousRouteOID) && Converters.OID.IsEmptyOrUnspecified(nextRouteOID))
									{									
										routeManager3.AddRoutesToExistingRoutes(new OID[]{previousRouteOID}, null, new OID[]{routeHolder.Id});
									}
								}
								
								lastRouteOID = routeHolder.Id;
							}
						}//for
					} //using
				
					// A null result from BeginTransactionIfNotExist is left uncommitted here.
					if (transaction != null)
						transaction.Commit();
				} //using
			}
	
			return null;
		}
		public void RemoveRoutes(int[] cateroyIndeces)
		{
			using (new SystemWaitCursor())
			{
				IJalmeZoSession session = this._DocumentObjectHolder.Session;
				IRouteManager routeManager = this._RouteManager.Interface;
				Route2[] routeInfos = this.RouteInfos;
				
				using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
				{
					foreach (int routeInfosIndex in cateroyIndeces)
					{
						// Needs a prior LoadRoutesInfo that put a route in every given slot; a
						// null RouteInfos or an empty slot throws NullReferenceException. Each
						// route is removed from the document by its OID.
						OID routeOID = routeInfos[routeInfosIndex].OID;							
						routeManager.RemoveRouteFormDocument(this._DocumentObjectHolder.Id, routeOID);	
					}
					
					if (transaction != null)
						transaction.Commit();
				} //using
			}
		}   
		public OID[] RequestedRoutesCategories
		{
			get
			{
				return _RequestedRoutesCategoriesOIDs;
			}
			set
			{
				_RequestedRoutesCategoriesOIDs = value;
			}
		}	
	}
}
