/*
 * Drives the client side of a POP3 conversation as a state machine over each session's queue of
 * pending states. CreateSession starts the queue with Greeting. Each OnReceive call dispatches on
 * the first queued state, feeds the received bytes to the single-line, multi-line or block parser,
 * and reports a complete reply through the callback. The flow runs greeting, then CAPA, then STLS
 * when offered on an unencrypted socket, then authentication. After that, each finished reply asks
 * the callback for the next request: GetRequestAndSendCommand writes it and appends its state, and
 * the caller then removes the state just handled. Errors go to Callback.OnError; malformed replies
 * also set IsClosing.
 */
using System;
using System.Collections.Generic;

using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP.Client;


namespace Dravodor.InternetMail.POP3.Client
{
	/// <summary>  
	/// Базовый класс POP3 клиентов.
	/// </summary>
	public class Pop3ClientBase : TcpClientBase<IPop3ClientSession, IPop3ClientCallback>
	{
		#region Private Methods

		/// <summary>
		/// Shared by the STAT, LIST and UIDL handlers: it takes the first two whitespace-separated
		/// tokens of a line as groups 1 and 2. For a multi-line LIST line "1 120" that gives key 1
		/// and value 120; a line with a single token does not match.
		/// </summary>
		private readonly System.Text.RegularExpressions.Regex _RegExKeyValue = new System.Text.RegularExpressions.Regex(@"\s*(\S+)\s+(\S+)\s*", 
			System.Text.RegularExpressions.RegexOptions.Compiled);
        #endregion


        #region Events

        #region Private methods

        /// <summary>  
        /// Вызывает событие ошибки почтового клиента.
        /// </summary>
        /// <param name="session">ссылка на данные сессии.</param>
        /// <param name="text">Описание ошибки.</param>
        private void RaiseError(IPop3ClientSession session, string text)
		{
			// Tags the error with the state at the head of the queue, which is the reply currently
			// being handled.
			Callback.OnError(session, session.States.First.Value, text);
		}
		/// <summary>  
        /// Вызывает событие ошибки почтового клиента.
        /// </summary>
        /// <param name="session">ссылка на данные сессии.</param>
        /// <param name="state">Состояние соединения.</param>
        /// <param name="text">Описание ошибки.</param>
        private void RaiseError(IPop3ClientSession session, Pop3ClientState state, string text)
		{
			// Used where the error must be reported under a state other than the queue head,
			// mostly Auth during login steps.
			Callback.OnError(session, state, text);
		}
		/// <summary>  
        /// Вызывает событие получения нового запроса.
        /// </summary>
        /// <param name="session">ссылка на данные сессии.</param>
        private void GetRequestAndSendCommand(IPop3ClientSession session)
		{
			// The callback chooses the next command. Each branch writes the command line with CRLF
			// and appends the state whose handler will parse the reply. The state is only appended
			// here; removing the state that triggered the call is left to the caller, which does
			// so right after this returns.
			Callback.OnRequest(session, out Pop3ClientRequest req);
			switch (req.Type)
			{
				// Noop writes nothing and queues no state, so after the caller's RemoveFirst the
				// queue has nothing new for this request.
				case Pop3ClientRequestType.Noop:
					{
						return;
					}
				case Pop3ClientRequestType.Stat:
					{
						TextProtocol.Write(session, "STAT\r\n");
						session.States.AddLast(Pop3ClientState.Stat);
						return;
					}
				case Pop3ClientRequestType.List:
					{
						// With a message number the server answers on one line (List state).
						// Without one the reply is a multi-line listing (ListMulti state). UIDL
						// below follows the same split.
						if (req.MessageIndex.HasValue)
						{
							TextProtocol.Write(session, "LIST " + req.MessageIndex.ToString() + "\r\n");
							session.States.AddLast(Pop3ClientState.List);
						}
						else
						{
							TextProtocol.Write(session, "LIST\r\n");
							session.States.AddLast(Pop3ClientState.ListMulti);
						}
						return;
					}
				case Pop3ClientRequestType.Uidl:
					{
						if (req.MessageIndex.HasValue)
						{
							TextProtocol.Write(session, "UIDL " + req.MessageIndex.ToString() + "\r\n");
							session.States.AddLast(Pop3ClientState.Uidl);
						}
						else
						{
							TextProtocol.Write(session, "UIDL\r\n");
							session.States.AddLast(Pop3ClientState.UidlMulti);
						}
						return;
					}
				case Pop3ClientRequestType.Retr:
					{
						// The nullable index is formatted directly into the command. For example,
						// index 3 gives "RETR 3\r\n". TOP below also appends LineIndex, so 3 and
						// 10 give "TOP 3 10\r\n".
						TextProtocol.Write(session, "RETR " + req.MessageIndex.ToString() + "\r\n");
						session.States.AddLast(Pop3ClientState.Retr);
						return;
					}
				case Pop3ClientRequestType.Dele:
					{
						TextProtocol.Write(session, "DELE " + req.MessageIndex.ToString() + "\r\n");
						session.States.AddLast(Pop3ClientState.Dele);
						return;
					}
				case Pop3ClientRequestType.Rset:
					{
						TextProtocol.Write(session, "RSET\r\n");
						session.States.AddLast(Pop3ClientState.Rset);
						return;
					}
				case Pop3ClientRequestType.Top:
					{
						TextProtocol.Write(session, "TOP " + req.MessageIndex.ToString() + " " + req.LineIndex.ToString() + "\r\n");
						session.States.AddLast(Pop3ClientState.Top);
						return;
					}
				case Pop3ClientRequestType.Quit:
					{
						TextProtocol.Write(session, "QUIT\r\n");
						session.States.AddLast(Pop3ClientState.Quit);
						return;
					}
			}
		}

