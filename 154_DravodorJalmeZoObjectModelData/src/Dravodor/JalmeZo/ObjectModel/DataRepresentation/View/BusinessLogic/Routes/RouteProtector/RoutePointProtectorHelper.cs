using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector
{
    /// <summary>
    /// Класс-помощник для представления защищаемых операций над точками маршрутов.
    /// </summary>
    public class RoutePointProtectorHelper
    {
        private Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession _JalmeZoSession;
        private string[] _AttributesForbiddenForModification;
        private RouteProtectorHolder _RouteProtectorHolder;

        /// <summary>
        /// Создаёт экземпляр класса.
        /// </summary>
        /// <param name="jalmeZoSession">Сессия репозитария.</param>
        /// <param name="attributesForbiddenForModification">Список уникальных имён запрещённых параметров.</param>
        public RoutePointProtectorHelper(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession, string[] attributesForbiddenForModification)
        {
            _JalmeZoSession = jalmeZoSession;
            _AttributesForbiddenForModification = attributesForbiddenForModification;
        }

        /// <summary>
        /// Создаёт экземпляр класса.
        /// </summary>
        /// <param name="routePointObjectHolder">Точка маршрута.</param>
        public RoutePointProtectorHelper(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder routePointObjectHolder)
        {
            // The cast throws InvalidCastException if the holder does not implement
            // ISessionHolder.
            _JalmeZoSession = ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)routePointObjectHolder).Session;
            var routePropPointRoutePointAtributes = routePointObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag];
            // A missing or non-existent attribute leaves the list null, which
            // CanIModifyAttributeRoutePoint treats as nothing forbidden.
            if (routePropPointRoutePointAtributes != null && routePropPointRoutePointAtributes.Exists)
            {
                _AttributesForbiddenForModification = routePropPointRoutePointAtributes.StringValues;
            }
            else
            {
                _AttributesForbiddenForModification = null;
            }
        }

        /// <summary>
        /// Возвращает составленный экземпляр класса который показывают на форме.
        /// </summary>       
        public RouteProtectorHolder RouteProtectorHolder
        {
            // Built once and cached, so the read-only flag reflects the user's group membership at
            // first access only.
            get
            {
                // Чтобы лишний раз не инициализировать массивы.
                if (_RouteProtectorHolder != null)
                {
                    return _RouteProtectorHolder;
                }

                // The order of these entries is the order of the switches. GetSettingsDisaplayName
                // also knows ChangesInTheStructureOfTheRoute, which is not among them.
                var routeProtectorInfos = new List<RouteProtectorInfo>();                
                // All entries use direct mode: a switch is on unless its name is in the forbidden
                // list. For example, forbidden = ["ChangeTerm"] gives the term switch off and the
                // other four on.
                routeProtectorInfos.Add(_CreateRouteProtectorInfo(Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.ExecutorText,
                    RouteProtectorVariables.ChangeExecutor,
                    _AttributesForbiddenForModification, false));

                routeProtectorInfos.Add(_CreateRouteProtectorInfo(Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.CancelingTaskText,
                    RouteProtectorVariables.CancelingTask,
                    _AttributesForbiddenForModification, false));               

                routeProtectorInfos.Add(_CreateRouteProtectorInfo(Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.ContentText,
                    RouteProtectorVariables.ChangeContent,
                    _AttributesForbiddenForModification, false));

                routeProtectorInfos.Add(_CreateRouteProtectorInfo(Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.TermText,
                    RouteProtectorVariables.ChangeTerm,
                    _AttributesForbiddenForModification, false));           

                routeProtectorInfos.Add(_CreateRouteProtectorInfo(Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.DeletingRoutePointText,
                    RouteProtectorVariables.DeletingRoutePoint,
                    _AttributesForbiddenForModification, false));               

                // The second argument is true, meaning read-only, when the user is in neither the
                // administrators group nor the route protection settings group.
                _RouteProtectorHolder = new RouteProtectorHolder(routeProtectorInfos.ToArray(), _GetReadOnlyStateForSettingSecurityForRouteAndPointForm);
                return _RouteProtectorHolder;
            }
        }

        /// <summary>
        /// Возвращает в зависимости от параметра локализованное название для параметра разрешения на модификацию.
        /// </summary>
        /// <param name="uniqueName">Уникальное имя параметра.</param>
        /// <returns>Локализованное название для параметра разрешения на модификацию.</returns>
        public static string GetSettingsDisaplayName(string uniqueName)
        {
            // Case-sensitive comparison. An unknown or null name falls through and returns an
            // empty string.
            if (string.Compare(uniqueName, RouteProtectorVariables.ChangeExecutor) == 0)
            {
                return Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.ExecutorText;
            }
            if (string.Compare(uniqueName, RouteProtectorVariables.CancelingTask) == 0)
            {
                return Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.CancelingTaskText;                
            }
            if (string.Compare(uniqueName, RouteProtectorVariables.ChangeContent) == 0)
            {
                return Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.ContentText;                
            }
            if (string.Compare(uniqueName, RouteProtectorVariables.ChangeTerm) == 0)
            {
                return Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.TermText;
            }            
            if (string.Compare(uniqueName, RouteProtectorVariables.DeletingRoutePoint) == 0)
            {
                return Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.DeletingRoutePointText;                
            }            
            if (string.Compare(uniqueName, RouteProtectorVariables.ChangesInTheStructureOfTheRoute) == 0)
            {
                return Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.RouteProtector.Resources.ChangesInTheStructureOfTheRouteText;                
            }
            return string.Empty;
        }

        /// <summary>
        /// Возвращает признак может ли пользователь менять настройки для маршрута и точки маршрута.
        /// </summary>
        private bool _GetReadOnlyStateForSettingSecurityForRouteAndPointForm
        {
            get
            {
                return !CanCurrentUserModifySecurityRouteSettings(_JalmeZoSession);
            }
        }

        /// <summary>
        /// Возвращает признак может ли пользователь менять настройки для маршрута и точки маршрута.
        /// </summary>
        /// <param name="jalmeZoSession">Сессия репозитария.</param>
        /// <returns>True - если может, иначе - false.</returns>
        public static bool CanCurrentUserModifySecurityRouteSettings(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession)
        {
            // The results are read by position, so index 0 must stay the administrators group and
            // index 1 the route protection group.
            var isUserInGroups = jalmeZoSession.IsUserInGroups(new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupSettingOfProtectionOfRoute });
            if (isUserInGroups[0] || isUserInGroups[1])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Создаёт составленный экземпляр класса, который показывают на форме.
        /// </summary>
        /// <param name="displayName">Строка для расшифровки параметра в виде текста на форме.</param>
        /// <param name="uniqueName">Уникальное имя параметра.</param>
        /// <param name="attributesForbiddenForModificationOld">Список уникальных имен запрещённых параметров.</param>
        /// <param name="invertMode">Режим параметра "Инвертированный". 
        /// True - параметр имеет инвертированное действие, 
        /// false - параметр имеет прямое действие.</param>
        /// <returns>Составленный экземпляр класса, который показывают на форме.</returns>
        private RouteProtectorInfo _CreateRouteProtectorInfo(string displayName, string uniqueName, string[] attributesForbiddenForModificationOld, bool invertMode)
        {
            RouteProtectorInfo routeProtectorInfo = new RouteProtectorInfo();
            routeProtectorInfo.AttributeDisplayName = displayName;
            routeProtectorInfo.AttributeUniqueName = uniqueName;
            if (attributesForbiddenForModificationOld != null && attributesForbiddenForModificationOld.Length > 0)
            {
                // Direct mode: on means allowed, so a listed name gives false. Inverted mode: on
                // means forbidden, so a listed name gives true.
                routeProtectorInfo.DefaultValue = invertMode ? attributesForbiddenForModificationOld.Contains(uniqueName) : !attributesForbiddenForModificationOld.Contains(uniqueName);
            }
            else
            {
                // Null and empty lists are treated alike as nothing forbidden. A direct switch is
                // then on and an inverted switch is off.
                routeProtectorInfo.DefaultValue = !invertMode;
            }
            // RouteProtectorHolder.AttributesForbiddenForModification reverses this mapping, so
            // both must use the same meaning of InvertMode.
            routeProtectorInfo.InvertMode = invertMode;
            return routeProtectorInfo;
        }

        /// <summary>
        /// Возвращает признак можно ли текущему пользователю изменять данный параметр точки маршрута.
        /// </summary>
        /// <param name="attributeUniqueName">Уникальное имя параметра.</param>
        /// <returns>True - можно, иначе - false.</returns>
        public bool CanIModifyAttributeRoutePoint(string attributeUniqueName)
        {
            // Only administrators bypass the list here. Membership in the route protection
            // settings group grants no bypass.
            if (_JalmeZoSession.IsUserInGroups(new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
            {
                return true;
            }
            // Null means no restrictions were stored for this point.
            if (_AttributesForbiddenForModification == null)
            {
                return true;
            }
            // Names are matched exactly with the default string equality, so case matters.
            return !_AttributesForbiddenForModification.Contains(attributeUniqueName);
        }
    }
}
