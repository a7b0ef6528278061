using System.Web;
using System.Web.Mvc;
using JalmeZo.Web.Modules.SessionObjects;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Application;
using System.Security.Principal;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using System;
using System.Globalization;
using log4net;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using JalmeZo.Web.Helpers;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer;
using DS;

namespace JalmeZo.Web.Controllers
{
    /// <summary>
    /// Base controller for the web client. Session state lives in ASP.NET session under the string
    /// keys below, so every controller sharing one browser session sees the same server session,
    /// settings and object manager.
    /// </summary>
    public class ApplicationController : Controller
    {
        public const string JalmeZoSession = "JalmeZoSession";
        private const string _WebClientSettings = "WebClientSettings";
        public const string _SessionObjectsManagerSessionKey = "SessionObjectsManager";

        /// <summary>
        /// Key použitý pro uložení původní <see cref="IJalmeZoSession"/> session do <see cref="HttpContext.Session"/>.
        /// Session je uložená jen v případě, že <see cref="IJalmeZoSession"/> není session delegovaného uživatele (act as).
        /// </summary>
        protected const string _JalmeZoSessionOriginal = "JalmeZoSessionOriginal";

        /// <summary>
        /// Metodá volaná v rámci <see cref="T:System.Web.Mvc.IAuthorizationFilter" /> před provedením akce
        /// </summary>
        /// <param name="filterContext">Obsahuje informace o provedené akci</param>
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Runs before the base filter so the principal is already replaced when later
            // authorization checks read HttpContext.User.
            _JalmeZoAuthorization(filterContext);

            base.OnAuthorization(filterContext);
        }

