/*
 * Signs a document through a remote Mobile ID signing service and saves the resulting signatures
 * on the objects being signed. SignObjectWithMobileID works out the operator code (ksp) and stores
 * the phone number and code in the user settings. It then reads the service URL and poll count
 * from the library object and, for each piece of sign data, sends a SHA-256 hash with
 * initializeSignHash. Next it polls getSignHashResult until a signature arrives and writes that
 * signature back. SendMSSRequest carries every exchange as a JSON POST, sharing one cookie
 * container across calls.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.DigitalSignature.Sign;
using Dravodor.JalmeZo.ExternalModules.MobileID.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DigitalSignature.Helpers;
using JalmeZo.Web.DigitalSignature.Models.DigitalSignature.Verify;
using JalmeZo.Web.Extenders;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Mvc;

namespace JalmeZo.Web.DigitalSignature.Controllers
{
	/// <summary>
	/// Mobil ID Controller
	/// </summary>
	[Authorize]
	public class MobileIDController : ApplicationController
	{
		/// <summary>
		/// Outstanding Transaction HTTP status code (504)
		/// </summary>
		protected const int MSS_RESPONSE_STATUS_CODE_OUSTANDING_TRANSACTION = 504;

		/// <summary>
		/// Command for mss server
		/// </summary>
		private class RequestCommand
		{
			public string command;
			public Dictionary<string, object> parameters;
		}

		/// <summary>
		/// Command Types
		/// </summary>
		protected enum Command
		{
			/// <summary>
			/// The member name, through ToString, is sent as the command string, so each name must
			/// match a command the service accepts.
			/// </summary>
			initializeSignHash,
			getSignHashResult
		}

		/// <summary>
		/// Delay in milliseconds that Thread.Sleep waits before every result poll.
		/// </summary>
		public int GetResultTimeout = 5000;

		/// <summary>
		/// Every HttpClient built in SendMSSRequest uses this container, so cookies set by
		/// initializeSignHash are sent with the later polls from the same controller instance.
		/// </summary>
		protected CookieContainer _CookieContainer = new CookieContainer();

		/// <summary>
		/// Returns the phone number dialog as a partial view, with the session and web client
		/// settings passed through ViewBag.
		/// </summary>
		public ActionResult CreateDialogInputPnoneNumber(string documentOID)
		{
			ViewBag.JalmeZoSession = SessionJalmeZo;
			ViewBag.WebClientSettings = WebClientSettings;
			return PartialView("~/Views/DigitalSignature/Dialog/_InputPhoneNumber.cshtml");
		}

		/// <summary>
		/// Sign Document object with Mobile ID
		/// </summary>
		/// <param name="documentOID">Document OID</param>
		/// <param name="phoneNumber">Phone Number</param>
		/// <param name="mobileOperator">Mobile operator (0 - detect by phone number, 1, 2, 3 - operator code)</param>
		/// <returns>Result state (JSON)</returns>
		public ActionResult SignObjectWithMobileID(string documentOID, string phoneNumber, string mobileOperator)
		{
			if (string.IsNullOrWhiteSpace(documentOID)) return JsonResult(false);

			// Signing goes ahead only if the module registered as "MobileID" reports the Started
			// status.
			if (SessionJalmeZo.ExternalModuleManager.GetExternalModuleByName("MobileID").Status != Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation.StatusEnum.Started)
				return JsonError(false, Models.DigitalSignature.Verify.Resource.MobileIDModuleNotStarted);


			if (string.IsNullOrEmpty(phoneNumber))
				return JsonError(false, Resource.NotPhoneNumberError);

			int ksp = 0;

			// Any value other than "0" to "3" leaves ksp at 0 and still goes on to signing.
			switch (mobileOperator)
			{
				case "0":
					// Takes the three characters at index 3 to 5. For example, "380671234567"
					// gives "067", which maps to ksp 1. A number shorter than six characters gives
					// an empty code and ends with the operator error.
					string phoneOperatorCode = phoneNumber.Length >= 6 ? phoneNumber.Substring(3, 3) : string.Empty;
					switch (phoneOperatorCode)
					{
						case "067":
						case "096":
						case "097":
						case "098":
						case "039":
						case "068":
							ksp = 1;
							break;
						case "050":
						case "066":
						case "095":
						case "099":
							ksp = 2;
							break;
						case "063":
						case "093":
						case "073":
							ksp = 3;
							break;
						default:
							return JsonError(false, Resource.CouldNotIdentifyMobileOperator);
					}
					break;
				case "1":
					ksp = 1;
					break;
				case "2":
					ksp = 2;
					break;
				case "3":
					ksp = 3;
					break;
			}

			UserSettingsData userSettingsData;
			try
			{
				using (Stream str = SessionJalmeZo.Session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.Read).WrapStream())
					userSettingsData = UserSettingsData.LoadFromStream(str);
			}
			catch
			{
				userSettingsData = new UserSettingsData();
				userSettingsData.Initialize();
			}

			#region Save phone number and operator code to user settings

			try
			{
				userSettingsData.DigitalSignature.PhoneNumber = phoneNumber;
				userSettingsData.DigitalSignature.MobileOperator = ksp;

				using (Stream str = SessionJalmeZo.Session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.ReadAndWrite).WrapStream())
				{
					UserSettingsData.SaveToStream(userSettingsData, str);
					// Truncates the stream at the end of what was just written, so no leftover
					// bytes from longer earlier settings remain.
					str.SetLength(str.Position);
				}
			}
			catch { }

			#endregion

			
			string requestUri = string.Empty;

			#region Get service address param

			var vals = SessionJalmeZo.Session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID,
				Library.Attributes.SigningServerUrl.Tag,
				Library.Attributes.NumberServerPollingCalls.Tag
				);

			// Each value is used only if the property at its position carries the expected tag;
			// otherwise the URL stays empty and the poll count stays 25.
			if (vals != null && vals.Length > 0 && vals[0].PropertyTag.IsEquals(Library.Attributes.SigningServerUrl.Tag))
				requestUri = vals[0].Value.GetstrVal();

			
			int NumberServerPollingCalls = 25;

			if (vals != null && vals.Length > 1 && vals[1].PropertyTag.IsEquals(Library.Attributes.NumberServerPollingCalls.Tag))
				NumberServerPollingCalls = vals[1].Value.GetlVal();

			// A stored count of 0 is treated as unset. A negative count skips polling entirely and
			// ends with the timeout message.
			if (NumberServerPollingCalls == 0)
				NumberServerPollingCalls = 25;

			#endregion

			if (string.IsNullOrEmpty((requestUri))) return JsonError(false, Resource.SigningServerUrlNotSpecifiedError);
			try
			{
				WebManager webMgr = new WebManager(SessionJalmeZo);

				SignData[] signData = null;
				OID signatureType;

				using (IObjectHolder ohObject = SessionJalmeZo.OpenObject(documentOID.ToOID()))
				{
					signatureType = new SignatureType(SessionJalmeZo).GetAssociatedSignatureType(ohObject.CategoryId);

					signData = webMgr.GetSignData(ohObject, signatureType);
				}

				if (signData != null && signData.Length > 0)
					for (int i = 0; i < signData.Length; i++)
					{
						// The service receives only the Base64 SHA-256 digest of the data, never
						// the data itself.
						var dataBase64 = Convert.ToBase64String(SHA256.Create().ComputeHash(signData[i].Data));
						
						Dictionary<string, object> parms = new Dictionary<string, object>
						{
							{"appendCert", true},
							{"hash", dataBase64},
							{"keyId", 0},
							{"ksp", ksp},
							{"signAlgo", 3},
							{"userId", phoneNumber}
						};

						dynamic response = null;
						try
						{
							response = SendMSSRequest(Command.initializeSignHash, parms, requestUri);
						}
						catch (Exception ex)
						{
							return JsonError(false, ex);
						}
						// The service is expected to return a transactionId in data; if it
						// doesn't, its error message is returned to the client.
						if (response.data == null || response.data.transactionId == null)
						{
							return JsonError(false,
								new MobileIDException($"{Resource.OperatorCallMessageError} {response.error.message}"));
						}

						var requestParams = new Dictionary<string, object>
						{
							{"ksp", ksp},
							{"transactionId", response.data.transactionId.ToString()}
						};

						byte[] signRespData = null;
						bool isSuccess = false;
						// The loop makes up to NumberServerPollingCalls + 1 calls, each after a
						// sleep. With the defaults that is 26 × 5000 ms, about 130 seconds at
						// most.
						for (int stepCall = 0; stepCall <= NumberServerPollingCalls; stepCall++)
						{
							if (isSuccess) break;
							Thread.Sleep(GetResultTimeout);
							response = SendMSSRequest(Command.getSignHashResult, requestParams, requestUri);
							if (response.data != null)
							{
								foreach (JProperty jProp in ((JObject)response.data).Properties())
								{
									if (string.Equals(jProp.Name, "signature"))
									{
										// A "signature" property with no value still ends polling,
										// but it leaves signRespData null and so produces the
										// timeout message.
										if (jProp.HasValues)
											signRespData = Convert.FromBase64String(jProp.Value.ToString());
										isSuccess = true;
										break;
									}
								}
								if (isSuccess) break;
							}

							// Only error code 504 (transaction still outstanding) lets polling go
							// on; any other code returns the service's message and code.
							if (response.error.code != MSS_RESPONSE_STATUS_CODE_OUSTANDING_TRANSACTION)
							{
								return JsonError(false,
									new MobileIDException(
										$"{Resource.OperatorCallMessageError} {response.error.message}({response.error.code})"));
							}
						}

						if (signRespData is null)
						{
							return JsonError(false, Resource.ServerResponseTimedOutMessage);
						}
						signData[i].Sign = signRespData;
						// Each signature is written as soon as it arrives. If a later item fails,
						// the items before it stay signed. The object is reopened by its own
						// ObjectID and its own signature type is looked up again.
						using (IObjectHolder ohObject = SessionJalmeZo.OpenObject(signData[i].ObjectID))
						{
							var sigType = new SignatureType(SessionJalmeZo).GetAssociatedSignatureType(ohObject.CategoryId);
							var data = new SignData
							{
								ObjectID = signData[i].ObjectID,
								Sign = signData[i].Sign
							};
							webMgr.WriteSign(ohObject, sigType, new[] { data });
						}
					}

				return JsonResult(true);
			}
			catch (CryptographyException ex)
			{
				return JsonError(false, new JalmeZoException(ex.Message));
			}
			catch (MobileIDException ex)
			{
				return JsonError(false, new JalmeZoException(ex.Message));
			}
			catch (Exception ex)
			{
				return JsonError(false, ex);
			}
		}

		/// <summary>
		/// Posts the command and its parameters as a JSON body to requestUri and blocks on the
		/// result. Any transport failure, or any status other than 200, becomes an Exception with
		/// the transmit error message. On success it returns the parsed body as a JObject, which
		/// the caller reads through dynamic.
		/// </summary>
		protected object SendMSSRequest(Command command, Dictionary<string, object> parameters, string requestUri)
		{
			HttpResponseMessage response = null;
			try
			{
				var commandData = new RequestCommand
				{
					command = command.ToString(),
					parameters = parameters
				};

				var builder = new UriBuilder(requestUri);
				var httpClient = new HttpClient(new HttpClientHandler()
				{
					CookieContainer = _CookieContainer,
				});
				// Adds TLS 1.2 to the process-wide ServicePointManager setting without removing
				// protocols that are already enabled.
				ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

				var httpContent = new StringContent(commandData.ToJson(), Encoding.UTF8, "application/json");

				using (httpClient)
					response = httpClient.PostAsync(builder.Uri, httpContent).Result;
			}
			catch (Exception ex)
			{
				throw new Exception(Resource.TransmitRequestErrorMessage, ex);
			}

			// A non-200 response is disposed before throwing, and the body isn't read.
			if (response.StatusCode != HttpStatusCode.OK)
			{
				response.Dispose();
				throw new Exception(Resource.TransmitRequestErrorMessage);
			}

			var jData = JObject.Parse(response.Content.ReadAsStringAsync().Result);
			response.Dispose();

			return jData;
		}
	}
}
