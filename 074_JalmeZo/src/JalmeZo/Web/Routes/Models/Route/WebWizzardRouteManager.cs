using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Routes.Helpers;
using static DS.OIDExtensions;

namespace JalmeZo.Web.Routes.Models.Route
{
	using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
	using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
	using Resolution = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution;
	using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
	using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
	using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

	/// <summary>
	/// WebWizzardRouteManager class
	/// </summary>
	public class WebWizzardRouteManager
	{
		/// <summary>
		/// Инфомация о маршруте
		/// </summary>
		private readonly WebRouteInfo _WebRouteInfo;

		/// <summary>
		/// Объект сессии
		/// </summary>
		private readonly IJalmeZoSession _JalmeZoSession;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="jalmeZoSession">Объект сессии.</param>
		/// <param name="webRouteInfo">Инфомация о маршруте</param>
		public WebWizzardRouteManager(IJalmeZoSession jalmeZoSession, WebRouteInfo webRouteInfo)
		{
			// The session and route info are held for the manager's lifetime; every public method
			// reads and rewrites the same WebRouteInfo, so its OID fields carry state between
			// wizard steps.
			_WebRouteInfo = webRouteInfo;
			_JalmeZoSession = jalmeZoSession;
		}

		/// <summary>
		/// Инфомация о маршруте
		/// </summary>
		public WebRouteInfo WebRouteInfo
		{
			get
			{
				return _WebRouteInfo;
			}
		}

		/// <summary>
		/// Создает простой маршрут
		/// </summary>
		public void CreateSimpleRoute()
		{
			//разворачиваем исполнителей для пользователей
			_ExpandExecutors();

			//открываем хранилище маршрутов
			DS.OID routeStorageOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			var routeStoragemanager = (IRouteStorageManager)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
			routeStorageOID = routeStoragemanager.GetRouteStorage();
			using (var routeStorage = _JalmeZoSession.OpenObject(routeStorageOID))
			{
				//Вычисляем атрибут маршрутов в котором будет храниться маршрут
				IAttributeDescriptionHolder routesAttribut = routeStorage.Category[RoutesStorage.Attributes.Routes.Tag];
				if (routesAttribut == null)
				{
					throw new Exception(Resources.SchemeError);
				}

				//вычисляем категорию текущего маршрута
				ICategoryDescriptionHolder routeCategoty = RouteCategory;
				if (routeCategoty == null)
				{
					throw new Exception(Resources.SchemeError);
				}

				//создаем маршрут
				using (IObjectHolder routeobjectHolder = routeStorage.CreateObject(routesAttribut, routeCategoty))
				{
					// Saving to the server is switched off so the new route stays a working copy
					// until RealSaveRoutePoints pushes it out explicitly.
					if (routeobjectHolder is IObjectHolderExtender routeObjectHolderExtender)
					{
						routeObjectHolderExtender.AllowSavingToServer = false;
					}

					//первоначально заполняем маршрут
					_FillRouteFields(routeobjectHolder, routeobjectHolder.Category);

					//создаем пункт маршрута
					DS.OID routePointOID = _CreateRoutePoint(routeobjectHolder, _WebRouteInfo.ExecutorsOIDs[0].ToOID(), routeobjectHolder.Id);

					//сохраняем все
					routeobjectHolder.SaveChanges();

					//помещаем идентификаторы в информацию о маршруте
					_WebRouteInfo.RouteOID = routeobjectHolder.Id.ToStringRepresentation();
					// PointsOIDs is replaced, not appended, so after this call the wizard tracks
					// exactly one point.
					_WebRouteInfo.PointsOIDs = new[] { routePointOID.ToStringRepresentation() };
				}
			}
		}

