/*
 * Manages route operations on documents: creating routes from templates or from Route objects,
 * starting, stopping and removing them, loading their data, validating them, and finding or
 * creating each user's route-template folder. Most public methods check their arguments and then
 * build a short-lived helper (creator, starter, loader, validator, remover) for that one call,
 * passing it the user session and the collaborators injected in the constructor. The admin session
 * is used for the steps done with elevated rights: clearing executors' read marks, removing points
 * from folders, and creating the per-user template folder. _ValidateCategory filters OID arrays by
 * category for several entry points, and Dispose drops only the user session reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Storage;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	internal partial class Manager : DisposableMarshalByRefObject,
		IRouteManager3
	{
		/// <summary>
		/// Session of the acting user; almost every read and write goes through it, and Dispose
		/// sets it to null.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.ISession _UserSession;
		/// <summary>
		/// Session used where the work needs more rights than the user's own: PointsReadSetter,
		/// RemovePointsFromFolders and the template folder lookup and creation.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.ISession _AdminSession;

		private IRouteContextsHolder _RouteContextsHolder;
		/// <summary>
		/// Used only by Advise and Unadvise; the other collaborators are handed on to the per-call
		/// helpers.
		/// </summary>
		private IRouteEventsSubscribe _EventsSubcribe;
		private IRouteManagerEventsNotificatable2 _EventConcentrator;
		private IRoutePointsSpecialReplacerFactory _RoutePointsSpecialReplacerFactory;
		private IRoutePointsFinishProcessor _RoutePointsFinishProcessor;
		private IRouteStorage _RouteStorage;

		public Manager(
			Dravodor.JalmeZo.ApplicationServer.ISession adminSession,
			Dravodor.JalmeZo.ApplicationServer.ISession userSession,
			IRouteContextsHolder routeContextsHolder,
			IRouteEventsSubscribe eventsSubcribe,
			IRouteManagerEventsNotificatable2 eventConcentrator,
			IRoutePointsSpecialReplacerFactory routePointsSpecialReplacerFactory,
			IRoutePointsFinishProcessor routePointsFinishProcessor,
			IRouteStorage routeStorage )
		{
			// Each dependency is rejected on null here, so the other methods use the fields
			// without checking them.
			_AdminSession = adminSession ?? throw new ArgumentNullException(nameof(adminSession));
			_UserSession = userSession ?? throw new ArgumentNullException(nameof(userSession));
			_RouteContextsHolder = routeContextsHolder ?? throw new ArgumentNullException(nameof(routeContextsHolder));
			_EventsSubcribe = eventsSubcribe ?? throw new ArgumentNullException(nameof(eventsSubcribe));
			_EventConcentrator = eventConcentrator ?? throw new ArgumentNullException(nameof(eventConcentrator));
			_RoutePointsSpecialReplacerFactory = routePointsSpecialReplacerFactory ?? throw new ArgumentNullException(nameof(routePointsSpecialReplacerFactory));
			_RoutePointsFinishProcessor = routePointsFinishProcessor ?? throw new ArgumentNullException(nameof(routePointsFinishProcessor));
			_RouteStorage = routeStorage ?? throw new ArgumentNullException(nameof(routeStorage));
		}

		public DS.OID CreateRoute(DS.OID documentOID, DS.OID routeTemplateOID, bool startRoute)
		{
			// Wraps the single arguments in one-element arrays and returns element 0 of the batch
			// result.
			return CreateRoutes(new[] { documentOID }, new[] { routeTemplateOID }, new[] { startRoute })[0];
		}

		public DS.OID[] CreateRoutes(DS.OID[] documentsOIDs, DS.OID[] routeTemplatesOIDs, bool[] startRoutes)
		{
			if( documentsOIDs == null || documentsOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(documentsOIDs));
			}

			if( routeTemplatesOIDs == null || routeTemplatesOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(routeTemplatesOIDs));
			}

			// The three arrays are parallel: index i of each gives the document, template and
			// start flag for one route, so all three lengths must match.
			if( documentsOIDs.Length != routeTemplatesOIDs.Length )
			{
				throw new ArgumentException(nameof(documentsOIDs) + ".Length != routes.Length");
			}

			if( documentsOIDs.Length != startRoutes.Length )
			{
				throw new ArgumentException(nameof(documentsOIDs) + ".Length != " + nameof(startRoutes) + ".Length");
			}

			// A new RouteCreator is built for each call; it keeps no state between calls of this
			// manager.
			RouteCreator _creator = new RouteCreator(_UserSession, _RouteContextsHolder, _EventConcentrator, _RoutePointsSpecialReplacerFactory, _RouteStorage);

			var _routesOIDs = _creator.CreateRoutes(documentsOIDs, routeTemplatesOIDs, startRoutes);

			return _routesOIDs;
		}

		public void RemoveRouteFormDocument(DS.OID documentOID, DS.OID routeID)
		{
			var _userObjectDataManager = _UserSession.ObjectDataManager;
			var _currentUserOID = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;

			// The result is read by index in the order the groups are passed: index 0 is the
			// delete-routes group and index 1 the administrators group. Membership in either lets
			// the user remove routes authored by someone else.
			var _groupChecks = _UserSession.AccessControlManager.UserManagment.IsUserInGroups(
				_currentUserOID, new[]
				{
						Groups.Objects.GroupDeleteRoutesInDocuments,
						JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID
				} );
			var _canDeleteObjectsOwnedByAnotherUsers = _groupChecks[0]
				|| _groupChecks[1];

			// Properties are read back by position (0 RoutePoints, 1 Author, 2 StartDate). Each
			// use first checks that the returned tag equals the requested one, because a property
			// the route lacks comes back under another tag.
			var _routeProperties = _userObjectDataManager.GetProperties( routeID, new DS.TPropertyTag[]
			{
				Schema.Route.Attributes.RoutePoints.Tag,
				Schema.Route.Attributes.Author.Tag,
				Schema.Route.Attributes.StartDate.Tag,
			} );

			// If no properties come back, the method returns without removing the link or the
			// route.
			if( _routeProperties == null )
			{
				return;
			}

			// A user outside both groups must be the route's author; a route with no Author
			// property is refused outright, not treated as ownerless.
			if( !_canDeleteObjectsOwnedByAnotherUsers )
			{
				if( _routeProperties[1].PropertyTag.IsEquals( Schema.Route.Attributes.Author.Tag ) )
				{
					if( !_routeProperties[1].Value.GetoidVal().IsEquals( _currentUserOID ) )
					{
						throw new ApplicationException(
							string.Format(
								Resources.NoRightsToRemoveRoute,
								_currentUserOID.ToStringRepresentation(),
								routeID.ToStringRepresentation(), documentOID.ToStringRepresentation() ) );
					}
				}
				else
				{
					throw new ApplicationException(
						string.Format( Resources.RouteHasNoAuthor, routeID.ToStringRepresentation() ) );
				}
			}

			var _tmpPointsOIDs = (DS.OID[])null;
			var _parentFoldersOIDs = (DS.OID[])null;

			var _folderRestrictions = new List<DS.OID[]>();
			var _executors = new List<DS.OID>();
			var _points = new List<DS.OID>();

			// Executors, points and parent folders are collected only when StartDate is present;
			// otherwise all three stay empty and the remover gets null helpers and null points.
			if( _routeProperties[2].PropertyTag.IsEquals( Schema.Route.Attributes.StartDate.Tag ) )
			{
				if( _routeProperties[0].PropertyTag.IsEquals( Schema.Route.Attributes.RoutePoints.Tag ) )
				{
					_tmpPointsOIDs = _routeProperties[0].Value.GetMVoidVal();

					// Batch read for all points, so _pointsProperties[i] belongs to
					// _tmpPointsOIDs[i]; Executor is read from slot 0 and Executors from slot 1.
					var _pointsProperties = _userObjectDataManager.GetProperties( _tmpPointsOIDs, new DS.TPropertyTag[]
					{
						Schema.RoutePoint.Attributes.Executor.Tag,
						Schema.RoutePoint.Attributes.Executors.Tag,
					} );

					if( _pointsProperties != null )
					{
						for( int _i = 0; _i < _tmpPointsOIDs.Length; _i++ )
						{
							var _eachPointsProeprties = _pointsProperties[_i];

							if( _eachPointsProeprties != null )
							{
								// _executors and _points grow in step, pairing each executor with
								// its point. A point with one Executor and two Executors adds
								// three pairs, all with that point's OID.
								if( _eachPointsProeprties[0].PropertyTag.IsEquals( Schema.RoutePoint.Attributes.Executor.Tag ) )
								{
									_executors.Add( _eachPointsProeprties[0].Value.GetoidVal() );
									_points.Add( _tmpPointsOIDs[_i] );
								}

								if( _eachPointsProeprties[1].PropertyTag.IsEquals( Schema.RoutePoint.Attributes.Executors.Tag ) )
								{
									var _executorsOIDs = _eachPointsProeprties[1].Value.GetMVoidVal();

									for( int _j = 0; _j < _executorsOIDs.Length; _j++ )
									{
										_executors.Add( _executorsOIDs[_j] );
										_points.Add( _tmpPointsOIDs[_i] );
									}
								}
							}
						}
					}
				}

				if( _tmpPointsOIDs != null && _tmpPointsOIDs.Length > 0 )
				{
					try
					{
						// Looks up the folders holding the points through their Documents
						// container. Any failure is traced and swallowed, so removal goes on
						// without folder cleanup.
						var _parentFolders = _userObjectDataManager.GetParents( _tmpPointsOIDs,
							new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag },
							default(DS.TableRestriction),
							default(DS.SortOrderSet),
							true );

						if( _parentFolders != null && _parentFolders.LongLength > 0 )
						{
							_parentFoldersOIDs = _parentFolders;

							// One entry per parent folder, each the full points array, so
							// _folderRestrictions.Count equals the number of parent folders.
							for( int _i = 0; _i < _parentFolders.Length; _i++ )
							{
								_folderRestrictions.Add( _tmpPointsOIDs );
							}
						}
					}
					catch( Exception ex )
					{
						TraceSources.Routes.Instance.TraceError( ex.ToString() );
					}
				}
			}

			IRouteRemover _routeRemover = new RouteRemover();

			// The link between document and route is removed before the route object itself is
			// removed.
			_routeRemover.RemoveRouteLinkFromDocument( _UserSession, routeID, documentOID );

			IPointsReadSetter _readsSetter = null;

			// The read setter is created only when at least one executor was found; otherwise null
			// is passed on.
			if( _executors.Count > 0 )
			{
				_readsSetter = new PointsReadSetter( _AdminSession, _executors, _points );
			}

			IRemovePointsFromFolders _removePointsFromFolders = null;

			if( _parentFoldersOIDs != null && _parentFoldersOIDs.Length > 0 )
			{
				_removePointsFromFolders = new RemovePointsFromFolders( _AdminSession, _parentFoldersOIDs, _folderRestrictions );
			}

			// The remover gets the collected helpers (either may be null) and the point OIDs,
			// which are null when no points were read.
			_routeRemover.RemoveRouteObjectFromSystem( _UserSession, routeID, _readsSetter, _removePointsFromFolders, _tmpPointsOIDs );
		}

		public void StartRoutes(DS.OID[] routesOIDs)
		{
			if( routesOIDs == null || routesOIDs.Length == 0 )
			{
				// Both null and an empty array raise ArgumentNullException here.
				throw new ArgumentNullException(nameof(routesOIDs));
			}

			var _documentsOIDs = _GetParentDocumentsOIDFromRoutes(routesOIDs);

			// A new starter per call; routes are started in the order given.
			var _starter = new RouteStarter(_UserSession, _RoutePointsSpecialReplacerFactory, _RouteContextsHolder,
				_EventConcentrator );
			_starter.StartRoutes(routesOIDs);
		}

		public void CreateRoute(DS.OID documentOID, Route route)
		{
			CreateRoutes(new[] { documentOID }, new[] { route });
		}

		public void CreateRoute(DS.OID documentOID, DS.OID routeTemplateOID)
		{
			CreateRoutes(new[] { documentOID }, new[] { routeTemplateOID });
		}

		public void CreateRoutes(DS.OID[] documentsOIDs, Route[] routes)
		{
			// This overload takes ready Route objects and does no category check, unlike the
			// template-OID overloads.
			if( documentsOIDs == null || documentsOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(documentsOIDs), nameof(documentsOIDs));
			}

			if( routes == null || routes.Length == 0 )
			{
				throw new ArgumentException(nameof(routes), nameof(routes));
			}

			if( documentsOIDs.Length != routes.Length )
			{
				throw new ApplicationException( nameof(documentsOIDs) + ".Length != " + nameof(routes) + ".Length" );
			}

			RouteCreator _creator = new RouteCreator(_UserSession, _RouteContextsHolder, _EventConcentrator, _RoutePointsSpecialReplacerFactory, _RouteStorage);

			_creator.CreateRoutes(documentsOIDs, routes);
		}

		public void CreateRoutes(DS.OID[] documentsOIDs, DS.OID[] routeTemplatesOIDs)
		{
			if( documentsOIDs == null || documentsOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(documentsOIDs), nameof(documentsOIDs));
			}

			if( routeTemplatesOIDs == null || routeTemplatesOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(routeTemplatesOIDs), nameof(routeTemplatesOIDs));
			}

			if( documentsOIDs.Length != routeTemplatesOIDs.Length )
			{
				throw new Exception( nameof(documentsOIDs) + ".Length != " + nameof(routeTemplatesOIDs) + ".Length" );
			}

			DS.OID[] _validatedRouteTemplatesOIDs;

			// _ValidateCategory returns false if any template fails the check, so one wrong OID
			// rejects the whole batch even when others passed.
			if( !_ValidateCategory( routeTemplatesOIDs, Schema.Route.Category.OID, out _validatedRouteTemplatesOIDs ) )
			{
				throw new InvalidOperationException( Resources.NoneOfTheObjectsCanBeProcessed );
			}

			var _currentUserOID = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;

			RouteCreator _creator = new RouteCreator(_UserSession, _RouteContextsHolder, _EventConcentrator, _RoutePointsSpecialReplacerFactory, _RouteStorage);

			// Routes created through this overload are always started.
			_creator.CreateRoutes( documentsOIDs, _validatedRouteTemplatesOIDs, true );
		}

		public DS.OID[][] CreateRoutes(DS.OID[] documentsOIDs, DS.OID[][] routeTemplatesOIDs, bool startRoutes)
		{
			if( documentsOIDs == null || documentsOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(documentsOIDs), nameof(documentsOIDs));
			}

			if( routeTemplatesOIDs == null || routeTemplatesOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(routeTemplatesOIDs), nameof(routeTemplatesOIDs));
			}

			if( documentsOIDs.Length != routeTemplatesOIDs.Length )
			{
				throw new Exception( nameof(documentsOIDs) + ".Length != " + nameof(routeTemplatesOIDs) + ".Length" );
			}

			for( int _i = 0; _i < routeTemplatesOIDs.Length; _i++ )
			{
				// The out argument writes into the caller's array: each row is replaced by its
				// filtered copy. Any row holding an object outside the route category throws.
				if( !_ValidateCategory( routeTemplatesOIDs[_i], Schema.Route.Category.OID, out routeTemplatesOIDs[_i] ) )
				{
					throw new InvalidOperationException( Resources.NoneOfTheObjectsCanBeProcessed );
				}
			}

			RouteCreator _creator = new RouteCreator(_UserSession, _RouteContextsHolder, _EventConcentrator, _RoutePointsSpecialReplacerFactory, _RouteStorage);

			DS.OID[][] _routesOIDs = new DS.OID[routeTemplatesOIDs.Length][];

			// Each template row is paired with the full documentsOIDs array, and result row i
			// holds the OIDs created for template row i.
			for( int _i = 0; _i < routeTemplatesOIDs.Length; _i++ )
			{
				_routesOIDs[_i] = _creator.CreateRoutes(documentsOIDs, routeTemplatesOIDs[_i], startRoutes);
			}

			return _routesOIDs;
		}

		public Route[] GetRoutesInfo(DS.OID[] routeOIDs, RouteFields routeFields, RoutePointFields routePointFields, RouteFilter routeFilter)
		{
			// The true flag makes the loader treat the OIDs as routes, and the result is read from
			// PlainRoutes; GetDocumentsRoutes passes false and reads the jagged Routes.
			RouteLoader _loader = new RouteLoader(routeOIDs, routeFields, routePointFields, routeFilter, _UserSession, true, null, null);

			return _loader.PlainRoutes;
		}

		public Route[] GetRoutesStructure(DS.OID[] routeOIDs)
		{
			if( routeOIDs == null || routeOIDs.Length <= 0 )
			{
				throw new ArgumentException(nameof(routeOIDs), nameof(routeOIDs));
			}

			// The boolean result is ignored: routes failing the category check are traced and
			// dropped, and only an empty remainder raises an error.
			this._ValidateCategory(routeOIDs, Schema.Route.Category.OID, out routeOIDs);

			if( routeOIDs == null || routeOIDs.Length <= 0 )
			{
				throw new InvalidOperationException(Resources.NoneOfTheObjectsCanBeProcessed);
			}

			var _routes = new Route[routeOIDs.Length];

			for( int _i = 0; _i < routeOIDs.Length; _i++ )
			{
				// The context is disposed after each read, but the Route it returned is kept in
				// the result array.
				using( RouteContext _context = _RouteContextsHolder.GetContext( _UserSession, routeOIDs[_i],
					RouteQueryContext.None ) )
				{
					_routes[_i] = _context.Route;
				}
			}

			return _routes;
		}

		public void SetPointFinished(DS.OID routeOID, params DS.OID[] pointOIDs)
		{
			if( pointOIDs == null || pointOIDs.Length == 0 )
			{
				throw new ArgumentNullException(nameof(pointOIDs));
			}

			// An empty or unspecified route OID is rejected before any category lookup.
			if( routeOID.IsEmptyOrUnspecified() )
			{
				throw new ArgumentException(nameof(routeOID) + ".IsEmptyOrUnspecified", nameof(routeOID));
			}
			 
			DS.OID[] _validatedEvents;

			// Points that fail the category check are traced and skipped. The processor receives
			// only the points that passed the check.
			this._ValidateCategory(pointOIDs, Schema.RoutePoint.Category.OID, out _validatedEvents);

			if( _validatedEvents == null || _validatedEvents.Length <= 0 )
			{
				throw new InvalidOperationException(Resources.NoneOfTheObjectsCanBeProcessed);
			}

			_RoutePointsFinishProcessor.SetPointFinished( _UserSession, _RouteContextsHolder, routeOID, _validatedEvents );
		}

		public void StopRoutes(params DS.OID[] routeOIDs)
		{
			if( routeOIDs == null || routeOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(routeOIDs), nameof(routeOIDs));
			}

			DS.OID[] _validatedEvents;

			// As in GetRoutesStructure, objects outside the route category are traced and skipped;
			// only an empty remainder throws.
			this._ValidateCategory(routeOIDs, Schema.Route.Category.OID, out _validatedEvents);

			if( _validatedEvents == null || _validatedEvents.Length <= 0 )
			{
				throw new InvalidOperationException(Resources.NoneOfTheObjectsCanBeProcessed);
			}

			RouteStarter _starter = new RouteStarter(_UserSession, _RoutePointsSpecialReplacerFactory, _RouteContextsHolder, _EventConcentrator);
			// Only the routes that passed the check are stopped.
			_starter.StopRoutes(_validatedEvents, false, true);
		}

		public Route[][] GetDocumentsRoutes(DS.OID[] documentOIDs, RouteFields routeFields, RoutePointFields routePointFields, RouteFilter routeFilter)
		{
			if( documentOIDs == null || documentOIDs.Length == 0 )
			{
				throw new ArgumentException(nameof(documentOIDs), nameof(documentOIDs));
			}

			RouteLoader _loader = new RouteLoader(documentOIDs, routeFields, routePointFields, routeFilter, _UserSession, false, null, null);

			return _loader.Routes;
		}

		public Route[] GetDocumentRoutes( DS.OID documentOID, RouteFields routeFields, RoutePointFields routePointFields,
			RouteFilter routeFilter)
		{
			Route[][] _result = GetDocumentsRoutes(new[] { documentOID }, routeFields, routePointFields, routeFilter);

			// Returns null when the loader gives no rows; otherwise the routes of the single
			// requested document.
			if (_result == null || _result.Length == 0)
				return null;

			return _result[0];
		}

		private DS.OID[] _GetParentDocumentsOIDFromRoutes(params DS.OID[] oidRoutes)
		{
			// Reads LinkedDocument for every route in one call; row i of the result belongs to
			// oidRoutes[i].
			var _properties = _UserSession.ObjectDataManager.GetProperties(oidRoutes, new DS.TPropertyTag[]
			{
				Schema.Route.Attributes.LinkedDocument.Tag,
			} );
			DS.OID[] _result = new DS.OID[_properties.Length];

			for (int _i = 0; _i < _properties.Length; _i++)
			{
				// A property returned with the error type becomes UnspecifiedObjectOID, so the
				// output keeps one slot per input route even when the link is missing.
				_result[_i] = (_properties[_i][0].PropertyTag.Type == DS.ptError.ConstVal) ?
					JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID :
					_properties[_i][0].Value.GetoidVal();
			}

			return _result;
		}

		private DS.OID[] _InternalGetRoutePoints( DS.OID routeOID, DS.OID fromPointOID, RouteFilter routeFilter, bool next
		)
		{
			// Loads only next-point and executor data, which is what the neighbour lookups below
			// need.
			RouteLoader _loader = new RouteLoader(new DS.OID[] { routeOID },
				RouteFields.None, RoutePointFields.NextPoints | RoutePointFields.Executor, routeFilter, _UserSession,
				true, null, null );

			var _routes = _loader.PlainRoutes;

			// A route that does not exist or yields nothing through the loader is reported as a
			// bad routeOID.
			if( _routes == null || _routes.Length == 0 )
			{
				throw new ArgumentException( nameof(routeOID) );
			}

			if( next )
			{
				// next chooses the direction: forward through GetNextPoints with false, backward
				// through GetPreviousPoints.
				return _routes[0].GetNextPoints( fromPointOID, false );
			}
			else
			{
				return _routes[0].GetPreviousPoints( fromPointOID );
			}
		}

		/// <summary>
		/// Throws argument exception if requested route doesn't exist or not a route instance
		/// </summary>
		public DS.OID[] GetNextRoutePoints( DS.OID routeOID, DS.OID fromPointOID, RouteFilter routeFilter )
		{
			if( routeOID.IsEmptyOrUnspecified() )
			{
				throw new ArgumentException( nameof(routeOID) );
			}

			return _InternalGetRoutePoints( routeOID, fromPointOID, routeFilter, true );
		}

		/// <summary>
		/// Throws argument exception if requested route doesn't exist or not a route instance
		/// </summary>
		public DS.OID[] GetPreviousRoutePoints( DS.OID routeOID, DS.OID fromPointOID, RouteFilter routeFilter )
		{
			if( routeOID.IsEmptyOrUnspecified() )
			{
				throw new ArgumentException( nameof(routeOID) );
			}

			return _InternalGetRoutePoints( routeOID, fromPointOID, routeFilter, false );
		}

		public void AddRoutesPointsToExistingRoutes(DS.OID routeOID, DS.OID[] previousPointsOIDs, DS.OID[] nextPointsOIDs, DS.OID pointOID)
		{
			RoutePointsAdder _adder = new RoutePointsAdder(_UserSession, _RouteContextsHolder, _EventConcentrator);

			// The single new point is wrapped in a one-element array for the adder.
			_adder.AddRoutesPointsToExistingRoutes(routeOID, previousPointsOIDs, nextPointsOIDs, new[] { pointOID });
		}

		public void ValidateRoute( DS.OID routeOID, DS.OID documentOID )
		{
			if (routeOID.IsEmptyOrUnspecified())
			{
				throw new ArgumentException(nameof(routeOID), nameof(routeOID));
			}

			if (documentOID.IsEmptyOrUnspecified())
			{
				throw new ArgumentException(nameof(documentOID), nameof(documentOID));
			}

			RouteValidator _validator = new RouteValidator(_UserSession);

			_validator.ValidateRoute(routeOID, documentOID);
		}

		public void ValidatePoints( DS.OID routeOID, DS.OID documentOID, params DS.OID[] routePointOIDs )
		{
			if( routeOID.IsEmptyOrUnspecified() )
			{
				throw new ArgumentException( nameof(routeOID), nameof(routeOID) );
			}

			if( documentOID.IsEmptyOrUnspecified() )
			{
				throw new ArgumentException( nameof(documentOID), nameof(documentOID) );
			}

			if( routePointOIDs == null || routePointOIDs.Length == 0 )
			{
				throw new ArgumentNullException( nameof(routePointOIDs) );
			}

			var _userOID = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;

			// Validation runs inside a transaction with events; Commit is reached only when
			// ValidatePoints returns without throwing.
			using( TransactionWithEventsMarker _transaction = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager ) )
			{
				// The validator is given the acting user's OID, not the session, and reads objects
				// through the user's data manager.
				PointsValidator _validator = new PointsValidator(_userOID, _UserSession.ObjectDataManager);

				_validator.ValidatePoints( routeOID, documentOID, routePointOIDs );

				_transaction.Commit();
			}
		}

		public PointNode[] GetArrangerRouteStructure(DS.OID routeOID, bool fullStructure)
		{
			ArrangerRouteStructureLoader _arrangerRouteStructureLoader = new ArrangerRouteStructureLoader(_UserSession, _RouteContextsHolder);

			return _arrangerRouteStructureLoader.GetArrangerRouteStructure(routeOID, fullStructure);
		}

		private bool _ValidateCategory(DS.OID[] objectOIDs, DS.OID categoryOID, out DS.OID[] validatedObjectsOIDs)
		{
			// One bool per input OID, in input order, so _result[i] refers to objectOIDs[i].
			var _result = _UserSession.ObjectDataManager.CategoriesManager.AreObjectsBelongToCategory(objectOIDs, categoryOID, true);

			List<DS.OID> _validatedObjectsOIDs = new List<DS.OID>();
			bool _validationSuccess = true;

			// Example: [A, B, C] with B outside the category gives validatedObjectsOIDs [A, C], a
			// traced error for B, and a return of false.
			for (int _i = 0; _i < _result.Length; _i++)
			{
				if (_result[_i])
				{
					_validatedObjectsOIDs.Add(objectOIDs[_i]);
				}
				else
				{
					TraceSources.Routes.Instance.TraceError( 
						string.Format( 
							Resources.ObjectIsNotARoute, 
							JalmeZo.ApplicationServer.Converters.OID.ToString(objectOIDs[_i]), 
							JalmeZo.ApplicationServer.Converters.OID.ToString(categoryOID) ) );
					_validationSuccess = false;
				}
			}

			// The out array is never null; it is empty when no object passed.
			validatedObjectsOIDs = _validatedObjectsOIDs.ToArray();

			return _validationSuccess;
		}

		protected override void Dispose(bool disposing)
		{
			// Only the user session is cleared; the admin session and the collaborators stay
			// referenced.
			if (disposing)
			{
				_UserSession = null;
			}

			base.Dispose(disposing);
		}

        public void Advise(IRouteManagerEventsNotificatable notificatable, RouteManagerEventType evTypesToReceive)
        {
            _EventsSubcribe.Advise(notificatable, evTypesToReceive);
        }

        public void Unadvise(IRouteManagerEventsNotificatable notificatable)
        {
            _EventsSubcribe.Unadvise(notificatable);
        }

        public DS.OID CreateTemplateFromExistingRoute(DS.OID parentObjectOID, DS.TPropertyTag containerTag, DS.OID existingRouteOID)
        {
            // The template creator is given the user session, the event concentrator and a fixed
            // name string.
            var _templateCreator = new TemplateCreator( _UserSession, _EventConcentrator, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.EventsToSkipMyself" );

            return _templateCreator.CreateTemplateFromExistingRoute(parentObjectOID, containerTag, existingRouteOID);
        }

        public void RemovePoints(DS.OID[] pointsOIDs)
        {
            var _removePointsHelper = new RoutePointsRemover(_UserSession, _RouteContextsHolder,
                _EventConcentrator );
            _removePointsHelper.RemovePoints( pointsOIDs );
        }

        public DS.OID GetUserRouteTemplatesFolder()
        {
            var _currentUserOID = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;

            // Finds template folders whose User property equals the acting user among the children
            // of the RoutesTemplatesUsers root.
            var _folderUserOIDPropertyRestriction = new PropertyRestrictionHelper(
                Schema.RoutesTemplatesUsers.Attributes.User.Tag, _currentUserOID, DS.relopEQ.ConstVal );

            var _rootRBTableRestriction = new TableRestrictionHelper( DS.resProperty.ConstVal,
                new IRestrictionHelper[] { _folderUserOIDPropertyRestriction, } );

            // The search runs under the admin session, so it finds the user's folder whatever
            // rights the user holds on it.
            var _rootFolders = _AdminSession.ObjectDataManager.GetChildren( new[]
                {
                    Schema.RoutesTemplatesUsers.OID,
                },
                new[]
                    { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag, },
                _rootRBTableRestriction,
                true );

            // When a folder exists, the first match is returned and nothing is created.
            if( _rootFolders != null && _rootFolders.Any() )
            {
                return _rootFolders[0];
            }

            // A new folder gets the templates-users category, the user's display name as its own
            // name, and the user's OID in User, which is what the lookup above matches on.
            DS.ObjectProperty[] _newFolderProperties = new[]
                {
                    ObjectPropertyBuilder.Create( Schema.RoutesTemplatesUsers.Category.OID,
                        PropertyTags.ObjectCategoryOID ),
                    ObjectPropertyBuilder.Create(
                        _AdminSession.ObjectDataManager.GetObjectDisplayName(_currentUserOID ),
                        PropertyTags.DisplayName ),
                    ObjectPropertyBuilder.Create( _currentUserOID, Schema.RoutesTemplatesUsers.Attributes.User.Tag ),
                    };

            var _newFolderOID = _AdminSession.ObjectDataManager.CreateObject( Schema.RoutesTemplatesUsers.OID,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag, _newFolderProperties );

            // The ACL lets the user create children only under the Routes and UserViews containers
            // of the new folder.
            ACL _routeTemplatesFolderUserACL = new ACL()
                {
                    AllowedPropertyTagsForChildCreation = new[]
                        {
                            Schema.RoutesStorage.Attributes.Routes.Tag,
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.
                                ObjectWithAttributiveViews.Attributes.UserViews.Tag,
                        }
                };

            // The field mask limits SetACL to AllowedPropertyTagsForChildCreation, leaving the
            // folder's other ACL fields untouched.
            ACL.Fields _routeTemplatesFolderUserACLFields = ACL.Fields.AllowedPropertyTagsForChildCreation;

            _AdminSession.ObjectDataManager.AccessControlManager.SetACL( _newFolderOID, _currentUserOID,
                _routeTemplatesFolderUserACL, _routeTemplatesFolderUserACLFields );

            return _newFolderOID;
        }

        public DS.OID[] CheckAccessRights(DS.OID document, DS.OID[] users)
        {
            CheckAccessRights _check = new CheckAccessRights(_UserSession.ObjectDataManager.CategoriesManager, _UserSession.ObjectDataManager.AccessControlManager);
            // Returns the subset of users that CanReadDocument reports for the document, checked
            // through the user session's category and access managers.
            return _check.CanReadDocument(document, users);
        }
    }
}
