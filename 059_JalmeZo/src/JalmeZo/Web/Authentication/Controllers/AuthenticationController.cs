/*
 * Signs web users in to a remote application server and keeps the resulting server session in web
 * state. Logins come from the login form, from a signed login, or from remember-me cookies checked
 * before each action. A successful connection goes through _DoConnect, then
 * _SetWebSessionParameters records delegation data in the ASP.NET session, and _TryRedirectToUrl
 * redirects to a local return URL or to Home. When the server asks for a password change, the
 * pending changer, user model and return URL wait in the session until the ChangePassword post
 * reconnects with the new password. Delegation builds an extra server session from the stored
 * original session and the chosen user's login.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Authentication.Models.Authentication;
using JalmeZo.Web.Controllers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace JalmeZo.Web.Authentication.Controllers
{
    /// <summary>
    /// MVC controller whose actions share state through the base SessionJalmeZo property, the
    /// ASP.NET session and the response and request cookies.
    /// </summary>
    public class AuthenticationController : ApplicationController
    {
        /// <summary>
        /// AppSettings key names that _GetServerURL reads to build the server address; being public
        /// static fields, other code can reassign them.
        /// </summary>
        public static string JalmeZoServerMachineName = "JalmeZoServerMachineName";

        public static string JalmeZoServerPort = "JalmeZoServerPort";

        /// <summary>
        /// Names of ASP.NET session entries that carry login state between requests: the pending
        /// password change, the delegation source session, the delegation list and the current
        /// user.
        /// </summary>
        private const string _PasswordChanger = "PasswordChanger";

        private const string _UserModel = "UserModel";

        private const string _JalmeZoSessionInternal = "JalmeZoSessionInternal";

        private const string _ReturnUrl = "ReturnUrl";

        private const string _DelegatedUsers = "DelegatedUsers";

        private const string _CurrentUserOID = "CurrentUserOID";

        private const string _IsCurrentUserGuest = "IsCurrentUserGuest";

        /// <summary>
        /// Remember-me cookie names; RememberMe writes them, OnAuthorization reads them, and
        /// _DeleteCookiesInformation clears them.
        /// </summary>
        private string _CookieLogin = "fd_web_login";

        private string _CookieToken = "fd_web_token";

        private string _CookieRememberMe = "fd_web_remember_me";

        private string _CookieAuthenticationAlgorithm = "fd_web_authentication_algorithm";

        public ActionResult Login()
        {
            // The view reads ErrorMassage, so it is reset to empty before any error can be set.
            base.ViewBag.ErrorMassage = string.Empty;
            // A user who is already connected and arrives with a ReturnUrl skips the form;
            // otherwise the form is shown again.
            if (base.SessionJalmeZo != null)
            {
                string text = base.Request.Params["ReturnUrl"];
                if (!string.IsNullOrEmpty(text))
                {
                    return this._TryRedirectToUrl(text);
                }
            }
            return base.View();
        }

        public ActionResult Logoff()
        {
            // Order of teardown: forms ticket, then per-session objects, then the server session,
            // then remember-me cookies, so a later OnAuthorization cannot reconnect from stale
            // cookies.
            FormsAuthentication.SignOut();
            base._DisposeSessionObjectsHolder();
            base._CloseActiveSession();
            this._DeleteCookiesInformation();
            return base.RedirectToAction("Index", "Home");
        }

        public ActionResult DigitalSignatureLogin(string login, string signedLogin, string authenticationAlgorithm)
        {
            // Every '=' in the signature becomes '*' before the signature is sent as the Password
            // entry of the connection string.
            signedLogin = signedLogin.Replace('=', '*');
            UserModel userModel = new UserModel();
            userModel.Login = login;
            userModel.Password = signedLogin;
            userModel.AuthenticationAlgorithm = authenticationAlgorithm;
            // Reuses the form login path with a fixed landing page, so signature logins share its
            // error handling and redirects.
            return this.Login(userModel, "/ObjectBrowser");
        }

        [HttpPost]
        public ActionResult Login(UserModel userModel, string returnUrl)
        {
            try
            {
                string text = userModel.Login;
                string password = userModel.Password;
                string authenticationAlgorithm = userModel.AuthenticationAlgorithm;
                // For MobileID the phone number replaces the login, and the password is not typed
                // by the user but derived from the operator choice.
                if (authenticationAlgorithm == "MobileID")
                {
                    text = userModel.PhoneNumber;
                    if (string.IsNullOrEmpty(text))
                    {
                        throw new Exception(Resource.NotPhoneNumberError);
                    }
                    string @operator = userModel.Operator;
                    // Needs 3+3+2+2 digits with optional brackets, dashes or spaces between
                    // groups, so any match is at least 10 characters long; the phone text
                    // therefore has at least 10 characters, which keeps Substring(4, 3) below in
                    // range.
                    string pattern = "\\(?\\d{3}\\)?-? *\\d{3}-? *-?\\d{2}-? *-?\\d{2}";
                    if (Regex.Matches(text, pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline).Count == 0)
                    {
                        throw new Exception(Resource.NotPhoneNumberError);
                    }
                    if (string.IsNullOrEmpty(@operator))
                    {
                        throw new Exception(Resource.CouldNotIdentifyMobileOperator);
                    }
                    // Operators "1", "2" and "3" pass straight through as the password; "0" means
                    // detect from the number; any other value leaves the typed password unchanged.
                    switch (@operator)
                    {
                        case "1":
                            password = "1";
                            break;
                        case "2":
                            password = "2";
                            break;
                        case "3":
                            password = "3";
                            break;
                        case "0":
                            {
                                // Takes the three characters at indexes 4 to 6; for example
                                // "abcd067xyz" gives "067", which maps to "1", and a prefix
                                // outside all three lists throws.
                                string a = text.Substring(4, 3);
                                if (string.Equals(a, "067") || string.Equals(a, "096") || string.Equals(a, "097") || string.Equals(a, "098") || string.Equals(a, "039") || string.Equals(a, "068"))
                                {
                                    password = "1";
                                }
                                else if (string.Equals(a, "050") || string.Equals(a, "066") || string.Equals(a, "095") || string.Equals(a, "099"))
                                {
                                    password = "2";
                                }
                                else
                                {
                                    if (!string.Equals(a, "063") && !string.Equals(a, "093") && !string.Equals(a, "073"))
                                    {
                                        throw new Exception(Resource.CouldNotIdentifyMobileOperator);
                                    }
                                    password = "3";
                                }
                                break;
                            }
                    }
                }
                // An empty login makes _DoConnect return null, so the helper below also returns
                // null and the form is shown again without an error message.
                base.SessionJalmeZo = _DoConnect(text, password, authenticationAlgorithm);
                ActionResult actionResult = this._ApplyDelegationAndRedirectToUrl(returnUrl);
                if (actionResult != null)
                {
                    return actionResult;
                }
            }
            catch (PasswordChangeRequestedException ex)
            {
                if (ex.PasswordChanger == null)
                {
                    // Without a changer there is nothing to continue with, so the exception
                    // propagates instead of being shown as a form error.
                    throw;
                }
                if (base.HttpContext.Session != null)
                {
                    base.HttpContext.Session["ReturnUrl"] = returnUrl;
                    base.HttpContext.Session["PasswordChanger"] = ex.PasswordChanger;
                    base.HttpContext.Session["UserModel"] = userModel;
                }
                return base.RedirectToAction("ChangePassword");
            }
            catch (Exception ex2)
            {
                base.ViewBag.ErrorMassage = ex2.Message;
            }
            // Reached on a general failure, with ErrorMassage set, or on a null connection; the
            // posted model is shown again.
            return base.View(userModel);
        }

        /// <summary>
        /// Switches the web user to act as another user; the target OID arrives as a string and is
        /// converted with the server's OID converter.
        /// </summary>
        public ActionResult ChangeDelegation(string userOID)
        {
            if (!(base.HttpContext.Session["JalmeZoSessionInternal"] is IJalmeZoSession))
            {
                return null;
            }
            if (base.HttpContext.Session == null)
            {
                return null;
            }
            DS.OID userOID2 = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(userOID);
            base.SessionJalmeZo.ActingUserOID.IsEquals(userOID2);
            return this._ApplyNewSessionAndRedirect(userOID2);
        }

        /// <summary>
        /// Builds the delegated session first, then replaces the current one. The current session
        /// is disposed only when it is itself a delegated session (ActAs differs from Acting), so
        /// the original login session kept under JalmeZoSessionInternal stays alive for further
        /// switches.
        /// </summary>
        private ActionResult _ApplyNewSessionAndRedirect(DS.OID userOID)
        {
            IJalmeZoSession jalmeZoSession = this._ApplyDelegation(userOID);
            base._DisposeSessionObjectsHolder();
            IJalmeZoSession sessionJalmeZo = base.SessionJalmeZo;
            if (sessionJalmeZo != null && !Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(sessionJalmeZo.ActAsUserOID, sessionJalmeZo.ActingUserOID))
            {
                Disposable.TryDisposeAndClear(ref sessionJalmeZo);
                base.SessionJalmeZo = null;
            }
            base.SessionJalmeZo = jalmeZoSession;
            return this._ApplyDelegationAndRedirectToUrl("/ObjectBrowser");
        }

        /// <summary>
        /// Reads the target user's properties while the stored original session acts as that user,
        /// then returns a new session whose connection string adds ActAsLogin; null means no stored
        /// session or no login value.
        /// </summary>
        private IJalmeZoSession _ApplyDelegation(DS.OID userOID)
        {
            IJalmeZoSession jalmeZoSession = base.HttpContext.Session["JalmeZoSessionInternal"] as IJalmeZoSession;
            if (jalmeZoSession == null)
            {
                return null;
            }
            // BeginActAs must be paired with EndActAs; the finally block below runs it on every
            // exit, including the early return and any exception.
            jalmeZoSession.AccessControlManager.RoleManager.BeginActAs(userOID);
            ActAsUserInfo actAsUserInfo = new ActAsUserInfo();
            string login = string.Empty;
            try
            {
                // Array order fixes the indexes used below: 0 login, 1 display name, 2 public
                // entry point, 3 private entry point.
                TPropertyTag[] properties = new TPropertyTag[4]
                {
                    PropertyTags.UserLogin,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    PropertyTags.UserEntryPoint,
                    PropertyTags.UserPrivateEntryPoint
                };
                ObjectProperty[] properties2 = jalmeZoSession.Session.ObjectDataManager.GetProperties(new DS.OID[1]
                {
                    userOID
                }, properties)[0];
                // A login value whose discriminator is 10 ends delegation with null; for the other
                // properties the same discriminator selects a fallback or leaves the field unset.
                if (properties2[0].Value.Discriminator == 10)
                {
                    return null;
                }
                // Merges onto the current web session's connection string, not the stored original
                // one, adding for example "ActAsLogin=user1".
                actAsUserInfo.ConnectionString = ConnectionString.Merge(base.SessionJalmeZo.ConnectionString, $"ActAsLogin={properties2[0].Value.GetstrVal()}");
                login = properties2[0].Value.GetstrVal();
                if (properties2[1].Value.Discriminator != 10)
                {
                    actAsUserInfo.DisplayName = properties2[1].Value.GetstrVal();
                }
                else
                {
                    // A user without a display name is shown by login.
                    actAsUserInfo.DisplayName = login;
                }
                if (properties2[2].Value.Discriminator != 10)
                {
                    actAsUserInfo.PublicFolderOID = properties2[2].Value.GetoidVal();
                }
                if (properties2[3].Value.Discriminator != 10)
                {
                    actAsUserInfo.PrivateFolderOID = properties2[3].Value.GetoidVal();
                }
            }
            finally
            {
                jalmeZoSession.AccessControlManager.RoleManager.EndActAs();
            }
            // The new session is labelled like "JalmeZo Server (user1)" and connects through the
            // merged connection string.
            return new JalmeZoSession($"{"JalmeZo Server"} ({login})", actAsUserInfo.ConnectionString, DefaultProfileResolver.Instance);
        }

        /// <summary>
        /// Returns null when no server session exists, letting callers fall back to their own view;
        /// otherwise it refreshes session entries and redirects.
        /// </summary>
        private ActionResult _ApplyDelegationAndRedirectToUrl(string returnUrl)
        {
            if (base.SessionJalmeZo == null)
            {
                return null;
            }
            this._SetWebSessionParameters(returnUrl);
            if (base.SessionJalmeZo != null)
            {
                return this._TryRedirectToUrl(returnUrl);
            }
            return base.RedirectToAction("Login");
        }

        /// <summary>
        /// Stores the original session and the delegation list only when the user may act as
        /// others; the current user OID and guest flag are written in every case.
        /// </summary>
        private void _SetWebSessionParameters(string returnUrl)
        {
            DS.OID[] usersCurrentUserCanActAs = base.SessionJalmeZo.Session.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs();
            if (usersCurrentUserCanActAs != null && usersCurrentUserCanActAs.Length != 0)
            {
                if (base.HttpContext.Session != null)
                {
                    base.HttpContext.Session["ReturnUrl"] = returnUrl;
                    base.HttpContext.Session["JalmeZoSessionInternal"] = base.SessionJalmeZo;
                    base.HttpContext.Session["DelegatedUsers"] = this._GetDelegatedUsers();
                }
            }
            else
            {
                base.HttpContext.Session["DelegatedUsers"] = null;
            }
            base.HttpContext.Session["CurrentUserOID"] = base.SessionJalmeZo.ActAsUserOID.ToStringRepresentation();
            base.HttpContext.Session["IsCurrentUserGuest"] = base.IsCurrentUserGuest;
        }

        /// <summary>
        /// Builds an OID-string to full-name map for the delegation choice. The dictionary is keyed
        /// with the OID comparer and seeded with the acting user's own OID, so that user can switch
        /// back. User infos are read for the key array in one call and paired by index.
        /// </summary>
        private Dictionary<string, string> _GetDelegatedUsers()
        {
            IJalmeZoSession jalmeZoSession = base.HttpContext.Session["JalmeZoSessionInternal"] as IJalmeZoSession;
            if (jalmeZoSession == null)
            {
                return null;
            }
            DS.OID[] usersCurrentUserCanActAs = jalmeZoSession.Session.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs();
            if (usersCurrentUserCanActAs == null || usersCurrentUserCanActAs.Length == 0)
            {
                return null;
            }
            Dictionary<DS.OID, object> dictionary = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance)
            {
                [jalmeZoSession.ActingUserOID] = null
            };
            Sets.FillDictionary(dictionary, usersCurrentUserCanActAs);
            DS.OID[] keyArray = Sets.GetKeyArray(dictionary);
            UserInfo[] userInfos = jalmeZoSession.AccessControlManager.UserManagment.GetUserInfos(keyArray);
            Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
            for (int i = 0; i < keyArray.Length; i++)
            {
                dictionary2[keyArray[i].ToStringRepresentation()] = userInfos[i].FullName;
            }
            return dictionary2;
        }

        /// <summary>
        /// Only local URLs are followed, so a crafted ReturnUrl cannot send the user to another
        /// site; null, empty or external URLs lead to Home.
        /// </summary>
        private ActionResult _TryRedirectToUrl(string returnUrl)
        {
            if (base.Url.IsLocalUrl(returnUrl))
            {
                return base.Redirect(returnUrl);
            }
            return base.RedirectToAction("Index", "Home");
        }

        /// <summary>
        /// Shows the change form only when the pending changer and user model from the failed login
        /// are both in the session; otherwise it behaves like a finished login.
        /// </summary>
        public ActionResult ChangePassword()
        {
            string text = base.HttpContext.Session["ReturnUrl"] as string;
            if (base.HttpContext.Session == null)
            {
                return this._ApplyDelegationAndRedirectToUrl(text);
            }
            if (!(base.HttpContext.Session["PasswordChanger"] is IPasswordChanger))
            {
                return this._ApplyDelegationAndRedirectToUrl(text);
            }
            if (!(base.HttpContext.Session["UserModel"] is UserModel))
            {
                return this._ApplyDelegationAndRedirectToUrl(text);
            }
            return base.View();
        }

        /// <summary>
        /// Validates the new password, hands it to the server's changer, then signs in again with
        /// it. The pending session entries are cleared only after that reconnect succeeds.
        /// </summary>
        [HttpPost]
        public ActionResult ChangePassword(ChangePasswordModel viewModel)
        {
            string returnUrl = base.HttpContext.Session["ReturnUrl"] as string;
            if (base.HttpContext.Session == null)
            {
                return this._ApplyDelegationAndRedirectToUrl(returnUrl);
            }
            IPasswordChanger passwordChanger = base.HttpContext.Session["PasswordChanger"] as IPasswordChanger;
            if (passwordChanger == null)
            {
                return this._ApplyDelegationAndRedirectToUrl(returnUrl);
            }
            UserModel userModel = base.HttpContext.Session["UserModel"] as UserModel;
            if (userModel == null)
            {
                return this._ApplyDelegationAndRedirectToUrl(returnUrl);
            }
            base.ViewBag.ErrorMassage = string.Empty;
            // Checks run in order: missing model, blank password, then an exact, case-sensitive
            // mismatch with the confirmation.
            if (viewModel == null)
            {
                return base.View(viewModel);
            }
            if (string.IsNullOrWhiteSpace(viewModel.NewPassword))
            {
                base.ViewBag.ErrorMassage = Resource.Required;
                return base.View(viewModel);
            }
            if (string.Compare(viewModel.NewPassword, viewModel.ConfirmPassword) != 0)
            {
                base.ViewBag.ErrorMassage = Resource.PasswordsMustMatch;
                return base.View(viewModel);
            }
            // The stored model now holds the new password, so the reconnect below uses it with the
            // original login and algorithm.
            userModel.Password = viewModel.NewPassword;
            try
            {
                _ChangePassword(passwordChanger, viewModel.NewPassword);
                try
                {
                    base.SessionJalmeZo = _DoConnect(userModel.Login, userModel.Password, userModel.AuthenticationAlgorithm);
                    if (base.SessionJalmeZo != null)
                    {
                        Disposable.TryDisposeAndClear(ref passwordChanger);
                        base.HttpContext.Session["PasswordChanger"] = null;
                        base.HttpContext.Session["UserModel"] = null;
                        return this._ApplyDelegationAndRedirectToUrl(returnUrl);
                    }
                }
                catch (Exception ex)
                {
                    base.ViewBag.ErrorMassage = ex.Message;
                    // A failed reconnect after a successful change sends the user back to the
                    // login page instead of this form.
                    return base.RedirectToAction("Login");
                }
            }
            catch (Exception ex2)
            {
                base.ViewBag.ErrorMassage = ex2.Message;
            }
            return base.View(viewModel);
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of the new password with the RSA public key supplied by the
        /// changer; fOAEP false selects PKCS#1 v1.5 padding, and the ciphertext is left on the
        /// changer for the server.
        /// </summary>
        private static void _ChangePassword(IPasswordChanger passwordChanger, string newPassword)
        {
            // RSA.Create with the changer's algorithm name must yield an RSACryptoServiceProvider,
            // or the cast throws and the caller reports the message.
            using (RSACryptoServiceProvider rSACryptoServiceProvider = (RSACryptoServiceProvider)RSA.Create(passwordChanger.ScramblingAlgorithmName))
            {
                rSACryptoServiceProvider.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                passwordChanger.ScrambledPassword = rSACryptoServiceProvider.Encrypt(Encoding.UTF8.GetBytes(newPassword), fOAEP: false);
            }
        }

        /// <summary>
        /// Compiles login, password, algorithm and server URL into a connection string and
        /// connects. Login and password are passed through the connection string's escape
        /// normalizer. A blank login returns null without connecting.
        /// </summary>
        private static IJalmeZoSession _DoConnect(string login, string password, string authenticationAlgorithm)
        {
            StringDictionary stringDictionary = new StringDictionary();
            stringDictionary["URL"] = _GetServerURL();
            stringDictionary["AuthenticationAlgorithm"] = authenticationAlgorithm;
            ISession session;
            string connectionString;
            if (authenticationAlgorithm == "Windows")
            {
                if (string.IsNullOrWhiteSpace(login))
                {
                    return null;
                }
                stringDictionary["Login"] = ConnectionString.EscapeSymbols.Normalize(login);
                stringDictionary["Password"] = ConnectionString.EscapeSymbols.Normalize(password);
                connectionString = ConnectionString.Compile(stringDictionary);
                // Connection string goes by ref; the value held after the call is what gets parsed
                // for the display name and stored in the session.
                session = (Connector.Connect2(ref connectionString) as ISession);
            }
            else
            {
                if (string.IsNullOrWhiteSpace(login))
                {
                    return null;
                }
                stringDictionary["Login"] = ConnectionString.EscapeSymbols.Normalize(login);
                stringDictionary["Password"] = ConnectionString.EscapeSymbols.Normalize(password);
                connectionString = ConnectionString.Compile(stringDictionary);
                try
                {
                    session = (Connector.Connect2(ref connectionString) as ISession);
                }
                catch (PasswordChangeRequestedException)
                {
                    throw;
                }
                catch (MobileIDException)
                {
                    throw;
                }
            }
            StringDictionary stringDictionary2 = ConnectionString.Parse(connectionString);
            string text = "JalmeZo Server";
            // Falls back to "JalmeZo Server" when no ServerDisplayName entry is present, giving
            // names like "JalmeZo Server (user1)".
            if (stringDictionary2.ContainsKey("ServerDisplayName"))
            {
                text = stringDictionary2["ServerDisplayName"];
            }
            string sessionDisplayName = $"{text} ({login})";
            // Static flag, so it applies to every session created in the process, not only this
            // one.
            Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession.DisableCategoriesCacheOnDisk = true;
            return new JalmeZoSession(session, sessionDisplayName, connectionString, DefaultProfileResolver.Instance);
        }

        private static string _GetServerURL()
        {
            string text = ConfigurationManager.AppSettings[JalmeZoServerMachineName];
            string text2 = ConfigurationManager.AppSettings[JalmeZoServerPort];
            // corbaloc address built from the two AppSettings values, e.g. host "srv" and port
            // "9000" give corbaloc::1.2@srv:9000/AccessRoot; missing settings leave empty host or
            // port.
            return $"corbaloc::1.2@{text}:{text2}/AccessRoot";
        }

        /// <summary>
        /// Writes four 30-day cookies for remember-me; with cookies disabled it writes none but
        /// still answers true.
        /// </summary>
        public ActionResult RememberMe(string login, string password, string authenticationAlgorithm, bool isCookieEnabled)
        {
            if (!isCookieEnabled)
            {
                return base.JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            TimeSpan ttl = TimeSpan.FromDays(30.0);
            this._SetPasswordToCookie(password);
            base.HttpContext.Response.Cookies.Add(this._CreateCookie(this._CookieLogin, login, ttl));
            base.HttpContext.Response.Cookies.Add(this._CreateCookie(this._CookieRememberMe, "1", ttl));
            base.HttpContext.Response.Cookies.Add(this._CreateCookie(this._CookieAuthenticationAlgorithm, authenticationAlgorithm, ttl));
            return base.JsonResult(true, JsonRequestBehavior.AllowGet);
        }

        public ActionResult SetPasswordToCookie(string newPassword, string confirmPassword, bool isCookieEnabled)
        {
            // Ordinal, case-sensitive comparison; a mismatch or disabled cookies skips the write
            // but the JSON answer is still true.
            if (string.Compare(newPassword, confirmPassword, StringComparison.Ordinal) != 0 || !isCookieEnabled)
            {
                return base.JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            this._SetPasswordToCookie(newPassword);
            return base.JsonResult(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Stores the prefixed hash, not the plain password; OnAuthorization later sends this
        /// cookie value as the password.
        /// </summary>
        private void _SetPasswordToCookie(string password)
        {
            string value = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.HashPasswordWithPrefix(password);
            TimeSpan ttl = TimeSpan.FromDays(30.0);
            HttpCookie tokenCookie = this._CreateCookie(this._CookieToken, value, ttl);
            // Only the token cookie is HttpOnly; the login, flag and algorithm cookies stay
            // readable by page scripts.
            tokenCookie.HttpOnly = true;
            base.HttpContext.Response.Cookies.Add(tokenCookie);
        }

        private HttpCookie _CreateCookie(string key, string value, TimeSpan ttl)
        {
            // Expiry uses local server time plus the given span, e.g. now plus 30 days.
            DateTime expires = DateTime.Now.Add(ttl);
            return new HttpCookie(key, value)
            {
                Expires = expires,
                Secure = base.HttpContext.Request.IsSecureConnection
            };
        }

        private void _DeleteCookiesInformation()
        {
            HttpCookie httpCookie = base.HttpContext.Request.Cookies[this._CookieRememberMe];
            // Cookies are cleared only when the remember-me flag cookie holds exactly "1".
            if (httpCookie != null && !(httpCookie.Value != "1"))
            {
                base.ClearCookie(this._CookieLogin);
                base.ClearCookie(this._CookieToken);
                base.ClearCookie(this._CookieRememberMe);
                base.ClearCookie(this._CookieAuthenticationAlgorithm);
            }
        }

        /// <summary>
        /// Runs before each action of this controller. Without a server session but with the
        /// remember-me flag set to "1", it reconnects from the login, token and algorithm cookies,
        /// and all three must be present.
        /// </summary>
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            HttpCookie httpCookie = base.HttpContext.Request.Cookies[this._CookieRememberMe];
            try
            {
                if (base.SessionJalmeZo == null && httpCookie != null && !(httpCookie.Value != "1"))
                {
                    HttpCookie httpCookie2 = base.HttpContext.Request.Cookies[this._CookieLogin];
                    HttpCookie httpCookie3 = base.HttpContext.Request.Cookies[this._CookieToken];
                    HttpCookie httpCookie4 = base.HttpContext.Request.Cookies[this._CookieAuthenticationAlgorithm];
                    if (httpCookie2 != null && httpCookie3 != null && httpCookie4 != null)
                    {
                        base.SessionJalmeZo = _DoConnect(httpCookie2.Value, httpCookie3.Value, httpCookie4.Value);
                        string returnUrl = string.Empty;
                        if (base.HttpContext.Session != null)
                        {
                            object obj = base.HttpContext.Session["ReturnUrl"];
                            if (obj != null)
                            {
                                returnUrl = (obj as string);
                            }
                        }
                        // Reuses a ReturnUrl left in the session, or an empty one, to refresh
                        // delegation data for the reconnected user.
                        this._SetWebSessionParameters(returnUrl);
                    }
                }
            }
            catch
            {
            }
            // The base check runs in every case, after any cookie login has set SessionJalmeZo.
            base.OnAuthorization(filterContext);
        }
    }
}