		/// <summary>
		/// Возвращает пользователей из групп Списков рассылки.
		/// </summary>
		/// <param name="selectedExecutorsOIDs">Выбранные группы</param>
		/// <param name="processedGroups">Множество уже обработанных групп.</param>
		/// <returns>Пользователи из выбранных групп</returns>
		private DS.OID[] _GetUsersFromActors(DS.OID[] selectedExecutorsOIDs, HashSet<DS.OID> processedGroups)
		{
			if (selectedExecutorsOIDs == null || selectedExecutorsOIDs.Length == 0)
			{
				return new DS.OID[0];
			}

			// A set with the OID comparer drops duplicates, so an employee reached through two
			// lists, or selected directly and through a list, is returned once.
			var actors = new HashSet<DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

			var selecteActorCategories = _JalmeZoSession.CategoriesManager.GetObjectsCategories(selectedExecutorsOIDs);
			var oidsToProcess = new HashSet<DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			// The categories array is assumed to line up index by index with
			// selectedExecutorsOIDs; objects of any other category are silently ignored.
			for (int i = 0; i < selecteActorCategories.Length; i++)
			{
				if (selecteActorCategories[i].IsOrInheritedFrom(Employee.Category.OID))
				{
					//если получили сотрудника - удовлетворяем сразу
					actors.Add(selectedExecutorsOIDs[i]);
					continue;
				}

				if (selecteActorCategories[i].IsOrInheritedFrom(Department.Category.OID))
				{
					//если получили подразделение - удовлетворяем сразу
					actors.Add(selectedExecutorsOIDs[i]);
					continue;
				}

				if (selecteActorCategories[i].IsOrInheritedFrom(DistributionList.CategoryOID))
				{
					//если получили список рассылки, прежде проверяем, что такого списка нет в обработанных
					if (processedGroups.Contains(selectedExecutorsOIDs[i]))
					{
						continue;
					}
					oidsToProcess.Add(selectedExecutorsOIDs[i]);
				}
			}

			// The array is taken once so that groupsProperties[i] and groups[i] refer to the same
			// list by position.
			var groups = oidsToProcess.ToArray();
			if (oidsToProcess.Count != 0)
			{
				var groupsProperties = _JalmeZoSession.GetObjectsProperties(groups, AddressBookFolder.Attributes.Records.Tag);
				if (groupsProperties != null)
				{
					for (int i = 0; i < groupsProperties.Length; i++)
					{
						// A list with no records is not marked as processed, so it can be looked
						// at again later but contributes nobody.
						if (groupsProperties[i] == null || groupsProperties[i].Length == 0 || !groupsProperties[i][0].Exists)
						{
							continue;
						}
						var internalSelectorOIDs = groupsProperties[i][0].Property.GetMVoidVal();
						//добавляем группу в обработанные
						processedGroups.Add(groups[i]);
						foreach (var subActor in _GetUsersFromActors(internalSelectorOIDs, processedGroups))
						{
							actors.Add(subActor);
						}
					}
				}
			}

			return actors.ToArray();
		}

		/// <summary>
		/// Рекурсивно разворачивает исполниетелей пользователей из  выбранных вручную
		/// </summary>
		private void _ExpandExecutors()
		{
			// Result order follows hash-set enumeration, so ExecutorsOIDs[0] is not guaranteed to
			// be the first executor the user picked.
			var selectedActors = _WebRouteInfo.SelectedExecutorsOIDs.ToOIDs();
			var processedGroups = new HashSet<DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var actors = _GetUsersFromActors(selectedActors, processedGroups);
			// ExecutorsOIDs is always overwritten from SelectedExecutorsOIDs, so any earlier
			// manual edit of it is lost.
			_WebRouteInfo.ExecutorsOIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(actors);
		}

		/// <summary>
		/// Обновляет поля маршрута из сессии
		/// </summary>
		/// <param name="pointsObject">Объект маршрутного пункта</param>
		/// <param name="categoryDescriptionHolder">Категория маршрута</param>
		private void _FillRouteFields(IObjectHolder pointsObject, ICategoryDescriptionHolder categoryDescriptionHolder)
		{
			pointsObject[Route.Attributes.LinkedDocument.Tag].OID = _WebRouteInfo.DocumentOID.ToOID();
			// The author uses the holder's session user while the display name below uses this
			// manager's session user; both are expected to be the same person.
			pointsObject[Route.Attributes.Author.Tag].OID = pointsObject.Session.ActAsUserOID;
			var author = _JalmeZoSession.AccessControlManager.UserManagment.GetUserInfos(new[] { _JalmeZoSession.ActAsUserOID })[0];
			// Display name becomes "<category name> (<author full name>)", e.g. "Approval route
			// (Ivanov I.I.)".
			pointsObject[pointsObject.Category.DisplayAttribute.Tag].StringValue = string.Format("{0} ({1})", categoryDescriptionHolder.DisplayName, author.FullName);
		}

