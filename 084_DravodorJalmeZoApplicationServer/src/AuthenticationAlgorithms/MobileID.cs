using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms
{
    /// <summary>
    /// Authentication provider for mobile identity log-ins
    /// </summary>
    public class MobileID : IAlgorithm
    {
        /// <summary>
        /// Name of the algorithm
        /// </summary>
        public const String MOBILEID_ALG = "MobileID";

        /// <summary>
        /// Gets name of the algorithm. Should correspond to the value of attribute "Authentication" in connection string.
        /// </summary>
        public String Name
        {
            get { return MOBILEID_ALG; }
        }

        /// <summary>
        /// Gets value that indicates necessity of username in log-in credentials
        /// </summary>
        public CredentialUsage LoginUsage { get { return CredentialUsage.AlwaysUsed; } }

        /// <summary>
        /// Gets value that indicates necessity of password in log-in credentials
        /// </summary>
        public CredentialUsage PasswordUsage { get { return CredentialUsage.AlwaysUsed; } }

        /// <summary>
        /// Gets value that indicates whether the authentication algorithm provider is accepting interactive fabric user interface
        /// </summary>
        public Boolean UIAvailable { get { return true; } }

        /// <summary>
        /// Invokes IAccessRoot.Login to obtain IUserSession
        /// </summary>
        /// <param name="accessRoot">IAccessRoot to use to obtain IUserSession</param>
        /// <param name="parsedConnectionString">Connection string attibutes</param>
        /// <returns>obtained IUserSession</returns>
        public FD.IUserSession Connect(FD.IAccessRoot accessRoot, System.Collections.Specialized.StringDictionary parsedConnectionString)
        {
            /* _Identity */
            DSA.IContext identityContext = accessRoot.GetAuthenticationContext(Name);

            String login = parsedConnectionString["Login"];
            String password = parsedConnectionString["Password"];

            try
            {
                {
                    // Same first step as DigitalSignature: "login;password", with null parts sent
                    // as empty strings.
                    Object parameter = String.Format("{0};{1}", login, password);
                    DSA.IContext_package.Status result = identityContext._Step(ref parameter);
                    if (result != DSA.IContext_package.Status.asContinue)
                        throw new DSA.Failure();
                }

                {
                    Object parameter = String.Empty;
                    // A second step with empty input must answer asSuccess.
                    DSA.IContext_package.Status result = identityContext._Step(ref parameter);
                    if (result != DSA.IContext_package.Status.asSuccess)
                        throw new DSA.Failure();
                }

                FD.IUserSession userSession = (FD.IUserSession)identityContext.GetWorkingInterface();

                // The phone number and operator are stored in user settings only when the stub
                // implements ISession and the login holds the whole masked number.
                ISession session = userSession as ISession;
                if (session != null && login.Length > 16)
                {
                    Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData userSettings;
                    // Missing or unreadable settings are replaced by new initialized ones, so the
                    // phone number is still stored.
                    try
                    {
                        using (var stream = IO.StreamAccessOptimizer.WrapStream(session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.Read)))
                            userSettings = Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.LoadFromStream(stream);
                    }
                    catch
                    {
                        userSettings = new Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData();
                        userSettings.Initialize();
                    }

                    // The password is read as the operator code; a non-numeric password gives 0.
                    var mno = 0;
                    Int32.TryParse(password, out mno);
                    // Takes nine characters from login positions 5, 6, 8, 9, 10, 12, 13, 15 and
                    // 16; a shorter login stores nothing and the session is still returned.
                    // Example: xxxxx12-345-67-89 gives +380123456789.
                    var phoneNo = string.Format("+380{0}{1}{2}{3}{4}{5}{6}{7}{8}", login[5], login[6], login[8], login[9], login[10], login[12], login[13], login[15], login[16]);

                    userSettings.DigitalSignature.PhoneNumber = phoneNo;
                    userSettings.DigitalSignature.MobileOperator = mno;

                    // A failed write is swallowed; the login still succeeds.
                    try
                    {
                        using (var stream = IO.StreamAccessOptimizer.WrapStream(session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.ReadAndWrite)))
                        {
                            Dravodor.JalmeZo.ApplicationServer.UserSettings.UserSettingsData.SaveToStream(userSettings, stream);
                            // Cuts the stream at the written end so bytes left from longer earlier
                            // settings are dropped.
                            stream.SetLength(stream.Position);
                        }
                    }
                    catch { }

                }

                return userSession;
            }
            finally
            {
                try
                {
                    // Destroy errors are swallowed so they replace neither the returned session
                    // nor the original exception.
                    identityContext.Destroy();
                }
                catch { }
            }
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="parsedConnectionString">Connection string attributes collection.</param>
        public void HideCredentials(System.Collections.Specialized.StringDictionary parsedConnectionString)
        {
        }
    }
}
