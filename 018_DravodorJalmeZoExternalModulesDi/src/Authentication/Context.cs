/*
 * Authenticates a user from a signed login over two calls to _Step, then hands out a working
 * interface for that user. The first call only splits the client's text into a login and a
 * signature and stores them. The second call passes both to StarterAuth, which checks them in an
 * external processor program and returns a certificate serial number. That serial must match a
 * certificate stored under the user whose login equals the given one, and only then is the user's
 * OID kept. GetWorkingInterface works only after that point.
 */
using System;
using FDI = Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Ch.Elca.Iiop.Idl;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using System.Security.Cryptography;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using Dravodor.JalmeZo.DigitalSignature.Processor;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Authentication
{
	/// <summary>
	/// Клиент-серверная реализация реализация контекста аутентификации при помощи подписей.
	/// </summary>
	internal class Context : ApplicationServer.Implementation.XInterface, DSA.IContext
	{

		/// <summary>
		/// Provides the administrative session used for the user and certificate lookups, and
		/// creates the working interface.
		/// </summary>
		private readonly FDI.IServerAlgorithmSite _ServerSite;

		/// <summary>
		/// Set only when step 1 succeeds; until then it stays empty, which makes
		/// GetWorkingInterface throw.
		/// </summary>
		private DS.OID _UserID;

		/// <summary>
		/// Is 0 before the first call and 1 after it; any other value yields asFailure.
		/// </summary>
		private int _StepNumber;

		private string _Login;
		/// <summary>
		/// Signature text from step 0, already with every '*' turned into '='.
		/// </summary>
		private string _LoginSignature;

		public Context(FDI.IServerAlgorithmSite serverSite)
		{
			_ServerSite = serverSite ?? throw new ArgumentNullException("serverSite");
		}

		public MarshalByRefObject GetWorkingInterface()
		{
			// Blocks access until authentication has succeeded.
			if (_UserID.IsEmptyOrUnspecified())
			{
				throw new DSA.Failure();
			}
			return _ServerSite.CreateWorkingInterface(_UserID);
		}

		public DSA.IContext_package.Status _Step([ObjectIdlType(IdlTypeObject.Any)]ref object data)
		{
			try
			{
				switch (_StepNumber)
				{

					// Expects text of the form login;signature. The counter advances before any
					// check, so a rejected first call still moves the context to step 1.
					case 0:
						{
							_StepNumber = 1;
							string text = null;
							if (data != null)
							{
								text = data as string;
							}
							if (string.IsNullOrWhiteSpace(text))
							{
								return DSA.IContext_package.Status.asFailure;
							}
							var strs = text.Split(';');
							// Exactly two parts are required: 'user1;AbC*' gives login 'user1' and
							// signature 'AbC='. A login or signature containing ';' yields more
							// parts and fails.
							if (strs == null || strs.Length != 2)
							{
								return DSA.IContext_package.Status.asFailure;
							}

							_Login = strs[0];
							_LoginSignature = strs[1].Replace('*', '=');
							return DSA.IContext_package.Status.asContinue;

						}
					case 1:
						{
							StarterAuth starter = new StarterAuth();
							string errorDescr, certSerialNumber;
							// A failed external check and a missing serial number are thrown, not
							// returned as asFailure, so they also reach the trace in the catch
							// block.
							if (!starter.Perform(_Login, _LoginSignature, out errorDescr, out certSerialNumber))
							{
								throw new OM.DigitalSignature.DigitalSignatureException(errorDescr);
							}

							if (string.IsNullOrEmpty(certSerialNumber))
							{
								throw new OM.DigitalSignature.DigitalSignatureException("Unable to get certificate serial number");
							}

							//Производим поиск по заданным критериям
							var userLoginRestr = new PropertyRestrictionHelper(PropertyTags.UserLogin, _Login, DS.relopEQ.ConstVal);
							var rest = new TableRestrictionHelper(DS.resAND.ConstVal, userLoginRestr);


							// Finds users by exact login among the children of the actors
							// dictionary; if several match, only the first is used below.
							DS.OID[] users = _ServerSite.AdministrativeSession.ObjectDataManager.GetChildren(new DS.OID[] { ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
								new DS.TPropertyTag[] { PropertyTags.UserContainer },
								rest
								);

							//Проверяем наличие пользователя
							if (users == null || users.Length == 0)
							{
								throw new OM.DigitalSignature.DigitalSignatureException(string.Format(Resource.NoUserFoundErrorMessage, _Login));
							}
							//Получаем категорию сертификатов пользователей
							var userCategoryRestr = new PropertyRestrictionHelper(OM.Schema.PropertyTags.ObjectCategoryOID, Certificate.Category.ID, DS.relopEQ.ConstVal);
							var restUC = new TableRestrictionHelper(DS.resAND.ConstVal, userCategoryRestr);

							// Children of the matched user that are in the certificate category;
							// each one is read as a holder of one certificate body.
							DS.OID[] userCertificatesFolders = _ServerSite.AdministrativeSession.ObjectDataManager.GetChildren(new DS.OID[] { users[0] },
								new DS.TPropertyTag[] { PropertyTags.CertificatesContainer },
								restUC);


							if (userCertificatesFolders == null || userCertificatesFolders.Length == 0)
							{
								throw new OM.DigitalSignature.DigitalSignatureException(string.Format(Resource.NotHaveUserCertificateErrorMessage, _Login));
							}

							//now get actual certificates
							var userCertificates = _ServerSite.AdministrativeSession.ObjectDataManager.GetProperties(userCertificatesFolders, Certificate.Attributes.BodyOfSignatureCertificate.Tag);

							//Есть ли такой сертификат?
							if (userCertificates == null || userCertificates.Length != userCertificatesFolders.Length)
							{
								throw new OM.DigitalSignature.DigitalSignatureException(string.Format(Resource.NotHaveUserCertificateErrorMessage, _Login));
							}



							bool isFind = false;
							// A row without the certificate body, or a body that cannot be parsed,
							// is skipped. The loop stops at the first SerialNumber equal to the
							// processor's serial, compared with string.CompareTo.
							for (int i = 0; i < userCertificatesFolders.Length; i++)
							{
								//there is no way the ordering of folders and certificates changed, so rely on it
								if (userCertificates[i][0].PropertyTag.IsEquals(Certificate.Attributes.BodyOfSignatureCertificate.Tag))
								{
									byte[] certBytes = userCertificates[i][0].Value.GetbinVal();
									string retrievedSerialNumber = string.Empty;
									try
									{
										var x = new X509Certificate2(certBytes);
										retrievedSerialNumber = x.SerialNumber;
										if (certSerialNumber.CompareTo(retrievedSerialNumber) == 0)
										{
											isFind = true;
											break;
										}
									}
									catch (Exception)
									{

									}
								}

							}

							if (!isFind)
							{
								throw new OM.DigitalSignature.DigitalSignatureException(string.Format(Resource.NotMatchCertificatesErrorMessage, _Login));
							}

							// The first matched user is the one authenticated.
							_UserID = users[0];
							return DSA.IContext_package.Status.asSuccess;

						}
					default:
						{
							return DSA.IContext_package.Status.asFailure;
						}
				}

			}

			catch (Exception e)
			{
				// Logs the full exception text, then rethrows it with throw so the original stack
				// is kept.
				TraceSources.Main.Instance.TraceError(e.ToString());
				throw;
			}
		}
	}

	/// <summary>
	/// Runs the signature check in a separate processor program and reads its result.
	/// </summary>
	internal class StarterAuth
	{

		public StarterAuth()
		{
		}

		/// <summary>
		/// When the processor exits with a non-zero code, returns false with its error lines joined
		/// by newlines. On exit code 0 returns true, with the serial number taken from the first
		/// output line, or null if there is no output.
		/// </summary>
		public bool Perform(string login, string loginSignature, out string errorDescr, out string certSerialNumber)
		{
			errorDescr = null;
			certSerialNumber = null;

			string pe_path = DirHelper.GetProcessorExeFolder();
			// The login and signature reach the processor through a file in a new temp folder,
			// which the finally block removes whether or not the run succeeds.
			string temp_folder = TempFolder.CreateTempFolder("Dravodor-On-Line", "DIGITAL_SIGN");
			try
			{
				var a_f = Path.Combine(temp_folder, "auth.xml");

				var la = new LoginWithSignature() { Login = login, Signature = loginSignature };
				la.Serialize(a_f);
				// The path is quoted so that a temp folder containing spaces stays a single
				// argument.
				var args = "-authfile \"" + a_f + "\"";

				var s = new Starter(pe_path, args);
				int execStatus = s.Start();

				if (execStatus != 0)
				{
					errorDescr = string.Join(Environment.NewLine, s.Errors);
					return false;
				}

				if (s.Output.Count > 0)
				{
					certSerialNumber = s.Output[0];
				}
				return true;
			}
			finally
			{
				TempFolder.RemoveTempFolder(temp_folder, true);
			}


		}
	}
}