		/// <summary>
		/// Создает маршрутный пункт
		/// </summary>
		/// <param name="pointsHolder">Контейнер пунктов в который добавляется новый пункт.</param>
		/// <param name="employeeOID">OID владельца в пункте.</param>
		/// <param name="routeOID">OID маршрута для нового пункта.</param>
		/// <returns>OID создаваемого маршрутного пункта.</returns>
		private DS.OID _CreateRoutePoint(IObjectHolder pointsHolder, DS.OID employeeOID, DS.OID routeOID)
		{
			//вычисляем атрибут пункта, в которму будет сохраняться пункт
			var pointsAttribute = _GetPointsContainerAttribute(pointsHolder);

			//вычисляем категорию пункта
			ICategoryDescriptionHolder pointCategory = RoutePointCategory;
			if (pointCategory == null)
			{
				throw new Exception(Resources.SchemeError);
			}

			//создаем пункт маршрута
			using (IObjectHolder routePoint = pointsHolder.CreateObject(pointsAttribute, pointCategory))
			{
				//заполняем документ и маршрут пункта
				WebRouteManager.FillRoutePoint(routePoint, _WebRouteInfo.DocumentOID.ToOID(), routeOID);

				// An empty or unspecified executor leaves the point without one;
				// CreateResolutionRoute relies on this and sets the executor afterwards.
				if (!employeeOID.IsEmptyOrUnspecified())
				{
					//заполняем исполнителя
					WebRouteManager.FillRoutePointExecutor(routePoint, employeeOID);
				}

				//копируем содержание из текущей резолюции, если она есть
				_ChangeContent(routePoint);

				if (routePoint is IObjectHolderExtender routePointHolderExtender)
				{
					routePointHolderExtender.AllowSavingToServer = false;
				}

				routePoint.SaveChanges();

				return routePoint.Id;
			}
		}

		/// <summary>
		/// Меняет контент существующей резолюции.
		/// </summary>
		/// <param name="pointObject">Пункт, для которого исполняется контент из объекта информации.</param>
		private void _ChangeContent(IObjectHolder pointObject)
		{
			// Content is copied only when the wizard is opened from a current resolution that has
			// content; otherwise the new point keeps whatever FillRoutePoint set.
			if (string.IsNullOrWhiteSpace(_WebRouteInfo.CurentRoutePointOID))
			{
				//текущей резолюции не существует
				return;
			}

			using (var curentPointObject = _JalmeZoSession.OpenObject(_WebRouteInfo.CurentRoutePointOID.ToOID()))
			{
				if (!curentPointObject.Category.IsOrInheritedFrom(Resolution.Category.OID))
				{
					//текущая резолюция не является резолюцией
					return;
				}

				if (!curentPointObject[RoutePoint.Attributes.Content.Tag].Exists)
				{
					//в текущей резолюции, контент не значится
					return;
				}

				pointObject[RoutePoint.Attributes.Content.Tag].StringValue = curentPointObject[RoutePoint.Attributes.Content.Tag].StringValue;
			}
		}

		/// <summary>
		/// Возвращает атрибут пункта, в котором будет создаваться пункт.
		/// </summary>
		/// <param name="pointsHolder">Контейнер пунктов маршрута или родительского пункта.</param>
		/// <returns>Дескриптор атрибута.</returns>
		private IAttributeDescriptionHolder _GetPointsContainerAttribute(IObjectHolder pointsHolder)
		{
			// Routes keep points in RoutePoints, while a point keeps child points in
			// NextRoutePoints, so the same call works for both containers.
			if (pointsHolder.Category.IsOrInheritedFrom(Route.Category.OID))
			{
				return pointsHolder.Category[Route.Attributes.RoutePoints.Tag];
			}

			return pointsHolder.Category[RoutePoint.Attributes.NextRoutePoints.Tag];
		}

		/// <summary>
		/// Категория создаваемого маршрута
		/// </summary>
		private ICategoryDescriptionHolder RouteCategory
		{
			get
			{
				// The route category is derived from the point category, so RoutePointCategoryOID
				// must be set before this is read.
				var routeCategory = RouteAndRoutePointHelper.GetRouteCategoryBasedOnRoutePoint(_WebRouteInfo.RoutePointCategoryOID.ToOID());
				return _JalmeZoSession.CategoriesManager.GetCategories(new[] { routeCategory })[0];
			}
		}

		/// <summary>
		/// Категория создаваемого пункта
		/// </summary>
		private ICategoryDescriptionHolder RoutePointCategory
		{
			get
			{
				var routePointCategoryOid = _WebRouteInfo.RoutePointCategoryOID.ToOID();
				return _JalmeZoSession.CategoriesManager.GetCategories(new[] { routePointCategoryOid })[0];
			}
		}

