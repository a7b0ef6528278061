/*
 * Exposes document registration operations to a remote client. Each public method opens an
 * ExecutionTimeTrace scope and passes the call to the Controller, with the session holder and
 * usually the acting user. Methods that take document OIDs first pass them through
 * _ValidateCategories. That check rejects the whole batch if any document is missing from the
 * database; otherwise it keeps only the documents in the Document category, in their original
 * order. The lease override keeps the remoted object alive for long client sessions.
 * CreateDefaultScript creates a script object and attaches the embedded Script.cs resource to it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using FD;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.TemplateLibrary;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    internal class Manager : DisposableMarshalByRefObject, IRegistrationManager
	{
		#region Constructor/Destructor
		/// <summary>
		/// Both fields are cleared by Dispose, after which the methods can no longer reach the
		/// session or the controller.
		/// </summary>
		SessionHolder _SSH;
		Controller _Controller;

		/// <summary>
		/// Initializes a new instance of the <see cref="Manager"/> class.
		/// </summary>
		/// <param name="userSession">The user session.</param>
		public Manager(Controller controller, IUserSession userSession)
		{
            // The session must implement ISession; anything else throws ArgumentException.
            ISession session = userSession as ISession;
            if (session == null)
                throw new ArgumentException("userSession");

			_SSH = new SessionHolder(session);
            _Controller = controller;
		}

		/// <summary>
		/// Disposes the specified disposing flag.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> [disposing].</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				_SSH = null;
                _Controller = null;
			}
		}

		/// <summary>
		/// Init microsoft's lease life time service
		/// </summary>
		/// <returns></returns>
		public override object InitializeLifetimeService()
		{
			System.Runtime.Remoting.Lifetime.ILease lease;
			lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
			// Lease times can be set only while the lease is still in its initial state, so later
			// calls return it unchanged.
			if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
			{
				// чтобы рокси жили 2 часа для работы клиента прованника
                lease.InitialLeaseTime = TimeSpan.FromHours(2);
				// Sponsors get two minutes to answer before the lease expires, and each remote
				// call extends the remaining lease time to at least eight hours.
				lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);
				lease.RenewOnCallTime = TimeSpan.FromHours(8);
			}
			return lease;
		}

		#region IRegistrationManager
		public int GetNewRegistrationInfo(OID categoryOID, bool lockNumerator)
		{
			using (new ExecutionTimeTrace("Registration.Manager.GetNewRegistrationInfo"))
			{
				return _Controller.GetNewRegistrationInfo(_SSH, _SSH.ActAsUserOID, categoryOID, lockNumerator);
			}
		}

		public int GetNewRegistrationInfoEx(OID categoryOID, OID documentOID, bool lockNumerator, out string formattedRegNumber)
		{
			using (new ExecutionTimeTrace("Registration.Manager.GetNewRegistrationInfoEx"))
			{
                formattedRegNumber = string.Empty;
                // The new number is obtained first and then passed as text to TryFormat along with
                // the document and category. The formatted string comes back through the out
                // parameter, while the integer is returned.
                int registrationNumber = _Controller.GetNewRegistrationInfo(_SSH, _SSH.ActAsUserOID, categoryOID, lockNumerator); 
                _Controller.TryFormat(_SSH.ActAsUserOID, documentOID, categoryOID, registrationNumber.ToString(), out formattedRegNumber);
                return registrationNumber;
			}
		}

		public void UnlockNumerator(OID categoryOID, bool incrementNumerator)
		{
			using (new ExecutionTimeTrace("Registration.Manager.UnlockNumerator"))
			{
				_Controller.UnlockNumerator(_SSH, _SSH.ActAsUserOID, categoryOID, incrementNumerator);
			}
		}
		#endregion
		#endregion

		#region private members	
        /// <summary>	
        /// метод регистрации Документов	
        /// </summary>
        /// <param name="docOIDs">Массив OID регистрируемых документов</param>
        /// <param name="regInfos">Массив информации для регистрации</param>
        public void RegisterDocuments(OID[] docOIDs, RegistrationInfo[] regInfos)
        {
			using (new ExecutionTimeTrace("Registration.Manager.RegisterDocuments"))
			{
                // Both arrays must be non-null and of equal length, because regInfos[i] belongs to
                // docOIDs[i].
                if (docOIDs == null)
                    throw new ArgumentNullException("docOIDs");
                if (regInfos == null)
                    throw new ArgumentNullException("regInfos");
                if (docOIDs.Length != regInfos.Length)
                    throw new ArgumentException("docOIDs.Length != regInfos.Length"); 

                // Documents that are not in the Document category are dropped, together with
                // their registration infos.
                OID[] availableDocOIDs = _ValidateCategories(docOIDs);
                // A null result means at least one document does not exist, so nothing is
                // registered.
                if (availableDocOIDs == null || availableDocOIDs.Length == 0)
                    return;

                List<RegistrationInfo> availableRegInfos = new List<RegistrationInfo>();
                // _ValidateCategories keeps the surviving OIDs in input order, so one forward walk
                // pairs each with its info. Example: docOIDs A, B, C with only A and C available:
                // i=0 matches A and adds info 0, i=1 skips B, i=2 matches C and adds info 2.
                for (int i = 0, j = 0; i < docOIDs.Length && j < availableDocOIDs.Length; i++)
                {
                    if (object.Equals(docOIDs[i], availableDocOIDs[j]))
                    {
                        availableRegInfos.Add(regInfos[i]);
                        j++;
                    }
                }

                _Controller.RegisterDocument(_SSH, _SSH.ActAsUserOID, availableDocOIDs, availableRegInfos.ToArray());
			}
        }

        /// <summary>	
        /// метод регистрации Документов	
        /// </summary>
        /// <param name="docOIDs">Массив OID регистрируемых документов</param>
        public RegistrationInfo[] RegisterDocuments(params OID[] docOIDs)
        {
			using (new ExecutionTimeTrace("Registration.Manager.RegisterDocuments"))
			{
				if (docOIDs == null)
					throw new ArgumentNullException("docOIDs");

                // Returns null rather than an empty array when nothing can be registered.
                OID[] availableDocOIDs = _ValidateCategories(docOIDs);
                if (availableDocOIDs == null || availableDocOIDs.Length == 0)
                    return null;

                return _Controller.RegisterDocument(_SSH, _SSH.ActAsUserOID, availableDocOIDs);
			}
        }

        public RegistrationInfo[] GetDocumentRegistrationInfo(OID[] docOIDs, RegistrationInfoFields[] fields)
        {
			using (new ExecutionTimeTrace("Registration.Manager.GetDocumentRegistrationInfo"))
			{
                if (docOIDs == null)
                    throw new ArgumentNullException("docOIDs");

                // The validation only decides whether to continue; the controller receives the
                // original docOIDs array, not the filtered one.
                OID[] availableDocOIDs = _ValidateCategories(docOIDs);
                if (availableDocOIDs == null || availableDocOIDs.Length == 0)
                    return null;
                return _Controller.GetDocumentRegistrationInfo(_SSH, docOIDs, fields);
			}
        }

        public void ChangeDocumentRegistration(OID[] docOIDs, RegistrationInfo[] regInfos)
        {
			using (new ExecutionTimeTrace("Registration.Manager.ChangeDocumentRegistration"))
			{
                // Arguments are passed on unchanged, with no null or category checks here.
                _Controller.ChangeDocumentRegistration(_SSH, _SSH.ActAsUserOID, docOIDs, regInfos);
			}
        }

        public OID[] GetRegisteredDocuments(OID categoryOID, string regNumber, DateTime regDate)
        {
            // These checks run before the trace scope opens. An empty category, an empty number or
            // DateTime.MinValue as the date each count as missing and throw ArgumentNullException.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(categoryOID))
                throw new ArgumentNullException("categoryOID");
            if (String.IsNullOrEmpty(regNumber))
                throw new ArgumentNullException("regNumber");
            if (regDate == DateTime.MinValue)
                throw new ArgumentNullException("regDate");

            using (new ExecutionTimeTrace("Registration.Manager.GetRegisteredDocuments"))
            {
                return _Controller.GetRegisteredDocuments(_SSH, categoryOID, regNumber, regDate);
            }
        }
        public OID[] CheckRegNumberInSpecifiedFolder(OID categoryOID, OID folderOID, string regNumber, DateTime regDate)
        {
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(categoryOID))
                throw new ArgumentNullException("categoryOID");
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(folderOID))
                throw new ArgumentNullException("folderOID");
            if (String.IsNullOrEmpty(regNumber))
                throw new ArgumentNullException("regNumber");
            if (regDate == DateTime.MinValue)
                throw new ArgumentNullException("regDate");

            using (new ExecutionTimeTrace("Registration.Manager.GetRegisteredDocuments"))
            {
                // The folder OID goes last in the controller's argument list.
                return _Controller.CheckRegNumberInSpecifiedFolder(_SSH, categoryOID, regNumber, regDate, folderOID);
            }
        }
        private OID[] _ValidateCategories(OID[] docOIDs)
        {
            //Проверка существования документов в базе
            bool[] existance = _SSH.ObjectDataManager.GetExistance(docOIDs);
            // Any document that does not exist is traced and makes the whole call return null, so
            // the category check only ever sees existing documents.
            for (int i = 0; i < existance.Length; i++)
            {
                if (!existance[i])
                {
                    ExternalModules.BusinessLogic.TraceSources.Registration.Instance.TraceError(string.Format(Resources.DocIsntExist, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(docOIDs[i])));
                    return null;
                }
            }
            //Проверка принадлежности категории
            bool[] areDocs = _SSH.CategoryManager.AreObjectsBelongToCategory(docOIDs, Schema.Document.Category.OID, true);
            // The category result is indexed like docOIDs. Documents outside the Document category
            // are traced and left out, and the rest are kept in order.
            List<OID> availableDocOIDs = new List<OID>();
            for (int i = 0; i < docOIDs.Length; i++)
            {
                if (!areDocs[i])
                {
                    ExternalModules.BusinessLogic.TraceSources.Registration.Instance.TraceError(string.Format(Resources.ObjectForRegistartionIsntDocument, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(docOIDs[i])));
                }
                else
                {
                    availableDocOIDs.Add(docOIDs[i]);
                }
            }

            return availableDocOIDs.ToArray();
        }
		#endregion

        public OID CreateDefaultScript(string nameScript)
        {
            OID objOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            // Creates the script object in the scripts dictionary with the given display name and
            // the script category. Its OID is returned and becomes the parent of the attachment
            // created below.
            objOID = _SSH.Session.ObjectDataManager.CreateObject(
                            Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema.Dictionary.Object.OID,
                            Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema.Dictionary.Attributes.Scripts.Tag,
                            new ObjectProperty[] {
                                                ObjectPropertyBuilder.Create(nameScript, PropertyTags.DisplayName),
                                                ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema.Script.Category.OID, PropertyTags.ObjectCategoryOID)                                                
                                            }
                                          );
            // The name must match the embedded resource exactly. GetManifestResourceStream returns
            // null for an unknown name, and StreamReader then throws ArgumentNullException.
            byte[] scriptData = _GetScriptData(@"Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script.Script.cs");
            ObjectProperty[] props = _CretaeFileScriptObjectProps(_ScriptFileName, scriptData);
            // Adds the script file as an attachment object under the new object's
            // PR_MESSAGE_ATTACHMENTS.
            _SSH.Session.ObjectDataManager.CreateObject(objOID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, props);

            return objOID;
        }

        private byte[] _GetScriptData(string fileName)
        {
            string scriptStr = string.Empty;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName)))
            {
                scriptStr = reader.ReadToEnd();
            }
            // The text is re-encoded as UTF-8 bytes; Encoding.UTF8.GetBytes writes no byte-order
            // mark.
            return System.Text.Encoding.UTF8.GetBytes(scriptStr);
        }
        private ObjectProperty[] _CretaeFileScriptObjectProps(string fileName, byte[] body)
        {
            List<ObjectProperty> list = new List<ObjectProperty>();
            // The attachment gets the attachment category, the name properties, attach method 1,
            // the file bytes, and a HiddenTag value.
            list.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.CategoryOID, PropertyTags.ObjectCategoryOID));
            list.AddRange(_CreateAttachmentNameProps(fileName, @".cs"));
            list.Add(ObjectPropertyBuilder.Create(1, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD));
            list.Add(ObjectPropertyBuilder.Create(body, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN));
            // The HiddenTag value is the session's UTC time converted to local time plus 20
            // seconds.
            list.Add(ObjectPropertyBuilder.Create(_SSH.Session.UTCTime.ToLocalTime().AddSeconds(20), HiddenTag));
            return list.ToArray();
        }
        private ObjectProperty[] _CreateAttachmentNameProps(string fileName, string extension2)
        {
            // The same file name fills the display name, long and short file name, and long path
            // name; the extension is set separately.
            return (new List<ObjectProperty>
                                           { 
                                            /*0*/ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName), 
                                            /*1*/ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME),
                                            /*2*/ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME),
                                            /*3*/ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_PATHNAME),
                                            /*4*/ObjectPropertyBuilder.Create(extension2,  Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_EXTENSION)
                                           }).ToArray();
        }
        private static readonly TPropertyTag HiddenTag = PropertyTag.FromString("0x16660040");
        private static readonly string _ScriptFileName = @"Script.cs";
	}
}