		#endregion
		/// <summary>  
		/// Вызывает событие отправки команды "CAPA".
		/// </summary>
		/// <param name="session">Ссылка на данные сессии.</param>
		void CAPA(IPop3ClientSession session)
		{
			// Each call adds newly received data to the parser. Until IsComplete is true the
			// method returns without acting and waits for the next receive.
			session.MultiLineParser.Parse(session);
			if (!session.MultiLineParser.IsValid)
			{
				RaiseError(session, session.MultiLineParser.FirstLine);
				session.IsClosing = true;
				return;
			}
			if (session.MultiLineParser.IsComplete)
			{
				// parse response
				for (int i = 1; session.MultiLineParser.IsSuccessful && i < session.MultiLineParser.Lines.Count; i++)
				{
					string s = session.MultiLineParser.Lines[i];

					// A SASL line is searched for each mechanism name as a substring, so "SASL
					// PLAIN LOGIN" marks both XPlain and XLogin. The other capabilities must match
					// the whole line, apart from LOGIN-DELAY, which only needs the prefix.
					if (s.StartsWith("SASL", StringComparison.OrdinalIgnoreCase))
					{
						if (s.IndexOf("PLAIN", StringComparison.OrdinalIgnoreCase) != -1)
						{
							session.SetOptionSupported(Pop3ClientOptions.XPlain);
						}
						if (s.IndexOf("APOP", StringComparison.OrdinalIgnoreCase) != -1)
						{
							session.SetOptionSupported(Pop3ClientOptions.XAPop);
						}
						if (s.IndexOf("CRAM-MD5", StringComparison.OrdinalIgnoreCase) != -1)
						{
							session.SetOptionSupported(Pop3ClientOptions.XCramMD5);
						}
						if (s.IndexOf("NTLM", StringComparison.OrdinalIgnoreCase) != -1)
						{
							session.SetOptionSupported(Pop3ClientOptions.XNtlm);
						}
						if (s.IndexOf("LOGIN", StringComparison.OrdinalIgnoreCase) != -1)
						{
							session.SetOptionSupported(Pop3ClientOptions.XLogin);
						}
					}
					else if (string.Compare(s, "TOP", StringComparison.OrdinalIgnoreCase) == 0)
					{
						session.SetOptionSupported(Pop3ClientOptions.Top);
					}
					else if (string.Compare(s, "UIDL", StringComparison.OrdinalIgnoreCase) == 0)
					{
						session.SetOptionSupported(Pop3ClientOptions.Uidl);
					}
					else if (string.Compare(s, "STLS", StringComparison.OrdinalIgnoreCase) == 0)
					{
						session.SetOptionSupported(Pop3ClientOptions.Stls);
					}
					else if (string.Compare(s, "USER", StringComparison.OrdinalIgnoreCase) == 0)
					{
						session.SetOptionSupported(Pop3ClientOptions.User);
					}
					else if (string.Compare(s, "PIPELINING", StringComparison.OrdinalIgnoreCase) == 0)
					{
						session.SetOptionSupported(Pop3ClientOptions.Pipelining);
					}
					else if (s.StartsWith("LOGIN-DELAY", StringComparison.OrdinalIgnoreCase))
					{
						session.SetOptionSupported(Pop3ClientOptions.LoginDelay);
						// Skips the 12 characters of "LOGIN-DELAY " and parses the rest, so
						// "LOGIN-DELAY 900" stores 900.
						session.OptionLoginDelay = TextProtocol.ParseInteger(s.Substring(12));
					}
				}
				// STLS is sent only when the server offers it and the socket is not yet encrypted.
				// Otherwise authentication starts at once on the current connection.
				if (session.GetOptionSupported(Pop3ClientOptions.Stls) && !session.Socket.IsEncrypted)
				{
					TextProtocol.Write(session, "STLS\r\n");
					session.States.AddLast(Pop3ClientState.Stls);
					// The new state is appended before Capa is removed, so the queue head becomes
					// Stls for the server's reply.
					session.States.RemoveFirst();
				}
				else
				{
					// Аутентификация клиента.
					session.BeginAuthentification();
				}
				// The multi-line parser is reset in both branches so that the next multi-line
				// reply starts from empty.
				session.MultiLineParser.Reset();
			}
		}
		#endregion
		/// <summary>
		/// Создает новый POP3 клиент.
		/// </summary>
		/// <param name="callback">его обработчик обратного вызова.</param>
		public Pop3ClientBase(IPop3ClientCallback callback) : base(callback)
		{
		}
		/// <summary>
		/// Создает сессию для соединения между почтовым клиентом на локальном
		/// компьютере и почтовым сервером. Для производного класса необходимо
		/// перегрузить данный метод.
		/// </summary>
		/// <returns>Данные сессии.</returns>
		protected override IPop3ClientSession CreateSession()
		{
			// The Greeting state is queued before anything else, because the server speaks first
			// and the first OnReceive must parse its greeting.
			Pop3ClientSession session = new Pop3ClientSession(Callback);
			session.States.AddLast(Pop3ClientState.Greeting);
			// The hostname returned by the callback is kept on the session and later passed to
			// SslAuthenticate when STLS succeeds.
			Callback.OnCreateSession(session, out string hostname);
			session.Hostname = hostname;
			return session;
		}
		/// <summary>
		/// Передает набор исходящих данных для указанного получателя.
		/// Для производного класса необходимо перегрузить данный
		/// метод.
		/// </summary>
		/// <param name="session">
		/// Данные сессии получатля.
		/// </param>
		protected override void OnSend(IPop3ClientSession session)
		{
			// Базовый класс ничего здесь не делает.
		}
		/// <summary>
		/// Принимает входящие данные. Для производного класса необходимо
		/// перегрузить данный метод.
		/// </summary>
		/// <param name="session">данные сессии.</param>
		protected override void OnReceive(IPop3ClientSession session)
		{
			string s;
          
			// The pattern below repeats in most cases. If the parser is not valid, the error is
			// reported and the session closes. If it is incomplete, nothing happens until more
			// data arrives. If it is complete but unsuccessful, the error is reported and the
			// state stays queued.
			switch (session.States.First.Value)
			{
				case Pop3ClientState.Greeting:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									string[] pa = session.SingleLineParser.FirstLine.Split(' ');
									if (pa.Length > 0)
									{
										// The last space-separated token of the greeting is stored
										// for digest-based login. For example, "+OK ready <abc>"
										// stores "<abc>".
										session.CustomData[SessionCustomDataKeys.MD5Prefix] = pa[pa.Length - 1].Trim();
									}
									// CAPA is sent only after a successful greeting, so the
									// server's capabilities are known before authentication is
									// chosen.
									TextProtocol.Write(session, "CAPA\r\n");
									session.States.AddLast(Pop3ClientState.Capa);
									session.States.RemoveFirst();
									session.SingleLineParser.Reset();
								}
								else
								{
									// An unsuccessful greeting is reported without closing the
									// session or resetting the parser.
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Stls:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// Выполняем контроль подключения.
									SslAuthenticate(session, session.Hostname);
									// The TLS handshake runs before authentication starts, so
									// credentials are sent only over the encrypted stream.
									session.BeginAuthentification();
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
								session.SingleLineParser.Reset();
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Capa:
					{
						CAPA(session);
						break;
					}
				case Pop3ClientState.Xlogin0:
					{
						// These login steps bypass the line parser. They decode everything
						// currently received using the default encoding and advance ReceiveOffset
						// past it, which consumes the whole buffer in one step.
						s = System.Text.Encoding.Default.GetString(session.ReceiveBuffer.DangerousGetArray(), session.ReceiveOffset, session.ReceiveSize);
						session.ReceiveOffset += session.ReceiveSize;
						string[] pa = s.Split(' ');
						// The reply must be "+" followed by a Base64 prompt. Anything with fewer
						// than two space-separated parts closes the session.
						if (pa.Length <= 1)
						{
							RaiseError(session, s);
							session.IsClosing = true;
							return;
						}
						string decoded = EncodedStreamFactory.Decode(pa[1].Trim(), TransferEncoding.Base64);
						// The decoded prompt is compared case-insensitively with "USERNAME:". A
						// mismatch is reported under Auth and leaves the state queued.
						if (pa[0].Trim() != "+" || string.Compare(decoded, "USERNAME:", true) != 0)
						{
							RaiseError(session, Pop3ClientState.Auth, s);
							return;
						}
						// The login is encoded as UTF-8 and then Base64, and the state moves to
						// Xlogin1 to await the password prompt.
						TextProtocol.Write(session, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Callback.GetUserLogin(session))) + "\r\n");
						session.States.AddLast(Pop3ClientState.Xlogin1);
						session.States.RemoveFirst();
						session.SingleLineParser.Reset();
						break;
					}
				case Pop3ClientState.Xlogin1:
					{
						s = System.Text.Encoding.Default.GetString(session.ReceiveBuffer.DangerousGetArray(), session.ReceiveOffset, session.ReceiveSize);
						session.ReceiveOffset += session.ReceiveSize;
						string[] pa = s.Split(' ');
						if (pa.Length <= 1)
						{
							RaiseError(session, s);
							session.IsClosing = true;
							return;
						}
						string decoded = EncodedStreamFactory.Decode(pa[1].Trim(), TransferEncoding.Base64);
						if (pa[0].Trim() != "+" || string.Compare(decoded, "PASSWORD:", true) != 0)
						{
							// Unlike the username step, a wrong password prompt is reported under
							// the queue-head state and resets the line parser.
							RaiseError(session, s);
							session.SingleLineParser.Reset();
							return;
						}
						TextProtocol.Write(session, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Callback.GetUserPassword(session))) + "\r\n");
						session.States.AddLast(Pop3ClientState.Auth);
						session.States.RemoveFirst();
						session.SingleLineParser.Reset();
						break;
					}
				case Pop3ClientState.User:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// Once the server accepts USER, the password is sent with PASS
									// as plain text, and the Auth state then reads the final
									// verdict.
									TextProtocol.Write(session, "PASS " + Callback.GetUserPassword(session) + "\r\n");
									session.States.AddLast(Pop3ClientState.Auth);
									session.States.RemoveFirst();
									session.SingleLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
									session.SingleLineParser.Reset();
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.XCramMd5:
					{
						// The server's "+ <challenge>" line is split on spaces. A missing
						// challenge or a missing "+" is reported under Auth without closing.
						s = System.Text.Encoding.Default.GetString(session.ReceiveBuffer.DangerousGetArray(), session.ReceiveOffset, session.ReceiveSize);
						session.ReceiveOffset += session.ReceiveSize;
						string[] pa = s.Split(' ');
						if (pa.Length <= 1)
						{
							RaiseError(session, Pop3ClientState.Auth, s);
							return;
						}
						if (pa[0].Trim() != "+")
						{
							RaiseError(session, Pop3ClientState.Auth, s);
							return;
						}
						// The decoded challenge replaces the greeting token stored under
						// MD5Prefix. It is also passed with the password to CreateMD5String.
						s = EncodedStreamFactory.Decode(pa[1].Trim(), TransferEncoding.Base64);
						session.CustomData[SessionCustomDataKeys.MD5Prefix] = s;
						s = Callback.GetUserLogin(session) + " " + CodingHelper.CreateMD5String(Callback.GetUserPassword(session), s);
						// The reply is "login digest", encoded with the default encoding and then
						// Base64. The Auth state then waits for the server's verdict; this branch
						// does not reset the line parser.
						TextProtocol.Write(session, Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(s)) + "\r\n");
						session.States.AddLast(Pop3ClientState.Auth);
						session.States.RemoveFirst();
						break;
					}
				case Pop3ClientState.Greeting2:
				case Pop3ClientState.Apop:
				case Pop3ClientState.Auth:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// Greeting2, Apop and Auth all end in a single status line.
									// Success completes authentication and immediately asks the
									// callback for the first mailbox command.
									session.CompleteAuthentification();
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									// RemoveFirst comes after GetRequestAndSendCommand has
									// appended the next state, so the head moves straight to the
									// new command's state.
									session.States.RemoveFirst();
									session.SingleLineParser.Reset();
								}
								else
								{
									RaiseError(session, Pop3ClientState.Auth, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, Pop3ClientState.Auth, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Stat:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// The two tokens are parsed as message count and total size
									// and passed to OnStat. A line that does not match closes the
									// session.
									System.Text.RegularExpressions.Match mtch = _RegExKeyValue.Match(session.SingleLineParser.FirstLine);
									if (mtch.Success)
									{
										int messageCount = TextProtocol.ParseInteger(mtch.Groups[1].Value);
										int mesagesSize = TextProtocol.ParseInteger(mtch.Groups[2].Value);
										Callback.OnStat(session, messageCount, mesagesSize);
										// Отправляем запрос.
										GetRequestAndSendCommand(session);
										session.States.RemoveFirst();
										session.SingleLineParser.Reset();
									}
									else
									{
										RaiseError(session, session.SingleLineParser.FirstLine);
										session.IsClosing = true;
									}
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.List:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// A single-message reply yields at most one entry. If the
									// regex fails, the error is raised and IsClosing is set, but
									// OnList is still called with the empty list and the next
									// request is still sent.
									SortedList<int, int> data = new SortedList<int, int>();
									System.Text.RegularExpressions.Match mtch = _RegExKeyValue.Match(session.SingleLineParser.FirstLine);
									if (mtch.Success)
									{
										int key = TextProtocol.ParseInteger(mtch.Groups[1].Value);
										int value = TextProtocol.ParseInteger(mtch.Groups[2].Value);
										data.Add(key, value);
									}
									else
									{
										RaiseError(session, session.SingleLineParser.FirstLine);
										session.IsClosing = true;
									}
									Callback.OnList(session, data);
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									session.States.RemoveFirst();
									session.SingleLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.ListMulti:
					{
						session.MultiLineParser.Parse(session);
						if (session.MultiLineParser.IsValid)
						{
							if (session.MultiLineParser.IsComplete)
							{
								if (session.MultiLineParser.IsSuccessful)
								{
									// Each listing line from index 1 adds number and size. Because
									// SortedList.Add throws on an existing key, a repeated message
									// number raises an exception. A non-matching line is reported,
									// sets IsClosing and is skipped, and the loop goes on.
									SortedList<int, int> data = new SortedList<int, int>();
									int messageIndex = 0;
									for (int i = 1; i < session.MultiLineParser.Lines.Count; i++)
									{
										System.Text.RegularExpressions.Match mtch = _RegExKeyValue.Match(session.MultiLineParser.Lines[i]);
										if (mtch.Success)
										{
											int key = TextProtocol.ParseInteger(mtch.Groups[1].Value);
											int value = TextProtocol.ParseInteger(mtch.Groups[2].Value);
											data.Add(key, value);
											messageIndex = Math.Max(messageIndex, value);
										}
										else
										{
											RaiseError(session, session.MultiLineParser.Lines[i]);
											session.IsClosing = true;
										}
									}
									Callback.OnList(session, data);
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									session.States.RemoveFirst();
									session.MultiLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.MultiLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.MultiLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Uidl:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// The unique id in group 2 is kept as a string, while the
									// message number in group 1 is parsed as an integer.
									SortedList<int, string> data = new SortedList<int, string>();
									System.Text.RegularExpressions.Match mtch = _RegExKeyValue.Match(session.SingleLineParser.FirstLine);
									if (mtch.Success)
									{
										int key = TextProtocol.ParseInteger(mtch.Groups[1].Value);
										string value = mtch.Groups[2].Value;
										data.Add(key, value);
									}
									else
									{
										RaiseError(session, session.SingleLineParser.FirstLine);
										session.IsClosing = true;
									}
									Callback.OnUidl(session, data);
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									session.States.RemoveFirst();
									session.SingleLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.UidlMulti:
					{
						session.MultiLineParser.Parse(session);
						if (session.MultiLineParser.IsValid)
						{
							if (session.MultiLineParser.IsComplete)
							{
								if (session.MultiLineParser.IsSuccessful)
								{
									SortedList<int, string> data = new SortedList<int, string>();
									for (int i = 1; i < session.MultiLineParser.Lines.Count; i++)
									{
										System.Text.RegularExpressions.Match mtch = _RegExKeyValue.Match(session.MultiLineParser.Lines[i]);
										if (mtch.Success)
										{
											int key = TextProtocol.ParseInteger(mtch.Groups[1].Value);
											string value = mtch.Groups[2].Value;
											data.Add(key, value);
										}
										else
										{
											RaiseError(session, session.MultiLineParser.Lines[i]);
											session.IsClosing = true;
										}
									}
									Callback.OnUidl(session, data);
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									session.States.RemoveFirst();
									session.MultiLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.MultiLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.MultiLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Retr:
					{
						// The block parser collects the message body. Each partial chunk goes to
						// OnRetrive with false, and the final data arrives with true once the
						// terminating line has been parsed.
						session.BlockParser.Parse(session);
						if (session.BlockParser.IsValid)
						{
							if (session.BlockParser.IsComplete)
							{
								if (session.BlockParser.IsSuccessful)
								{
									Callback.OnRetrive(session, session.BlockParser.Data, true);
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									session.States.RemoveFirst();
									session.BlockParser.Reset();
								}
								else
								{
									RaiseError(session, "Invalid data block.");
								}
							}
							else if (session.BlockParser.Data != null && session.BlockParser.Data.Length > 0)
							{
								// Вызываем событие.
								Callback.OnRetrive(session, session.BlockParser.Data, false);
								// Clearing the delivered data keeps chunks from being reported
								// twice, so the final OnRetrive call carries only what arrived
								// after the last chunk.
								session.BlockParser.ResetData();
							}
						}
						else
						{
							RaiseError(session, "Invalid data block.");
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Top:
					{
						session.BlockParser.Parse(session);
						if (session.BlockParser.IsValid)
						{
							if (session.BlockParser.IsComplete)
							{
								if (session.BlockParser.IsSuccessful)
								{
									// TOP delivers no partial chunks; the whole block goes to
									// OnTop only after it is complete.
									Callback.OnTop(session, session.BlockParser.Data);
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									session.States.RemoveFirst();
									session.BlockParser.Reset();
								}
								else
								{
									RaiseError(session, "Invalid data block.");
								}
							}
						}
						else
						{
							RaiseError(session, "Invalid data block.");
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Dele:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									// DELE and RSET report no data on success; the handler only
									// moves on to the next request.
									session.States.RemoveFirst();
									session.SingleLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Rset:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// Отправляем запрос.
									GetRequestAndSendCommand(session);
									session.States.RemoveFirst();
									session.SingleLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
				case Pop3ClientState.Quit:
					{
						session.SingleLineParser.Parse(session);
						if (session.SingleLineParser.IsValid)
						{
							if (session.SingleLineParser.IsComplete)
							{
								if (session.SingleLineParser.IsSuccessful)
								{
									// A successful QUIT reply sets IsClosing and queues no further
									// state. It does not remove the Quit state.
									session.IsClosing = true;
									session.SingleLineParser.Reset();
								}
								else
								{
									RaiseError(session, session.SingleLineParser.FirstLine);
								}
							}
						}
						else
						{
							RaiseError(session, session.SingleLineParser.FirstLine);
							session.IsClosing = true;
						}
						break;
					}
			}
		}
	} // Dravodor.InternetMail.POP3.Client.Pop3ClientBase
}