		/// <summary>
		/// Привязывает маршрут к документу и запускает его.
		/// </summary>
		public void LinkRouteAndStart()
		{
			// A transaction is opened only if none exists; when one already does, transaction is
			// null and the caller's transaction commits instead.
			using (var transaction = _JalmeZoSession.TransactionManager.BeginTransactionIfNotExist())
			{
				using (var routeObject = _JalmeZoSession.OpenObject(_WebRouteInfo.RouteOID.ToOID()))
				{
					routeObject[Route.Attributes.ShowRouteForAllUsers.Tag].BoolValue = WebRouteInfo.ShowRouteForAllUsers;
					routeObject[BaseRoute.Attributes.RouteClosedNotification.Tag].BoolValue = WebRouteInfo.NotifyOnRouteFinish;
					// A new route's holder shares its values with the session's new route, which RealSaveRoutePoints saves;
					// saving this one would put it, disposed below, in that new route's place.
					if (!routeObject.IsNew)
						routeObject.SaveChanges();
				}

				// Points must be saved to the server before arranging and starting, otherwise
				// validation sees only working copies.
				RealSaveRoutePoints();

				//размещаем пункты с учетом структуры
				if(!string.IsNullOrWhiteSpace(WebRouteInfo.RouteStructure))
				{
					using (var helper = new WebRouteHelper(_JalmeZoSession, new PartialFormModel() { ObjectOID = WebRouteInfo.RouteOID }))
					{
						helper.ArrangeRoutePoints(WebRouteInfo.RouteStructure);
					}
				}

				_ValidateAndStartRoute();

				// Commit runs last, so a failure in saving, arranging or starting rolls everything
				// back when this method owns the transaction.
				transaction?.Commit();
			}
		}

		/// <summary>
		/// Сохраняет все без режима рабочей копия
		/// </summary>
		public void RealSaveRoutePoints()
		{
			// The route and its points go on under the OIDs the server gives them (a new route's were temporary).
			_WebRouteInfo.RouteOID = WebObjectModelHeper.SaveObjectToServer(_JalmeZoSession, _WebRouteInfo.RouteOID.ToOID()).ToStringRepresentation();
			// Without a current point this saves the route a second time, as PointsHolderOID falls
			// back to the route. A current point goes on under the OID the server gives it.
			string currentPointOID = _WebRouteInfo.CurentRoutePointOID;
			if (string.IsNullOrWhiteSpace(currentPointOID))
				WebObjectModelHeper.SaveObjectToServer(_JalmeZoSession, PointsHolderOID);
			else
				_WebRouteInfo.CurentRoutePointOID = _SaveRoutePoint(currentPointOID);
			if (_WebRouteInfo.PointsOIDs.Length == 0)
			{
				return;
			}

			_WebRouteInfo.PointsOIDs = _WebRouteInfo.PointsOIDs
				.Select(pointOID => pointOID == currentPointOID ? _WebRouteInfo.CurentRoutePointOID : _SaveRoutePoint(pointOID)).ToArray();
		}

		string _SaveRoutePoint(string pointOID)
		{
			using (var point = _JalmeZoSession.OpenObject(pointOID.ToOID()))
			{
				// A point made with its new route named the route by its temporary OID.
				if (point.IsNew)
				{
					point[RoutePoint.Attributes.Route.Tag].OID = _WebRouteInfo.RouteOID.ToOID();
				}
				((IObjectHolderExtender)point).AllowSavingToServer = true;
				point.SaveChanges();
				return point.Id.ToStringRepresentation();
			}
		}

		/// <summary>
		/// Меняет автора маршрутных пунктов в зависимости от выбранного исполнителя
		/// </summary>
		public void ChangeAuthorsInPoints()
		{
			// Authors change only when the wizard is opened from a resolution with an executor;
			// the resolution's executor becomes the author of every tracked point.
			if (_WebRouteInfo.PointsOIDs.Length == 0 || string.IsNullOrWhiteSpace(_WebRouteInfo.CurentRoutePointOID))
			{
				return;
			}
			using (var objectHolder = _JalmeZoSession.OpenObject(_WebRouteInfo.CurentRoutePointOID.ToOID()))
			{
				if (!objectHolder.Category.IsOrInheritedFrom(Resolution.Category.OID))
				{
					return;
				}

				//проверяем, что текущая точка маршрута содержит исполнителя
				if (objectHolder[RoutePoint.Attributes.Executor.Tag].Exists)
				{
					//изменяем автора в зависимости от выбранного исполнителя
					var author = objectHolder[RoutePoint.Attributes.Executor.Tag].OID;
					foreach (var pointOID in _WebRouteInfo.PointsOIDs)
					{
						using (var point = _JalmeZoSession.OpenObject(pointOID.ToOID()))
						{
							point[RoutePoint.Attributes.Author.Tag].OID = author;
							point.SaveChanges();
						}
					}
				}
			}
		}

