/*
 * Verifies signatures out of process. Perform writes the signature IDs and a connection string for
 * the acting user into an XML file in a new temporary folder. It then starts the processor
 * executable from this assembly's folder with -signverify and that file, and reads one true or
 * false line per signature from its output. The connection string holds the user's login and
 * password, where the password is either decrypted and hashed or read as plain text, plus the URL
 * of a registered remoting channel. The temporary folder is removed whatever the outcome.
 */
using System;
using System.Collections.Specialized;
using System.IO;

using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.DigitalSignature.Processor;

using Dravodor.JalmeZo.ExternalModules.DigitalSignature.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Verify
{
    class StarterSignVerify
    {
        #region private fields

        /// <summary>
        /// _Session is the module's internal session, used for property reads and decryption;
        /// _SessionUser is the caller's session, used only to find its acting user.
        /// </summary>
        ISession _Session;
        ISession _SessionUser;

        #endregion

        #region public operations
        public StarterSignVerify(
            ISession session,
            ISession sessionUser
            )
        {
            _Session = session;
            _SessionUser = sessionUser;
        }

        /// <summary>
        /// Starts the main routine of the standalone worker app
        /// </summary>
        /// <returns>Verification result for each signature</returns>
        public bool[] Perform(
            DS.OID[] signatureOIDs,
            out string errorDescr
            )
        {
            // Null input and empty input both raise ArgumentNullException.
            if (signatureOIDs == null ||
                signatureOIDs.Length == 0)
            {
                throw new ArgumentNullException("signatureOIDs");
            }

            // Every entry starts as false, so each failure path below returns a full-length array
            // of false values.
            bool[] result = new bool[signatureOIDs.Length];

            errorDescr = null;

            string processorDir = DirHelper.GetProcessorExeFolder();
            // The folder is created before the try block, so the finally block runs only once the
            // folder exists.
            string tempDir = TempFolder.CreateTempFolder("Dravodor-On-Line", DirHelper.TEMP_PREFIX);
            try
            {
                string tempFile = Path.Combine(tempDir, "signverify.xml");
                SignVerifyInput recPack = new SignVerifyInput();

                recPack.OIDs = OID.ToStrings(signatureOIDs);

                // The processor connects as the caller's acting user, not as the module's internal
                // user.
                DS.OID userOID = _SessionUser.AccessControlManager.RoleManager.ActAsUserOID;
                recPack.ConnectionString = _GetConnectionString(userOID);

                recPack.Serialize(tempFile);
                string args = "-signverify \"" + tempFile + "\"";
                Starter starter = new Starter(processorDir, args);
                // A nonzero exit code returns all false, with the process's error lines joined by
                // newlines as errorDescr.
                if (starter.Start() != 0)
                {
                    errorDescr = string.Join(System.Environment.NewLine, starter.Errors);
                    return (result);
                }
                // When there are no output lines, all entries stay false and no error text is set.
                if (starter.Output.Count > 0)
                {
                    // A line count that differs from the input, for example 2 lines for 3 IDs, is
                    // traced and yields all false, since the lines cannot be matched to IDs.
                    if (starter.Output.Count != signatureOIDs.Length)
                    {
                        TraceSources.Main.Instance.TraceError(string.Format("Signature verification error:  starter.Output.Count:{0} != signatureOIDs.Length{1}",
                            starter.Output.Count,
                            signatureOIDs.Length));
                        return (result);
                    }
                    for(int i = 0;i < starter.Output.Count;i++)
                    {
                        bool res;
                        // Output line i answers signature i; a line that does not parse as True or
                        // False (case-insensitive) leaves that entry false.
                        if(bool.TryParse(starter.Output[i], out res))
                        {
                            result[i] = res;
                        }
                    }
                }
            }
            finally
            {
                TempFolder.RemoveTempFolder(tempDir, true);
            }
            return (result);
        }
        #endregion

        #region private methods

        private string _GetConnectionString(
            DS.OID userID
            )
        {
            IObjectDataManager objectDataManager = _Session.ObjectDataManager;
            // Reads the display name, login and binary password in that order; the code below
            // takes the login from index 1 and the password from index 2.
            DS.ObjectProperty[] props = objectDataManager.GetProperties(
                userID,
                new DS.TPropertyTag[]
                {
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
                    Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPasswordBinary
                });
            if (props == null)
            {
                throw new InvalidOperationException("Can't retrive user info");
            }
            StringDictionary sd = new StringDictionary();
            sd["AuthenticationAlgorithm"] = "JalmeZo";
            sd["URL"] = _GetUrl();
            sd["Login"] = props[1].Value.GetstrVal();
            // When the binary password is present, it is decrypted and hashed with the algorithm's
            // prefix. Otherwise the plain UserPassword property is read, and if it is absent the
            // method fails with InvalidOperationException.
            if (PropertyTag.Equals(props[2].PropertyTag, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPasswordBinary))
            {
                string pwd = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.HashPasswordWithPrefix(_Decrypt(props[2].Value.GetbinVal()));
                sd["Password"] = pwd;
            }
            else
            {
                DS.ObjectProperty[] pwdProps =
                    objectDataManager.GetProperties(userID, new DS.TPropertyTag[] {
                    Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPassword
                });
                if (pwdProps != null && PropertyTag.Equals(pwdProps[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPassword))
                {
                sd["Password"] = pwdProps[0].Value.GetstrVal();
                }
                else
                {
                    throw new InvalidOperationException("Can't retrive user info");
                }
            }
            // The dictionary is compiled into one connection string with AuthenticationAlgorithm,
            // URL, Login and Password entries.
            return (Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Compile(sd));
        }

        string _Decrypt(byte[] encryptedData)
        {
            // Decrypt is a non-public instance method, found by reflection on the manager's
            // runtime type; if the lookup returns null, the method throws with an instruction to
            // re-add the module as in-process.
            System.Reflection.MethodInfo method = _Session.AccessControlManager.GetType().GetMethod("Decrypt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (method == null)
            {
                throw new ApplicationException("Digital signature module must work as in-process. Remove it, and add again with Administrator tool.");
            }
            return (string)method.Invoke(_Session.AccessControlManager, new object[] { encryptedData });
        }

        static string _GetUrl()
        {
            string url = string.Empty;
            // The first receiving channel that returns a URL for AccessRoot is used; if none does,
            // the URL stays empty.
            foreach(System.Runtime.Remoting.Channels.IChannel channel in System.Runtime.Remoting.Channels.ChannelServices.RegisteredChannels)
            {
                System.Runtime.Remoting.Channels.IChannelReceiver recv = channel as System.Runtime.Remoting.Channels.IChannelReceiver;
                if(recv != null)
                {
                    string[] urls = recv.GetUrlsForUri("AccessRoot");
                    if(urls != null && urls.Length >= 1)
                    {
                        url = urls[0];
                        if(!url.StartsWith("iiop://"))
                            break;
                        url = url.Replace("iiop://", "corbaloc::1.2@");
                        break;
                    }
                }
            }
            return url;
        }
        #endregion

    }//end of class
}//edn of namespace