        /// <summary>
        /// Metodá volaná v rámci <see cref="T:System.Web.Mvc.IAuthorizationFilter" /> před provedením akce, nastaví přihlášeného uživatele do kontextu
        /// </summary>
        /// <param name="filterContext">Obsahuje informace o provedené akci</param>
        protected virtual void _JalmeZoAuthorization(AuthorizationContext filterContext)
        {
            if (SessionJalmeZo != null)
            {
                // The principal carries the display name of the act-as user, not the acting one,
                // so during delegation the request looks like it comes from the delegated user.
                // Indexing [0] assumes the server returns at least one name for that OID.
                var act_as_user_name = SessionJalmeZo.GetObjectsDisplayNames(SessionJalmeZo.ActAsUserOID)[0];
                filterContext.HttpContext.User = new CustomPrincipal(new CustomIdentity(act_as_user_name));
            }
        }
        /// <summary>
        /// Session umožňující přístup k aplikačnímu serveru.
        /// Jedná se o díky ustanovenou session <see cref="Dravodor.JalmeZo.ApplicationServer.ISession"/>.
        /// </summary>
        public virtual IJalmeZoSession SessionJalmeZo
        {
            get
            {
                // HttpContext is null before the controller context is set, e.g. in constructors
                // or unit tests, so callers get null instead of an exception.
                if (HttpContext == null || HttpContext.Session == null)
                {
                    return null;
                }
                return HttpContext.Session[JalmeZoSession] as IJalmeZoSession;
            }
            set
            {
                // Unlike the getter, this does not check HttpContext for null; assigning outside a
                // request throws.
                if (HttpContext.Session == null)
                {
                    return;
                }
                HttpContext.Session[JalmeZoSession] = value;
                //uloží se originální session, pokud nejde o session delegovaného uživatele
                if (value != null)
                {
                    // Only a session whose act-as and acting users are the same OID is kept as the
                    // original. A delegated session never overwrites it, so the login session can
                    // still be found while acting as someone else.
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(value.ActAsUserOID, value.ActingUserOID))
                    {
                        HttpContext.Session[_JalmeZoSessionOriginal] = value;
                    }
                }
                // These three steps read SessionJalmeZo, so they must follow the store above.
                // When null is assigned, each one returns early and the old settings and manager
                // stay in session.
                _LoadWebClientSettings();
                ReloadCultureSettings();
                _InitializeSessionObjectsHolder();
            }
        }


        /// <summary>
        /// Manager udržující dočisitelné objekty, které by měly být dostupné po dobu XMLHTTP requestu
        /// </summary>
        public ISessionObjectsManager SessionObjectsManager
        {
            get { return _SessionObjectsManager; }
        }

        /// <summary>
        /// Manager udržující dočisitelné objekty, které by měly být dostupné po dobu XMLHTTP requestu
        /// </summary>
        private SessionObjectsManager _SessionObjectsManager
        {
            get
            {
                if (HttpContext == null || HttpContext.Session == null)
                {
                    return null;
                }
                return HttpContext.Session[_SessionObjectsManagerSessionKey] as SessionObjectsManager;
            }
            set
            {
                if (HttpContext.Session == null)
                {
                    return;
                }
                HttpContext.Session[_SessionObjectsManagerSessionKey] = value;
            }
        }

        /// <summary>
        /// Inicializuje <see cref="_SessionObjectsManager"/>
        /// </summary>
        protected virtual void _InitializeSessionObjectsHolder()
        {
            if (SessionJalmeZo == null)
            {
                return;
            }
            // Creates the manager only once per session; a second assignment of SessionJalmeZo
            // keeps the existing objects.
            if (_SessionObjectsManager == null)
            {
                _SessionObjectsManager = new SessionObjectsManager();
            }
        }

        /// <summary>
        /// Uvolní a zničí <see cref="_SessionObjectsManager"/> holder
        /// </summary>
        protected virtual void _DisposeSessionObjectsHolder()
        {
            if (SessionJalmeZo == null || _SessionObjectsManager == null)
            {
                return;
            }
            _SessionObjectsManager.Dispose();
            _SessionObjectsManager = null;
        }

        /// <summary>
        /// Session obsahující původního uživatelé v případě, že jsme v act as
        /// </summary>
        private IJalmeZoSession OriginalSessionJalmeZo
        {
            get
            {
                if (HttpContext == null || HttpContext.Session == null)
                {
                    return null;
                }
                return HttpContext.Session[_JalmeZoSessionOriginal] as IJalmeZoSession;
            }
        }
        
        /// <summary>
        /// Vymaže <see cref="IDisposable"/> objekty
        /// </summary>
        /// <param name="getSessionValue">Funkce vracející hodnotu ze session podle klíče</param>
        /// <param name="setSessionValue">Akce ukládající hodnotu do session pod klíčem</param>
        public static void ClearSessionDisposableObjects(
            Func<string, object> getSessionValue,
            Action<string, object> setSessionValue)
        {
            // Vyřadí objekty a uvolní zdroje
            SessionObjectsManager holder = getSessionValue(_SessionObjectsManagerSessionKey) as SessionObjectsManager;
            if (holder != null)
            {
                holder.Dispose();
            }

            // Vytvoří nové objekty
            setSessionValue(_SessionObjectsManagerSessionKey, new SessionObjectsManager());
        }

        /// <summary>
        /// Zavře aktivní session.
        /// </summary>
        protected virtual void _CloseActiveSession()
        {
            IJalmeZoSession session = SessionJalmeZo;
            if (session != null)
            {
                // Delegated session: the original login session is disposed as well, so closing
                // ends both the delegation and the underlying login.
                if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(session.ActAsUserOID, session.ActingUserOID))
                {
                    IJalmeZoSession origin_session = OriginalSessionJalmeZo;
                    if (origin_session != null)
                    {
                        Disposable.TryDisposeAndClear(ref origin_session);
                    }
                    HttpContext.Session[_JalmeZoSessionOriginal] = null;
                    Disposable.TryDisposeAndClear(ref session);
                }
                else
                {
                    Disposable.TryDisposeAndClear(ref session);
                    HttpContext.Session[_JalmeZoSessionOriginal] = null;
                }
            }

            // Assigning null clears the session key; the settings and culture reloads then return
            // early because the session is null.
            SessionJalmeZo = null;
        }

        /// <summary>
        /// Příznak zda je přihlášený uživatel v session <see cref="SessionJalmeZo"/> i guest uživatel.
        /// </summary>
        public bool IsCurrentUserGuest
        {
            get
            {
                IJalmeZoSession session = SessionJalmeZo;
                if (session == null)
                {
                    return false;
                }
                // Checks the act-as user, so a delegated guest counts as a guest even when the
                // acting user is not.
                return session.AccessControlManager.UserManagment.IsUserInGroup(session.ActAsUserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.GuestsGroupOID);
            }
        }
        private void _CacheAllCategories()
        {
            if (SessionJalmeZo == null)
            {
                return;
            }
            SessionJalmeZo.CategoriesManager.GetCategories();
        }
        /// <summary>
        /// Donutí znovu načíst nastavení jazykové kultury.
        /// </summary>
        public void ReloadCultureSettings()
        {
            // Culture errors are swallowed below, so a bad culture name leaves the previous
            // Session["Culture"] in place rather than failing the login.
            if (SessionJalmeZo == null)
            {
                return;
            }
            try
            {
                IUserSettingsManager manager = UserSettingsManager;
                manager.LoadSettings();

                CultureSettings culture_settings = manager.Settings.Culture;
                if (culture_settings == null)
                {
                    culture_settings = new CultureSettings();
                }

                switch (culture_settings.CultureSource)
                {
                    case CultureSourceType.FromServer:
                        // Only the two-letter language of the solution culture is stored, e.g.
                        // "cs-CZ" becomes "cs". A user culture is stored exactly as configured.
                        CultureInfo solution_culture = new CultureInfo(SessionJalmeZo.Session.LocalizationManager.SolutionCultureName);
                        Session["Culture"] = new CultureInfo(solution_culture.TwoLetterISOLanguageName);
                        break;
                    case CultureSourceType.SetByUser:
                        Session["Culture"] = new CultureInfo(culture_settings.UserCultureName);
                        break;
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Získá nastavení pro <see cref="WebClientSettings"/>
        /// </summary>
        public WebClientSettings WebClientSettings
        {
            get
            {
                if (HttpContext == null || HttpContext.Session == null)
                {
                    return null;
                }
                return HttpContext.Session[_WebClientSettings] as WebClientSettings;
            }
            set
            {
                if (HttpContext.Session == null)
                {
                    return;
                }
                HttpContext.Session[_WebClientSettings] = value;
            }
        }

        /// <summary>
        /// Manaažer uživatelských nastavení
        /// </summary>
        public IUserSettingsManager UserSettingsManager
        {
            get
            {
                // Settings come from the original login session when one exists, so acting as
                // another user keeps the real user's own preferences.
                IJalmeZoSession session = OriginalSessionJalmeZo;
                if (session != null)
                {
                    return session.UserSettingsManager;
                }
                if (SessionJalmeZo == null)
                {
                    return null;
                }
                return SessionJalmeZo.UserSettingsManager;
            }
        }
        private void _LoadWebClientSettings()
        {
            if (SessionJalmeZo == null)
            {
                return;
            }
            //získání nastavení WebClient přednačtené v IUserSettingsManagerem
            try
            {
                // Falls back to defaults both when the settings have no web client section and
                // when loading them throws.
                WebClientSettings = UserSettingsManager.Settings.WebClient ?? new WebClientSettings();
            }
            catch
            {
                WebClientSettings = new WebClientSettings();
            }
            //inicializace notifikačního manageru
            try
            {
                // The folder call warms the notification manager; any failure is ignored so login
                // continues without notifications.
                using (InterfaceHolder<INotificationManager> holder = new InterfaceHolder<INotificationManager>(SessionJalmeZo, "Business logic", typeof(INotificationManager).FullName))
                {
                    holder.Interface.GetNotificationFolders();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Vrátí JSON objekt bez žádné hlavičky a zároveň obsahující chyby.
        /// </summary>
        /// <param name="result">Defaultní výstupní hodnota, obvykle je false a nebo prázdný objekt</param>
        /// <param name="message">Chybová zpráva, která by měla být zobrazena uživateli</param>
        /// <param name="behavior">Nastavení</param>
        /// <returns>Vrací JSON ve formátu - result, message</returns>
        public ActionResult JsonError(object result, string message, JsonRequestBehavior behavior = JsonRequestBehavior.DenyGet)
        {
            return Json(new { result, message }, behavior);
        }

        /// <summary>
        /// Vrátí JSON objekt bez žádné hlavičky a zároveň obsahující chyby.
        /// </summary>
        /// <param name="result">Defaultní výstupní hodnota, obvykle je false a nebo prázdný objekt</param>
        /// <param name="message">Chybová zpráva, která by měla být zobrazena uživateli</param>
        /// <param name="exception">Interní systémová chyba</param>
        /// <param name="behavior">Nastavení</param>
        /// <returns>Vrací JSON ve formátu - result, message</returns>
        public ActionResult JsonError(object result, string message, Exception exception, JsonRequestBehavior behavior = JsonRequestBehavior.DenyGet)
        {
            return Json(new { result, message, internalError = exception.ToString() }, behavior);
        }

        /// <summary>
        /// Vrátí JSON objekt bez žádné hlavičky a zároveň obsahující chyby.
        /// </summary>
        /// <param name="exception">Vyvolaná výjímka</param>
        /// <param name="behavior">Nastavení</param>
        /// <returns>Vrací JSON ve formátu - result, message</returns>
        public ActionResult JsonError(Exception exception, JsonRequestBehavior behavior = JsonRequestBehavior.DenyGet)
        {

            // Communication errors on non-POST requests are rethrown so a page request shows the
            // error page instead of a JSON body.
            if (ExceptionHelper.IsCominicationException(exception) && !IsPostJsonRequest)
            {
                throw exception;
            }
            // This overload passes false as the result.
            return JsonError(false, exception, behavior);
        }

        /// <summary>
        /// Vrátí JSON objekt bez žádné hlavičky a zároveň obsahující chyby.
        /// </summary>
        /// <param name="result">Defaultní výstupní hodnota, obvykle je false a nebo prázdný objekt</param>
        /// <param name="exception">Vyvolaná výjímka</param>
        /// <param name="behavior">Nastavení</param>
        /// <returns>Vrací JSON ve formátu - result, message</returns>
        public ActionResult JsonError(object result, Exception exception, JsonRequestBehavior behavior = JsonRequestBehavior.DenyGet)
        {
            if (ExceptionHelper.IsCominicationException(exception) && !IsPostJsonRequest)
            {
                throw exception;
            }

            string message = ExceptionHelper2.GetExceptionMessage(exception, SessionJalmeZo);

            return Json(new { result = result, message = message, internalError = exception.ToString() }, behavior);
        }

        private bool IsPostJsonRequest
        {
            get
            {
                // Assumes a method and content type are present; a POST without Content-Type makes
                // ContentType empty and the check returns false.
                return (HttpContext.Request.HttpMethod.ToLower() == "post" &&
                        (HttpContext.Request.ContentType.ToLower().Contains("application/x-www-form-urlencoded") ||
                         HttpContext.Request.ContentType.ToLower().Contains("application/json")));
            }
        }


        /// <summary>
        /// Vrátí JSON objekt bez žádné hlavičky a zároveň obsahující předanou hodnotu.
        /// </summary>
        /// <param name="value">Předaná hodnota</param>
        /// <param name="behavior">Nastavení</param>
        /// <returns>Vrací JSON ve formátu - result</returns>
        public ActionResult JsonResult(object value, JsonRequestBehavior behavior = JsonRequestBehavior.DenyGet)
        {
            var result = Json(new { result = value }, behavior);
            // Lifts the serializer length limit so large result sets are not cut off by the
            // default maximum.
            result.MaxJsonLength = Int32.MaxValue;
            return result;
        }

        /// <summary>
        /// Vrátí JSON objekt bez žádné hlavičky a zároveň obsahující chyby.
        /// </summary>
        /// <param name="message">JSON - message - obvykle pro informaci</param>
        /// <param name="behavior">Nastavení</param>
        /// <returns>Vrací JSON ve formátu - result</returns>
        public ActionResult JsonMesage(string message, JsonRequestBehavior behavior = JsonRequestBehavior.DenyGet)
        {
            return JsonResult(new { message = message }, behavior);
        }

        /// <summary>
        /// Nastavi cookie pro nasledujici request
        /// </summary>
        /// <param name="key">klíc</param>
        public void ClearCookie(string key)
        {
            // Expiring a day in the past makes the browser remove the cookie on the next response.
            HttpCookie cookie = new HttpCookie(key) { Expires = DateTime.Now.AddDays(-1) };
            HttpContext.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// Vrati cookie z requestu
        /// </summary>
        /// <param name="key">klíč</param>
        /// <returns>cookie nebo null</returns>
        public HttpCookie GetCookie(string key)
        {
            return HttpContext.Request.Cookies[key];
        }

        /// <summary>
        /// Vrati hodnotu cookie z requestu
        /// </summary>
        /// <param name="key">klíč</param>
        /// <returns>hodnota cookie nebo prázdný řetězec</returns>
        public string GetCookieValue(string key)
        {
            HttpCookie cookie = GetCookie(key);

            return GetCookie(key) != null ? cookie.Value : string.Empty;
        }

        /// <summary>
        /// Vrati hodnotu cookie z requestu a vymaže cookie pro nasledujici request
        /// </summary>
        /// <param name="key">klíč</param>
        /// <returns>hodnota cookie nebo prázdný řetězec</returns>
        public string GetCookieValueAndDeleteCookie(string key)
        {
            HttpCookie cookie = GetCookie(key);
            // The value is read before the delete is queued, so the caller still gets the current
            // value from this request.
            ClearCookie(key);
            return cookie != null ? cookie.Value : string.Empty;
        }

        /// <summary>
        /// Nastaví cookie pro nasledujici request
        /// </summary>
        /// <param name="key">klíc</param>
        /// <param name="value">hodnota</param>
        public void SetCookie(string key, string value)
        {
            HttpCookie cookie = new HttpCookie(key);
            // Cookies set here persist for a year from the server's local time.
            cookie.Expires = DateTime.Now.AddDays(365);
            cookie.Value = value;
            HttpContext.Response.Cookies.Set(cookie);
        }
        /// <summary>
        /// Naplní Viewbag session, příznakem guest uživatele, nastavením webového klienta
        /// a manažerem session objektů
        /// </summary>
        protected virtual void _InitializeViewBag()
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;

            ViewBag.IsCurrentUserGuest = IsCurrentUserGuest;

            ViewBag.WebClientSettings = WebClientSettings;

            ViewBag.SessionObjectsManager = SessionObjectsManager;
        }
    }
}