		/// <summary>
		/// Сохраняет точки маршрута
		/// </summary>
		public void SaveRoutePoints()
		{
			if (_WebRouteInfo.PointsOIDs.Length == 0 || string.IsNullOrWhiteSpace(_WebRouteInfo.CurentRoutePointOID))
			{
				return;
			}

			using (var routeObjectHolder = _JalmeZoSession.OpenObject(WebRouteInfo.RouteOID.ToOID()))
			{
				var pointsAttribute = _GetPointsContainerAttribute(routeObjectHolder);
				// Points are added both to the route and to the current point, so each point is
				// listed in two containers.
				routeObjectHolder.AddObjects(pointsAttribute, _WebRouteInfo.PointsOIDs.ToOIDs());
				routeObjectHolder.SaveChanges();
			}

			using (var currentPointOHolder = _JalmeZoSession.OpenObject(WebRouteInfo.CurentRoutePointOID.ToOID()))
			{
				var pointsAttribute = _GetPointsContainerAttribute(currentPointOHolder);
				currentPointOHolder.AddObjects(pointsAttribute, _WebRouteInfo.PointsOIDs.ToOIDs());
				currentPointOHolder.SaveChanges();
			}
		}

		/// <summary>
		/// Валидирует маршрут. Если указано, запускает его.
		/// </summary>
		private void _ValidateAndStartRoute()
		{
			var routeOID = _WebRouteInfo.RouteOID.ToOID();
			var documentOID = _WebRouteInfo.DocumentOID.ToOID();
			using (var routeManager = new WebRouteManager(_JalmeZoSession))
			{
				if (_WebRouteInfo.StartRoute)
				{
					routeManager.StartRoute(documentOID, routeOID);
				}
				else
				{
					routeManager.ValidateRoute(documentOID, routeOID);
				}
			}
		}

		/// <summary>
		/// Получает OID объекта в который будут сохранятся пункты
		/// </summary>
		private DS.OID PointsHolderOID
		{
			get
			{
				return !string.IsNullOrWhiteSpace(_WebRouteInfo.CurentRoutePointOID)
				   ? _WebRouteInfo.CurentRoutePointOID.ToOID()
				   : _WebRouteInfo.RouteOID.ToOID();
			}
		}

