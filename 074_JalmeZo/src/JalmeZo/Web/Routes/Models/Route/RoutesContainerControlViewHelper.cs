/*
 * Prepares the data for the routes container view of one document. The constructor builds and
 * initializes a RouteInfoLoader for the document OID, and the other members read from that loader,
 * the session or the user settings, so the loader must stay live until Dispose. It turns the
 * stored route grid column settings into easy-container columns with one row per loaded value, and
 * derives element ids that differ per document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeZo.Web.Extenders;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views;
using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Helpers;
using Dravodor.TemplateLibrary;

namespace JalmeZo.Web.Routes.Models.Route
{
	public class RoutesContainerControlViewHelper : IDisposable
	{
		#region Поля
		private readonly IJalmeZoSession _JalmeZoSession;
		private RouteInfoLoader _RouteInfoLoader;
		private WebClientSettings _WebClientSettings;
		#endregion

		#region Конструкторы
		/// <summary>
		/// documentOID is the text form of the document's OID; it is converted before the loader is
		/// created, and Initialize runs at once.
		/// </summary>
		public RoutesContainerControlViewHelper(IJalmeZoSession jalmeZoSession, WebClientSettings webClientSettings, String documentOID)
		{
			_JalmeZoSession = jalmeZoSession;
			_WebClientSettings = webClientSettings;
			_RouteInfoLoader = new RouteInfoLoader(jalmeZoSession, documentOID.ToOID());
			_RouteInfoLoader.Initialize();
		}
		#endregion

		#region Свойства
		public IObjectHolder Document
		{
			get { return _RouteInfoLoader.Document; }
		}

		public EasyContainerSettings EasyContainerSettings
		{
			get
			{
				// Built afresh on each read. Three image columns always lead, and stored settings
				// from index 3 on become text columns only when visible, with a width of 0 or less
				// replaced by 100. For example, five settings where index 3 is visible with width
				// 0 and index 4 is hidden give three image columns plus one text column of width
				// 100.
				RouteGridFieldSettings[] routeGridFieldSettings = RouteGridFieldSettingsManager.LoadColumnsSettings(Document);
				List<EasyColumnSettings> easyColumnSettings = new List<EasyColumnSettings>();
				easyColumnSettings.AddRange(
					new EasyColumnSettings[] {
						new EasyColumnSettings() {Type = EasyColumnSettingsType.Image, Title = "Ic", Image = String.Empty, Width = 24},
						new EasyColumnSettings() {Type = EasyColumnSettingsType.Image, Title = "Ic", Image = String.Empty, Width = 24},
						new EasyColumnSettings() {Type = EasyColumnSettingsType.Image, Title = "Ic", Image = String.Empty, Width = 24}
				});
				if (routeGridFieldSettings.Length > 3)
				{
					for (int i = 3; i < routeGridFieldSettings.Length; i++)
					{
						RouteGridFieldSettings routeGridFieldSetting = routeGridFieldSettings[i];
						if (routeGridFieldSetting.Visible)
						{
							easyColumnSettings.Add(new EasyColumnSettings() { Type = EasyColumnSettingsType.Text, Width = routeGridFieldSetting.Width > 0 ? routeGridFieldSetting.Width : 100, Title = routeGridFieldSetting.DisplayName });
						}
					}
				}
				EasyContainerSettings easyContainerSettings = new EasyContainerSettings()
				{
					Columns = easyColumnSettings.ToArray(),
					MainDivID = RoutesContainerControlID,
					RowView = "~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.Route._RoutesContainerRow.cshtml"
				};
				// Every row gets the whole settings array, including hidden entries and the first
				// three, so the row view maps cells to columns itself.
				var rowsDate = _RouteInfoLoader.Values.Select(item => new RoutesGridRowInfo() { Value = item, RouteGridFieldSettings = routeGridFieldSettings }).ToArray();
				easyContainerSettings.RowsData = rowsDate;
				return easyContainerSettings;
			}
		}

		public bool UserCanCreateRouteTemplates
		{
			get
			{
				// Starts from membership in the route template operators group. When the document
				// is an IObjectHolderExtender that does not allow saving to the server, the result
				// becomes false, while other document types depend on the group check alone.
				bool result = _JalmeZoSession.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteTemplateOperatorsOID })[0];
				IObjectHolderExtender objectHolderExtender = Document as IObjectHolderExtender;
				if (objectHolderExtender != null)
				{
					bool IsOnlyReadOnlyMode = !(objectHolderExtender.AllowSavingToServer);
					result &= !IsOnlyReadOnlyMode;
				}

				return result;
			}
		}

		public int NumberOfHiddenRoutes
		{
			get
			{
				return _JalmeZoSession.UserSettingsManager.Settings.NumberOfHiddenRoutes;
			}
		}

		public BaseRouteInfoHolder[] Routes
		{
			get
			{
				return _RouteInfoLoader.Routes;
			}
		}

		public Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Route[] OldRoutes
		{
			get
			{
				return _RouteInfoLoader.OldRoutes;
			}
		}

		public void ShowOldRoutes(int showHiddenRoutesCount)
		{
			_RouteInfoLoader.LoalOldRoutes(showHiddenRoutesCount);
		}

		public OID[] VisibleRoutesOIDs
		{
			get
			{
				return this.Routes.Where(_IsRouteVisible).Select((BaseRouteInfoHolder item) => { return item.Route.OID; }).ToArray();
			}
		}

		public OID[] HiddenRoutesOIDs
		{
			get
			{
				return this.Routes.Where(_IsRouteHidden).Select((BaseRouteInfoHolder item) => { return item.Route.OID; }).ToArray();
			}
		}

		private bool _IsRouteVisible(BaseRouteInfoHolder baseRouteInfoHolder)
		{
			return !_IsRouteHidden(baseRouteInfoHolder);
		}

		private bool _IsRouteHidden(BaseRouteInfoHolder baseRouteInfoHolder)
		{
			return true;
		}

		public String MainDivID
		{
			get
			{
				return _CreateDivID("RoutesContainer");
			}
		}

		public String RoutesContainerControlID
		{
			get
			{
				return _CreateDivID("RoutesContainerControl");
			}
		}

		public String RoutesID
		{
			get
			{
				return _CreateDivID("Routes");
			}
		}

		#endregion
		private String _CreateDivID(string subName)
		{
			// The "x" prefix makes the id start with a letter whatever the hash text is, and
			// subName keeps the container, control and routes elements of one document apart.
			return "x" + HashCodeHelper.GetStringHashCode(Document.Id.ToStringRepresentation()) + subName;
		}

		#region Реализация интерфейса IDisposable

		public void Dispose()
		{
			// Hands the loader field by reference to Disposable.TryDisposeAndClear; members that
			// read the loader should not be used after this.
			Disposable.TryDisposeAndClear(ref _RouteInfoLoader);
		}

		#endregion
	}
}
