/*
 * Authenticates a client through Windows Negotiate and maps the Windows identity to an application
 * user. _Step 0 starts server-side authentication asynchronously, either on a caller-supplied
 * stream or on one end of a DataPipe whose other end goes back through data. _Step 1 waits, via
 * the object's monitor and two volatile flags, until the authentication callback reports
 * completion. It confirms back to the callback, which keeps the streams open until then, and
 * returns the decision. _AccessAllowed computes that decision once, and GetWorkingInterface
 * requires it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.Schema.Authentication;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Utility;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.WindowsActiveDirectory.Authentication
{
	using System.DirectoryServices;
	using System.DirectoryServices.ActiveDirectory;
	using System.Security.Authentication;

	internal class Context : XInterface, DSA.IContext
	{
		#region Class AuthenticateAsServerAsyncState ...

		/// <summary>
		/// Carries to the callback what it must read and dispose. DataPipe is null when the caller
		/// supplied its own stream.
		/// </summary>
		private class AuthenticateAsServerAsyncState
		{
			public readonly DataPipe DataPipe;

			public readonly NegotiateStream NegotiateStream;

			public readonly NTLMInformationGatherer NTLMInformationGatherer;

			public AuthenticateAsServerAsyncState(DataPipe dataPipe, NegotiateStream negotiateStream, NTLMInformationGatherer ntlmInformationGatherer)
			{
				this.DataPipe = dataPipe;
				this.NegotiateStream = negotiateStream;
				this.NTLMInformationGatherer = ntlmInformationGatherer;
			}
		}

		#endregion

		#region Data Members

		private readonly IServerAlgorithmSite _ServerSite;

		/// <summary>
		/// Starts as the login the caller declared, if any. _AccessAllowed later strips its domain
		/// part or replaces it with the Windows login.
		/// </summary>
		private string _Login;

		private DS.OID _UserOID;

		/// <summary>
		/// Advances 0 → 1 → 2. Any value other than 0 or 1 makes _Step fail.
		/// </summary>
		private int _StepNumber;
		private bool _AccessAllowedDecision;
		private bool _AccessAllowedDecisionWasMade;
		/// <summary>
		/// Written by the callback thread and read by _Step; the pair forms a two-way handshake
		/// under the monitor.
		/// </summary>
		private volatile bool _WindowsAuthenticationCompleted;
		private volatile bool _WindowsAuthenticationCompletionConfirmed;
		private IIdentity _WindowsAuthenticatedIdentity;

		private string _DeclaredUserLogin;
		private string _DeclaredUserHost;
		private string _DeclaredUserDomain;

		#endregion

		#region Init / Term

		public Context(IServerAlgorithmSite serverSite)
		{
			this._ServerSite = serverSite;
		}

		#endregion

		#region Utility Properties

		/// <summary>
		/// Synchronized takes the same monitor as _Step, so the decision is computed at most once
		/// even with concurrent callers.
		/// </summary>
		private bool _AccessAllowed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (!this._AccessAllowedDecisionWasMade)
				{
					this._AccessAllowedDecision = false;

					try
					{
						// Without a completed handshake and an authenticated identity the decision
						// stays false.
						if (this._WindowsAuthenticationCompleted && this._WindowsAuthenticatedIdentity != null
							&& this._WindowsAuthenticatedIdentity.IsAuthenticated)
						{
							string windowsLogin = this._WindowsAuthenticatedIdentity.Name;

							{
								StringBuilder sb = new StringBuilder();
								sb.AppendFormat(Resource.String5, windowsLogin, this._WindowsAuthenticatedIdentity.AuthenticationType);
								string declaredUserCredentialsDescription = this._DeclaredUserCredentialsDescription;
								if (!string.IsNullOrEmpty(declaredUserCredentialsDescription))
									sb.Append(" (").Append(declaredUserCredentialsDescription).Append(')');
								TraceSource.Instance.TraceVerbose(sb.ToString());
							}

							string[] tokens = windowsLogin.Split(new char[] { '\\' }, 2);
							if (tokens.Length != 2)
							{
								TraceSource.Instance.TraceVerbose(string.Format("Failed to split by '\\' identity name '{0}'.", windowsLogin));
							}
							else
							{
								string windowsDomain = tokens[0];
								string windowsLocalLogin = tokens[1];
								bool loginMatches = true;

								if (!string.IsNullOrEmpty(this._Login))
								{
									tokens = this._Login.Split(new char[] { '\\' });
									if (tokens.Length == 2)
									{
										this._Login = tokens[1];
									}
									else
									{
										tokens = this._Login.Split(new char[] { '@' });
										if (tokens.Length > 0)
											this._Login = tokens[0];
									}

									TraceSource.Instance.TraceVerbose(string.Format("Попытка входа: логин указанный пользователем '{0}',"
										+ " логин идентифицированный Windows '{1}' ('{2}') ", this._Login, windowsLogin, windowsLocalLogin));

									// A case-insensitive mismatch with the Windows account denies
									// access without any lookup.
									loginMatches = string.Compare(windowsLocalLogin, this._Login, true) == 0;
								}
								else
								{
									// With no declared login, the Windows account's local name is
									// adopted.
									this._Login = windowsLocalLogin;
								}

								if (loginMatches)
								{
									ISession session = this._ServerSite.AdministrativeSession;
									IManager manager = session.AccessControlManager;
									IUserManagment userManagment = manager.UserManagment;

									TraceSource.Instance.TraceVerbose(string.Format("Поиск пользователя '{0}'...", this._Login));
									this._UserOID = userManagment.FindUser(this._Login);
									if (!OID.IsUnspecified(this._UserOID))
									{
										TraceSource.Instance.TraceVerbose(string.Format("Пользователь '{0}' найден.", this._Login));
										this._AccessAllowedDecision = true;
									}
									else
									{
										TraceSource.Instance.TraceVerbose(string.Format("Поиск пользователя '{0}'...", windowsLogin));
										this._UserOID = userManagment.FindUser(windowsLogin);
										if (!OID.IsUnspecified(this._UserOID))
										{
											TraceSource.Instance.TraceVerbose(string.Format("Пользователь '{0}' найден.", windowsLogin));
											this._AccessAllowedDecision = true;
										}
										else
										{
											TraceSource.Instance.TraceVerbose(string.Format("Поиск пользователя '{0}'...", (this._Login + "@" + windowsDomain)));
											this._UserOID = userManagment.FindUser(this._Login + "@" + windowsDomain);
											if (!OID.IsUnspecified(this._UserOID))
											{
												TraceSource.Instance.TraceVerbose(string.Format("Пользователь '{0}' найден.", (this._Login + "@" + windowsDomain)));
												this._AccessAllowedDecision = true;
											}
											else
											{
												// Try to resolve NetBIOS domain name by set of DNS names:
												DirectoryContext domainDirectoryContext;
												try
												{
													domainDirectoryContext = new DirectoryContext(DirectoryContextType.Domain, windowsDomain);
													using (DomainController domainController = DomainController.FindOne(domainDirectoryContext))
													{
														windowsDomain = domainController.Domain.Name;
													}

													TraceSource.Instance.TraceVerbose(string.Format("Поиск пользователя '{0}'...", (this._Login + "@" + windowsDomain)));
													this._UserOID = userManagment.FindUser(this._Login + "@" + windowsDomain);
													if (!OID.IsUnspecified(this._UserOID))
													{
														TraceSource.Instance.TraceVerbose(string.Format("Пользователь '{0}' найден.", (this._Login + "@" + windowsDomain)));
														this._AccessAllowedDecision = true;
													}
												}
												catch
												{
													// Any failure while resolving or looking up leaves
													// domainDirectoryContext null. Auto-creation then
													// uses the bare login and the local machine's
													// accounts.
													domainDirectoryContext = null;
												}

												// Auto-creation needs the server setting. The stored
												// value below can still switch it off.
												if (!this._AccessAllowedDecision && LDAP.Protocol.Server.Settings.CreateAuthenticatedUsersAccountAutomatically)
												{
													bool create = true;
													{
														// The stored setting overrides the server default
														// only when the first property holds a value of the
														// expected kind.
														DS.ObjectProperty[] oids = session.ObjectDataManager.GetProperties(
															Objects.ActorsDictionaryOID, new DS.TPropertyTag[] { Interfaces.Schema.Authentication.Settings.Attributes.CreateAuthenticatedUsersAccountAutomatically.Tag });
														if (oids != null && oids[0].Value.Discriminator == 11)
															create = oids[0].Value.GetbVal();
													}

													if (create)
													{
														UserInfo userInfo = new UserInfo();
														// A domain-backed account is created as
														// login@dns-domain. A local one is created under the
														// bare login.
														if (domainDirectoryContext != null)
														{
															userInfo.Login = this._Login + "@" + windowsDomain;
														}
														else
														{
															userInfo.Login = this._Login;
														}
														userInfo.AccountOptions = AccountOptions.None;

														if (domainDirectoryContext != null)
														{
															try
															{
																using (DomainController domainController = DomainController.FindOne(domainDirectoryContext))
																{
																	// Escaping keeps characters such as '*' or ')' in
																	// the login from changing the filter's structure.
																	string escapedLogin = _EscapeLdapFilterValue(this._Login);
																	using (DirectorySearcher directorySearcher = domainController.GetDirectorySearcher())
																	{
																	directorySearcher.Filter = "(&(objectClass=user)(|(cn=" + escapedLogin + ")(sAMAccountName=" + escapedLogin + ")))";
																	directorySearcher.PropertiesToLoad.Add("name");
																	directorySearcher.PropertiesToLoad.Add("cn");
																	directorySearcher.PropertiesToLoad.Add("description");
																	SearchResult searchResult = directorySearcher.FindOne();
																	if (searchResult != null)
																	{
																		try
																		{
																			// The full name is taken from "name", then "cn",
																			// then trimmed, and falls back to the login. These
																			// defaults apply only when the search finds a match.
																			// Directory errors are swallowed, so the account is
																			// still created.
																			userInfo.FullName = searchResult.Properties["name"][0] as string;
																		}
																		catch
																		{
																		}
																		if (string.IsNullOrEmpty(userInfo.FullName))
																		{
																			try
																			{
																				userInfo.FullName = searchResult.Properties["cn"][0] as string;
																			}
																			catch
																			{
																			}
																		}
																		if (userInfo.FullName != null)
																			userInfo.FullName = userInfo.FullName.Trim();
																		if (string.IsNullOrEmpty(userInfo.FullName))
																			userInfo.FullName = this._Login;

																		try
																		{
																			userInfo.Description = searchResult.Properties["description"][0] as string;
																		}
																		catch
																		{
																		}
																	}
																	}
																}
															}
															catch
															{
															}
														}
														else
														{
															// Reads the local account through the WinNT
															// provider. A failing Find is not caught, so it
															// leaves the getter, and the finally still records a
															// false decision.
															using (DirectoryEntry localComputerDirectoryEntry = new DirectoryEntry("WinNT://" + Environment.MachineName + ",Computer"))
															using (DirectoryEntry userDirectoryEntry = localComputerDirectoryEntry.Children.Find(this._Login, "user"))
															{
																try
																{
																	userInfo.FullName = userDirectoryEntry.Properties["FullName"].Value as string;
																}
																catch
																{
																}

																try
																{
																	userInfo.Description = userDirectoryEntry.Properties["Description"].Value as string;
																}
																catch
																{
																}

																if (userInfo.FullName != null)
																	userInfo.FullName = userInfo.FullName.Trim();
																if (string.IsNullOrEmpty(userInfo.FullName))
																	userInfo.FullName = this._Login;
															}
														}

														// The new user's OID becomes the identity handed to
														// CreateWorkingInterface.
														this._UserOID = manager.UserManagment.Create(userInfo);
														TraceSource.Instance.TraceVerbose(string.Format("Пользователь '{0}' создан автоматически.", userInfo.Login));
														this._AccessAllowedDecision = true;
													}
												}
											}
										}
									}
								}
							}
						}

						// Disabled accounts are refused even when just found or created.
						if (this._AccessAllowedDecision
								&& (this._ServerSite.AdministrativeSession.AccessControlManager.UserManagment.GetUserInfos(new[] { this._UserOID })[0].AccountOptions
								& AccountOptions.Disabled) != 0)
							this._AccessAllowedDecision = false;
					}
					finally
					{
						// Because the flag is set even when an exception escapes, later calls
						// return the cached false instead of retrying.
						this._AccessAllowedDecisionWasMade = true;
					}
				}

				return this._AccessAllowedDecision;
			}
		}

		#endregion

		#region IContext Members

		/// <summary>
		/// Throws DSA.Failure unless the cached decision allows access.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public MarshalByRefObject GetWorkingInterface()
		{
			if (!this._AccessAllowed)
				throw new DSA.Failure();

			return this._ServerSite.CreateWorkingInterface(this._UserOID);
		}

		/// <summary>
		/// Synchronized holds the lock on this for the whole call. That is what lets Monitor.Wait
		/// and Pulse below work with the callback's lock(this).
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public DSA.IContext_package.Status _Step(ref object data)
		{
			try
			{
				switch (this._StepNumber)
				{
					case 0:
						{
							// The step is advanced first, so a second call never repeats setup,
							// even if setup throws.
							this._StepNumber = 1;

							{
								Stream stream;
								DataPipe dataPipe;
								NTLMInformationGatherer ntlmInformationGatherer;
								NegotiateStream negotiateStream;

								if (data != null)
								{
									if (data is Stream)
									{
										// The caller's own stream is authenticated directly. The
										// state carries no DataPipe to dispose.
										stream = new StreamExWrapper((Stream)data);
										ntlmInformationGatherer = new NTLMInformationGatherer(stream);
										negotiateStream = new NegotiateStream(ntlmInformationGatherer, false);
										// No message protection is applied after the handshake,
										// and Identification lets the server read the client
										// identity without impersonating it.
										negotiateStream.BeginAuthenticateAsServer(
											new NetworkCredential(), ProtectionLevel.None, TokenImpersonationLevel.Identification,
											this._NegotiateStreamAuthenticateAsServerAsyncCallback,
											new AuthenticateAsServerAsyncState(null, negotiateStream, ntlmInformationGatherer));

										return DSA.IContext_package.Status.asContinue;
									}

									// A string is taken as the declared login. Any other payload
									// is ignored, and the pipe path runs.
									if (data is string)
									{
										// Входим по логину:
										this._Login = (string)data;
									}
								}

								// The caller gets StreamA back through data and relays client
								// bytes into it. The Negotiate server reads them from StreamB.
								dataPipe = new DataPipe();
								data = new StreamExWrapper(dataPipe.StreamA);
								ntlmInformationGatherer = new NTLMInformationGatherer(dataPipe.StreamB);

								negotiateStream = new NegotiateStream(ntlmInformationGatherer, false);
								negotiateStream.BeginAuthenticateAsServer(
									new NetworkCredential(), ProtectionLevel.None, TokenImpersonationLevel.Identification,
									this._NegotiateStreamAuthenticateAsServerAsyncCallback,
									new AuthenticateAsServerAsyncState(dataPipe, negotiateStream, ntlmInformationGatherer));

								return DSA.IContext_package.Status.asContinue;
							}
						}

					case 1:
						{
							// Wait releases the monitor so the callback can set the flag and
							// pulse.
							while (!this._WindowsAuthenticationCompleted)
							{
								System.Threading.Monitor.Wait(this);
							}

							// Releases the callback, which waits for this confirmation before
							// disposing the streams.
							this._WindowsAuthenticationCompletionConfirmed = true;
							System.Threading.Monitor.Pulse(this);
							{
								this._StepNumber = 2;

								// The decision is evaluated here, after completion, so
								// _WindowsAuthenticatedIdentity is already set.
								return this._AccessAllowed ? DSA.IContext_package.Status.asSuccess : DSA.IContext_package.Status.asFailure;
							}
						}

					// Any call after step 1 fails.
					default:
						{
							return DSA.IContext_package.Status.asFailure;
						}
				}
			}
			catch (Exception eX)
			{
				// Errors are logged and rethrown to the caller unchanged.
				TraceSource.Instance.TraceInternalError(eX.ToString());

				throw;
			}
		}

		#endregion

		#region Utility

		/// <summary>
		/// Reading these properties triggers the gatherer's parsing of the second captured chunk.
		/// </summary>
		private void _FillNTLMInformation(NTLMInformationGatherer ntlmInformationGatherer)
		{
			this._DeclaredUserLogin = ntlmInformationGatherer.Login;
			this._DeclaredUserHost = ntlmInformationGatherer.Host;
			this._DeclaredUserDomain = ntlmInformationGatherer.Domain;
		}

		/// <summary>
		/// Capitalises the first sentence and prefixes later ones with ", ". For example, "a {0}"
		/// then "b {0}" with x and y give "A x, b y".
		/// </summary>
		private static void _AppendSentence(StringBuilder sb, string sentence, params object[] args)
		{
			if (sb.Length == 0 && !string.IsNullOrEmpty(sentence))
			{
				sentence = sentence.Substring(0, 1).ToUpper() + sentence.Remove(0, 1);
			}
			else
			{
				sb.Append(", ");
			}

			sb.AppendFormat(sentence, args);
		}

		/// <summary>
		/// A single pass escapes each special character once: "a*(b)" becomes "a\2a\28b\29".
		/// </summary>
		private static string _EscapeLdapFilterValue(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char ch in value)
			{
				switch (ch)
				{
					case '\\':
						sb.Append("\\5c");
						break;
					case '*':
						sb.Append("\\2a");
						break;
					case '(':
						sb.Append("\\28");
						break;
					case ')':
						sb.Append("\\29");
						break;
					case '\0':
						sb.Append("\\00");
						break;
					default:
						sb.Append(ch);
						break;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Lists the declared login, domain and host in that order, skipping nulls. It returns
		/// empty when none were captured.
		/// </summary>
		private string _DeclaredUserCredentialsDescription
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (this._DeclaredUserLogin != null)
					_AppendSentence(stringBuilder, Resource.String4, this._DeclaredUserLogin);
				if (this._DeclaredUserDomain != null)
					_AppendSentence(stringBuilder, Resource.String3, this._DeclaredUserDomain);
				if (this._DeclaredUserHost != null)
					_AppendSentence(stringBuilder, Resource.String2, this._DeclaredUserHost);

				return stringBuilder.ToString();
			}
		}

		/// <summary>
		/// Runs on the async completion thread once the handshake ends, whether it succeeded or
		/// failed.
		/// </summary>
		private void _NegotiateStreamAuthenticateAsServerAsyncCallback(IAsyncResult ar)
		{
			try
			{
				bool viaNamedPipeTest = false;

				AuthenticateAsServerAsyncState differentAsyncState = (AuthenticateAsServerAsyncState)ar.AsyncState;
				// The handshake reads are finished by now, so the captured chunks are complete.
				this._FillNTLMInformation(differentAsyncState.NTLMInformationGatherer);

				NegotiateStream negotiateStream = differentAsyncState.NegotiateStream;

				try
				{
					// Rethrows the handshake's failure. A result that is not authenticated leaves
					// the identity null, which denies access.
					negotiateStream.EndAuthenticateAsServer(ar);

					if (negotiateStream.IsAuthenticated)
						this._WindowsAuthenticatedIdentity = negotiateStream.RemoteIdentity;
				}
				catch (Exception eX)
				{
					// On failure the callback does not wait for step 1's confirmation before
					// disposing.
					viaNamedPipeTest = true;

					StringBuilder sb = new StringBuilder();
					sb.Append(Resource.String1);
					sb.Append(": ");

					string declaredUserCredentialsDescription = this._DeclaredUserCredentialsDescription;
					if (!string.IsNullOrEmpty(declaredUserCredentialsDescription))
						sb.Append(declaredUserCredentialsDescription).Append(": ");

					// Credential failures log the whole inner-exception chain of messages. Other
					// failures log only the top message.
					if (eX is InvalidCredentialException)
					{
						sb.Append(ExceptionStackTrace.GetStackTrace(eX));
					}
					else
					{
						sb.Append(eX.Message);
					}

					TraceSource.Instance.TraceVerbose(sb.ToString());
				}
				finally
				{
					// Sets completion and wakes step 1, then blocks until step 1 confirms. The
					// 40-second wait is re-entered by the loop until then.
					lock (this)
					{
						this._WindowsAuthenticationCompleted = true;
						System.Threading.Monitor.Pulse(this);

						// We need suspend all other async callbacks until main thread did not receive the information:
						while (!this._WindowsAuthenticationCompletionConfirmed && !viaNamedPipeTest)
						{
							System.Threading.Monitor.Wait(this, 40000);
						}
					}

					// With leaveInnerStreamOpen false, this also disposes the gatherer and,
					// through it, its base stream.
					negotiateStream.Dispose();

					if (differentAsyncState.DataPipe != null)
						differentAsyncState.DataPipe.Dispose();
				}
			}
			catch (Exception eX)
			{
				// Catches everything, so no exception escapes the callback thread.
				TraceSource.Instance.TraceInternalError(eX.ToString());
			}
		}

		#endregion
	}
}