		/// <summary>
		/// Разворачивает точки в соответствии с указанными адресами
		/// </summary>
		public void ExpandRoutePoints()
		{
			if (_WebRouteInfo.PointsOIDs.Length == 0)
			{
				return;
			}
			// The first tracked point stays first in the resulting list; new or reused points for
			// the other executors follow it.
			var currentPointsOIDs = new List<string> { _WebRouteInfo.PointsOIDs[0] };
			var newPoints = new HashSet<DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var executorsToPoints = _GetExecutorsOIDsToPointsOIDs();
			if (executorsToPoints == null)
			{
				return;
			}
			var routeOID = _WebRouteInfo.RouteOID.ToOID();
			using (var routeHolder = _JalmeZoSession.OpenObject(routeOID))
			{
				if (_WebRouteInfo.ApplyToAllExecutors)
				{
					using (var firstPointHolder = _JalmeZoSession.OpenObject(_WebRouteInfo.PointsOIDs[0].ToOID()))
					{
						var displayName = RoutePointCategory.DisplayName;
						// A new point is still a working copy and cannot be copied on the server,
						// so it is copied in memory; a stored point is copied server-side.
						if (firstPointHolder.IsNew)
						{
							//если точка новая, то создаем ее копии для всех выбранных кроме первого
							for (int i = 1; i < _WebRouteInfo.ExecutorsOIDs.Length; i++)
							{
								DS.OID existPointOID;

								//если точка с исполнителем уже есть, то ставим его в качестве следующемго
								if (executorsToPoints.TryGetValue(_WebRouteInfo.ExecutorsOIDs[i].ToOID(), out existPointOID))
								{
									currentPointsOIDs.Add(existPointOID.ToStringRepresentation());
									continue;
								}
								else
								{
									using (var routeNewPointHolder = routeHolder.CreateObject(_GetPointsContainerAttribute(routeHolder), RoutePointCategory))
									{
										//добавляем маршрутный пункт для исполнителя
										var executorView = new RoutePointExecutor(_WebRouteInfo.ExecutorsOIDs[i].ToOID(), _JalmeZoSession);

										// Copying happens before the executor is set, so the
										// copied executor is overwritten for the new point.
										firstPointHolder.CopyTo(routeNewPointHolder);

										RoutePointExecutor.CreateExecutorAddressInPoint(routeNewPointHolder, executorView);
										routeNewPointHolder[PropertyTags.DisplayName].StringValue = string.Format("{0}. {1}", displayName, executorView.ToString());

										if (routeNewPointHolder is IObjectHolderExtender extender)
										{
											extender.AllowSavingToServer = false;
										}
										routeNewPointHolder.SaveChanges();

										currentPointsOIDs.Add(routeNewPointHolder.Id.ToStringRepresentation());
										newPoints.Add(routeNewPointHolder.Id);
									}
								}
							}
						}
						else
						{
							//если точка не новая, то клонируем для всех выбранных кроме первого
							var pointOManager = _JalmeZoSession.ObjectDataManager;
							// With one executor this array is empty and no copies are made.
							var otherActors = new DS.OID[_WebRouteInfo.ExecutorsOIDs.Length - 1];
							for (int i = 1; i < _WebRouteInfo.ExecutorsOIDs.Length; i++)
							{
								otherActors[i - 1] = _WebRouteInfo.ExecutorsOIDs[i].ToOID();
							}
							// The first point's OID is repeated once per other executor, e.g.
							// three executors give two copies of the same source.
							var sources = firstPointHolder.Id.CreateArray(otherActors.Length);

							// These properties are left out of the copy so copies do not inherit
							// the source's executor or links to other points.
							var newPointProperties = new[]
							{
								RoutePoint.Attributes.Executor.Tag,
								RoutePoint.Attributes.NextRoutePoints.Tag,
								RoutePoint.Attributes.LinkedRoutePoints.Tag
							};
							var pointOs = pointOManager.CopyObjects(sources, routeOID, Route.Attributes.RoutePoints.Tag, newPointProperties);
							for (int i = 0; i < otherActors.Length; i++)
							{
								var pointOID = pointOs[i];
								var executorView = new RoutePointExecutor(otherActors[i], _JalmeZoSession);
								using (var oHolder = _JalmeZoSession.OpenObject(pointOID))
								{
									RoutePointExecutor.CreateExecutorAddressInPoint(oHolder, executorView);
									var executorName = executorView.ToString();
									var routeShortPointName = string.Format("{0}. {1}", displayName, executorName);
									oHolder[PropertyTags.DisplayName].StringValue = routeShortPointName;
									oHolder.SaveChanges();

									currentPointsOIDs.Add(oHolder.Id.ToStringRepresentation());
									newPoints.Add(oHolder.Id);
								}
							}
						}
					}
				}
				else
				{
					//если применить для всех не выбрано, то создаем пункты для остальных кроме первого
					for (int i = 1; i < _WebRouteInfo.ExecutorsOIDs.Length; i++)
					{
						DS.OID existPointOID;

						//если точка с исполнителем уже есть, то ставим его в качестве следующемго
						if (executorsToPoints.TryGetValue(_WebRouteInfo.ExecutorsOIDs[i].ToOID(), out existPointOID))
						{
							currentPointsOIDs.Add(existPointOID.ToStringRepresentation());
							continue;
						}

						var newPointOID = _CreateRoutePoint(routeHolder, _WebRouteInfo.ExecutorsOIDs[i].ToOID(), _WebRouteInfo.RouteOID.ToOID());
						currentPointsOIDs.Add(newPointOID.ToStringRepresentation());
						newPoints.Add(newPointOID);
					}
				}

				routeHolder.SaveChanges();
			}
			// Only newly made points are linked to the current point; reused existing points are
			// assumed to be linked already.
			_SavePointsToCurrentPoint(newPoints.ToArray());
			_WebRouteInfo.PointsOIDs = currentPointsOIDs.ToArray();
		}

		/// <summary>
		/// Сохраняет пункты в текущий пункт.
		/// </summary>
		/// <param name="pointsOID">Пункты для сохранения.</param>
		private void _SavePointsToCurrentPoint(params DS.OID[] pointsOID)
		{
			if (pointsOID == null || pointsOID.Length == 0 || string.IsNullOrWhiteSpace(_WebRouteInfo.CurentRoutePointOID))
			{
				return;
			}
			using (var currentPointObj = _JalmeZoSession.OpenObject(_WebRouteInfo.CurentRoutePointOID.ToOID()))
			{
				var pointsAttribute = _GetPointsContainerAttribute(currentPointObj);
				currentPointObj.AddObjects(pointsAttribute, pointsOID);
				currentPointObj.SaveChanges();
			}
		}

		/// <summary>
		/// Приводит маршрутные пункты в соответвие с выбранными исполнителями
		/// </summary>
		public void FixRoutePointsInRoute()
		{
			_ExpandExecutors();
			if (_WebRouteInfo.ExecutorsOIDs.Length == 0)
			{
				return;
			}

			var pointsToDelete = new HashSet<DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var pointsToLeave = new HashSet<DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var execituresToPoints = _GetExecutorsOIDsToPointsOIDs();
			if (execituresToPoints == null)
			{
				return;
			}
			using (var routeHolder = _JalmeZoSession.OpenObject(_WebRouteInfo.RouteOID.ToOID()))
			{
				// ToDictionary throws on duplicate keys; expansion already removed duplicates, so
				// each executor appears once.
				var selectedExecutors = _WebRouteInfo.ExecutorsOIDs.ToDictionary(item => item.ToOID(), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
				// Points whose executor is no longer selected are removed; points without an
				// executor are absent from the map and therefore neither kept nor removed.
				foreach (var pair in execituresToPoints)
				{
					if (selectedExecutors.ContainsKey(pair.Key))
					{
						pointsToLeave.Add(pair.Value);
					}
					else
					{
						pointsToDelete.Add(pair.Value);
					}
				}

				//удаляем из маршрута пункты, котоые нужно удалить, если они есть
				var pointsContainerAttr = _GetPointsContainerAttribute(routeHolder);
				if (pointsContainerAttr != null && pointsToDelete.Count != 0)
				{
					routeHolder.RemoveObjects(pointsContainerAttr, pointsToDelete.ToArray());
				}
				
				routeHolder.SaveChanges();
			}

			//удаляем из текущего пункта пункты, которые нужно удалить
			if (!string.IsNullOrWhiteSpace(_WebRouteInfo.CurentRoutePointOID))
			{
				using (var currentPointHolder = _JalmeZoSession.OpenObject(_WebRouteInfo.CurentRoutePointOID.ToOID()))
				{
					var pointsContainerAttr = _GetPointsContainerAttribute(currentPointHolder);
					if (pointsContainerAttr != null && pointsToDelete.Count != 0)
					{
						currentPointHolder.RemoveObjects(pointsContainerAttr, pointsToDelete.ToArray());
					}
					
					currentPointHolder.SaveChanges();
				}
			}

			//оставляем на месте маршрутные пункты із резолюции - пункты, для выбранных исполнителей
			//все пункты - пункты для выбранных исполнителей
			if (pointsToLeave.Count != 0)
			{
				_WebRouteInfo.PointsOIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(pointsToLeave.ToArray());
				return;
			}

			//если не осталось точек, то добавляем следующий
			AddNextRoutePoint();
		}

		/// <summary>
		/// Рассчитывает соответствие исполнитель - точка маршрута.
		/// </summary>
		/// <returns>Соответствие исполнитель - точка маршрута</returns>
		private Dictionary<DS.OID, DS.OID> _GetExecutorsOIDsToPointsOIDs()
		{
			var points = _WebRouteInfo.PointsOIDs.ToOIDs();
			var actorsToPoints = new Dictionary<DS.OID, DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var pointsExecutors = _JalmeZoSession.GetObjectsProperties(points, RoutePoint.Attributes.Executor.Tag);
			if (pointsExecutors == null)
			{
				return actorsToPoints;
			}
			for (int i = 0; i < points.Length; i++)
			{
				//если исполнитель не задан - пропускаем
				if (pointsExecutors[i] != null && pointsExecutors[i].Length == 1 && pointsExecutors[i][0].Exists)
				{
					// If two points share an executor, the later one wins the mapping.
					actorsToPoints[pointsExecutors[i][0].Property.GetoidVal()] = points[i];
				}
			}
			return actorsToPoints;
		}

		/// <summary>
		/// Добавляет в маршрут следующий пункт
		/// </summary>
		public void AddNextRoutePoint()
		{
			_ExpandExecutors();
			if (_WebRouteInfo.ExecutorsOIDs.Length == 0)
			{
				return;
			}
			var actorsToPoints = _GetExecutorsOIDsToPointsOIDs();

			if (actorsToPoints == null)
			{
				return;
			}
			using (var routeHolder = _JalmeZoSession.OpenObject(_WebRouteInfo.RouteOID.ToOID()))
			{
				for (int i = 0; i < _WebRouteInfo.ExecutorsOIDs.Length; i++)
				{
					DS.OID pointWithActor;

					//если точка с таким исполнителем не нейдена, то создаем ее
					if (!actorsToPoints.TryGetValue(_WebRouteInfo.ExecutorsOIDs[i].ToOID(), out pointWithActor))
					{
						// Only the first executor without a point gets one per call; the wizard
						// calls again to add the next.
						_WebRouteInfo.PointsOIDs = new[] { _CreateRoutePoint(routeHolder, _WebRouteInfo.ExecutorsOIDs[i].ToOID(), _WebRouteInfo.RouteOID.ToOID()).ToStringRepresentation() };

						routeHolder.SaveChanges();

						_SavePointsToCurrentPoint(_WebRouteInfo.PointsOIDs[0].ToOID());

						return;
					}
				}
			}

			//все точки для исполнителей уже существуют - следующий не добавляем
			_WebRouteInfo.PointsOIDs = new string[0];
		}

		/// <summary>
		/// Создает новый маршрут резолюции.
		/// </summary>
		/// <exception cref="Exception">Схема системы повреждена.</exception>
		public void CreateResolutionRoute()
		{
			//открываем хранилище маршрутов
			DS.OID routeStorageOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			var routeStoragemanager = (IRouteStorageManager)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
			routeStorageOID = routeStoragemanager.GetRouteStorage();
			using (var routeStorage = _JalmeZoSession.OpenObject(routeStorageOID))
			{
				//Вычисляем атрибут маршрутов в котором будет храниться маршрут
				IAttributeDescriptionHolder routesAttribut = routeStorage.Category[RoutesStorage.Attributes.Routes.Tag];
				if (routesAttribut == null)
				{
					throw new Exception(Resources.SchemeError);
				}

				//вычисляем категорию текущего маршрута
				ICategoryDescriptionHolder routeCategoty = RouteCategory;
				if (routeCategoty == null)
				{
					throw new Exception(Resources.SchemeError);
				}

				//создаем маршрут
				using (IObjectHolder routeobjectHolder = routeStorage.CreateObject(routesAttribut, routeCategoty))
				{
					if (routeobjectHolder is IObjectHolderExtender routeObjectHolderExtender)
					{
						routeObjectHolderExtender.AllowSavingToServer = false;
					}
					// The category is forced to Resolution before RouteCategory is read, so the
					// route category derives from the resolution category.
					_WebRouteInfo.RoutePointCategoryOID = Resolution.Category.OID.ToStringRepresentation();

					//первоначально заполняем маршрут
					_FillRouteFields(routeobjectHolder, RouteCategory);

					//создаем пункт маршрута
					DS.OID routePointOID = _CreateRoutePoint(routeobjectHolder, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, routeobjectHolder.Id);
					using (var resolutionPoint = _JalmeZoSession.OpenObject(routePointOID))
					{
						DS.OID[] resolutionAssignOIDs = _JalmeZoSession.AccessControlManager.GroupManagment.GetActors(Groups.CanSetResolution);
						var resolutionAssigns = new HashSet<DS.OID>(resolutionAssignOIDs, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
						// An executor is set only when exactly one actor may set resolutions, or
						// the current user is one of them; with one holder that holder is chosen
						// even if it is not the current user.
						if (resolutionAssigns.Count == 1 || resolutionAssigns.Contains(_JalmeZoSession.ActAsUserOID))
						{
							DS.OID assignOID = resolutionAssigns.Count == 1 ? resolutionAssignOIDs[0] : _JalmeZoSession.ActAsUserOID;

							//если обладатель полномочия один, выбираем его, иначе выбираем текущего пользователя
							resolutionPoint[RoutePoint.Attributes.Executor.Tag].OID = assignOID;
							var executorView = new RoutePointExecutor(assignOID, _JalmeZoSession);
							resolutionPoint[PropertyTags.DisplayName].StringValue = string.Format("{0}. {1}", resolutionPoint.Category.DisplayName, executorView.ToString());
						}
						else
						{
							// Otherwise the executor is cleared and the name is just the category
							// name, leaving the choice to the user.
							resolutionPoint[RoutePoint.Attributes.Executor.Tag].DeleteValue();
							resolutionPoint[PropertyTags.DisplayName].StringValue = resolutionPoint.Category.DisplayName;
						}
						resolutionPoint.SaveChanges();
					}
					

					//сохраняем все
					routeobjectHolder.SaveChanges();

					//помещаем идентификаторы в информацию о маршруте
					_WebRouteInfo.RouteOID = routeobjectHolder.Id.ToStringRepresentation();
					// The new resolution becomes the current point, so later steps add their
					// points beneath it.
					_WebRouteInfo.CurentRoutePointOID = routePointOID.ToStringRepresentation();
				}
			}
		}
	}
}
