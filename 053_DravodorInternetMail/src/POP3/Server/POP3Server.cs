/*
 * Runs a POP3 listener that accepts TCP clients, admits them through a socket security manager,
 * and gives each one a POP3Session that reads commands line by line and answers on the same
 * stream. Each accepted client is built into a session on a thread-pool thread. The session is
 * registered in a shared table keyed by session ID and removed again when it disposes. A session
 * moves between a command state and several authentication states and hands credentials to the
 * abstract AuthentificateUser. Once that returns a non-null mailbox site, the session serves STAT,
 * LIST, RETR and the other mailbox commands from it. A per-session timer closes idle connections,
 * and security-manager limit events close sessions chosen by their close state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Diagnostics;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.IO;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.Mime;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.AntiSpamFilters;
using Dravodor.TemplateLibrary;
using ErrorEventArgs = Dravodor.InternetMail.Protocols.AntiSpamFilters.ErrorEventArgs;

namespace Dravodor.InternetMail.POP3.Server
{
	/// <summary>
	/// Subclasses supply the certificate, the supported authentication types and user
	/// authentication. Start begins listening, and Stop or Dispose ends every session.
	/// </summary>
	public abstract class POP3Server : IDisposable, ILoggerSite
    {
        /// <summary>
		/// Session.
		/// </summary>
		public class POP3Session : IAuthenticationNTLMSite,ILoggerSite,IDisposable
		{
			#region protected types

            /// <summary>
            /// Selects how the next received line is read: as a command, or as a Base64
            /// continuation of an AUTH exchange. Plain, Password and CramMD5 return to Command
            /// after one line, and UserName moves on to Password. DataNTLM stays until
            /// authentication ends or a line fails to decode.
            /// </summary>
            protected enum WaitedCommandStateEnum
			{
				Command,
				Plain,
				UserName,
				Password,
				CramMD5,
				DataNTLM
            }

			#endregion
		
			#region private members

			/// <summary>
			/// Mailbox site returned by authentication. Its being non-null is what marks the
			/// session authenticated, and Dispose releases it.
			/// </summary>
			private IPOP3SessionSite _POP3SessionSite;
			/// <summary>
			/// Starts as the network stream and is replaced by the SslStream once TLS starts. The
			/// reader, the writer and RETR all use whichever stream is current.
			/// </summary>
			private Stream       _InboundStream;
			private TcpClient      _TcpClient;
			private readonly POP3Server _POP3Server;
			private AsyncStreamReader _Reader;
			private TextStreamWriter _Writer;
			private SslStream _SslStream;
			/// <summary>
			/// Random angle-bracketed GUID sent in the greeting and later used as the salt for
			/// APOP.
			/// </summary>
			private string _MD5Prefix;
			/// <summary>
			/// Counts unknown commands; SwitchCommand decides from it when to close the session.
			/// </summary>
			private int _BadCmdCount;
			/// <summary>
			/// Idle timer guarded by lock(this). It is created without a due time and re-armed by
			/// each send and each received line.
			/// </summary>
			private Timer _Timer;
			/// <summary>
			/// Decoded NTLM/GSSAPI client messages. The reader callback fills the queue and
			/// ReadData drains it on the authentication thread, with the queue itself used as the
			/// lock.
			/// </summary>
			private readonly Queue<byte[]> _DataForNTLM = new Queue<byte[]>();

			#endregion

            #region Constructors
			/// <summary>
			/// Sets both stream timeouts to the server's ConnectionTimeout and derives SessionID
			/// from the stream's hash code. For an implicit-TLS channel it completes the handshake
			/// here, blocking until it succeeds or throws. Only then are the reader and writer
			/// created, so they wrap the encrypted stream.
			/// </summary>
			public POP3Session(TcpClient tcpClient, POP3Server server)
			{
				_POP3Server = server;
				if (LoggerFactory.Logger != null)
				{
					LoggerFactory.Logger.WriteInformation(this, "Session created. " + tcpClient.Client.RemoteEndPoint.ToString());
				}
				_InboundStream = tcpClient.GetStream();
				_InboundStream.WriteTimeout = _InboundStream.ReadTimeout = _POP3Server.ConnectionTimeout;
				_TcpClient     = tcpClient;
				if (_TcpClient != null && _TcpClient.Client != null)
				{
					LocalEndPoint = _TcpClient.Client.LocalEndPoint;
					RemoteEndPoint = _TcpClient.Client.RemoteEndPoint;
				}
				// This ID is the key used in the server's session table.
				SessionID = _InboundStream.GetHashCode().ToString(
					CultureInfo.InvariantCulture);
				SessionStartTime = DateTime.Now;
				if(_POP3Server.ChannelType == ChannelType.Tls)
				{
					_StartSslSession();
				}
				_CreateStreamReaderWriter();
				
				WaitedCommandState = WaitedCommandStateEnum.Command;
				
				// No due time is given, so the timer stays idle until the greeting in
				// StartProcessing calls Change through _SendData.
				_Timer = new Timer(_CloseConnectionOnTimeOut);
            }

			/// <summary>
			/// Closes any previous reader and writer before wrapping the current _InboundStream.
			/// STLS relies on this to move reading and writing onto the SslStream.
			/// </summary>
			private void _CreateStreamReaderWriter()
			{
				if(_Reader != null)
				{
					_Reader.Close();
					_Reader = null;
				}
				if(_Writer != null)
				{
					_Writer.Close();
					_Writer = null;
                }
				_Reader = new AsyncStreamReader(_InboundStream, OnLineReaded);
				
				_Writer = new TextStreamWriter(_InboundStream, Encoding.Default);
			}

			/// <summary>
			/// CRAM-MD5 challenge issued by AUTH and passed as the salt when the client's digest
			/// arrives.
			/// </summary>
			private string _Challenge
			{
				get;
				set;
			}

			private bool _Authenticated
			{
				get
				{
					return _POP3SessionSite != null;
				}
			}

			/// <summary>
			/// Flushes pending plaintext first so the STLS acknowledgement goes out before the
			/// handshake. The SslStream leaves the inner stream open, copies its timeouts, asks for
			/// no client certificate and accepts TLS 1.0 to 1.2. Afterwards all session I/O goes
			/// through it.
			/// </summary>
			private void _StartSslSession()
			{
				_InboundStream.Flush();
				_SslStream = new SslStream(
					_InboundStream,
					true)
				{
					ReadTimeout = _InboundStream.ReadTimeout,
					WriteTimeout = _InboundStream.WriteTimeout,
				};
				_SslStream.AuthenticateAsServer(_POP3Server.Certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
				_InboundStream = _SslStream;
            }

			#endregion

			#region protected members

			#region protected properties

			protected WaitedCommandStateEnum WaitedCommandState
			{
				get;
				private set;
			}

		    #endregion

            #region protected methods

			#region session events methods

			/// <summary>
			/// Timer callback on a thread-pool thread. The timer is disposed first so it cannot
			/// fire again. CloseState becomes ConnectionTimeOut only if authentication has not
			/// already set Success or Fail, and the error reply is best effort. The log line is
			/// written and the session disposed whatever happens.
			/// </summary>
			private void _CloseConnectionOnTimeOut(object stateInfo)
			{
				try
				{
					_DisposeTimer();
					if (CloseState == ConnectionCloseState.Unknown)
					{
						CloseState = ConnectionCloseState.ConnectionTimeOut;
					}
					_SendData("-ERR Connection timeout\r\n");
					// Short pause so the error reply can be written before Dispose closes the
					// stream.
					Thread.Sleep(100);
				}
				catch
                {
				}
				finally
				{
					_POP3Server.WriteToLog(
						String.Format("POP3[S] '{0}' Closed by timeout. Remote end point '{1}'",
							UserName ?? string.Empty, 
							RemoteEndPoint));
				}
				try
				{
					Dispose();
                }
				catch
				{

				}
			}

			/// <summary>
			/// Uses the same lock(this) as the code that calls Change on the timer, so disposal and
			/// rescheduling never overlap.
			/// </summary>
			private void _DisposeTimer()
			{
				lock (this)
				{
					if (_Timer != null)
					{
						Disposable.TryDisposeAndClear(ref _Timer);
					}
				}
			}

			/// <summary>
			/// Builds the RX log text. Any line read outside Command state is replaced by ***
			/// because it carries Base64 authentication data. PASS, APOP and AUTH keep only the
			/// verb, so 'pass secret' is logged as 'PASS ***'.
			/// </summary>
			private string _GetLogText(string textLine)
			{
				string trimmed = textLine.TrimEnd('\r', '\n', '\a');
				if (WaitedCommandState != WaitedCommandStateEnum.Command)
				{
					return "***";
				}
				string command = trimmed.TrimStart().Split(' ')[0].ToUpper();
				if (command == "PASS" || command == "APOP" || command == "AUTH")
				{
					return command + " ***";
				}
				return trimmed;
			}

			/// <summary>
			/// Callback for each line from the reader; a null line means the client closed the
			/// stream. Any exception in the handling below sends an -ERR with its message, logs it,
			/// reports it to OnException and disposes the session, so one failing line ends the
			/// connection.
			/// </summary>
			private void OnLineReaded(byte[] line)
            {
				// Callback threads vary, so the culture captured by Start is applied on every
				// call.
				if(_POP3Server.CultureInfo != null)
                {
					Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = _POP3Server.CultureInfo;
				}

                try
				{
					if (line == null)
					{
                        Dispose();
						return;
					}

					lock (this)
					{
						// Each received line restarts the idle timeout.
						if (_Timer != null)
						{
							_Timer.Change(_POP3Server.ConnectionTimeout, Timeout.Infinite);
						}
                    }

					string textLine = Encoding.Default.GetString(line);
                    
					if (LoggerFactory.Logger != null)
					{
						LoggerFactory.Logger.WriteInformation(this, "RX: " + _GetLogText(textLine));
					}

                    switch (WaitedCommandState)
					{
						// While NTLM/GSSAPI authentication runs on a pool thread, lines are only
						// decoded and queued for ReadData. A line whose decoding throws drops the
						// session back to Command state, which also ends ReadData's wait.
						case WaitedCommandStateEnum.DataNTLM:
							try
							{
								lock (_DataForNTLM)
                                {
									_DataForNTLM.Enqueue(
										EncodedStreamFactory.DecodeToBytes(textLine, TransferEncoding.Base64));
								}
							}
							catch
							{
                                WaitedCommandState = WaitedCommandStateEnum.Command;
							}
							break;
						case WaitedCommandStateEnum.Command:
							SwitchCommand(textLine);
							break;
						case WaitedCommandStateEnum.Plain:
							WaitedCommandState = WaitedCommandStateEnum.Command;
							_DoPlainAuthentication(textLine);
							break;
						case WaitedCommandStateEnum.UserName:
							// The state moves to Password before the reply, so the next line is
							// taken as the password.
							this.WaitedCommandState = WaitedCommandStateEnum.Password;
							this.UserName = EncodedStreamFactory.Decode(textLine, TransferEncoding.Base64);
							_SendData("+ UGFzc3dvcmQ6\r\n");
							break;
						case WaitedCommandStateEnum.Password:
						{
							WaitedCommandState = WaitedCommandStateEnum.Command;
							string password = EncodedStreamFactory.Decode(textLine, TransferEncoding.Base64);
							_DoAuthentication(password, string.Empty, AuthenticationType.Login);
							break;
						}
						case WaitedCommandStateEnum.CramMD5:
						{
							WaitedCommandState = WaitedCommandStateEnum.Command;
							// The decoded response must be exactly 'username digest'. Anything
							// else throws, and the catch below closes the session.
							string[] data = EncodedStreamFactory.Decode(textLine, TransferEncoding.Base64).Trim().Split(' ');
							if (data.Length != 2)
							{
								throw new InvalidOperationException("CRAM-MD5 parameters is invalid.");
							}
							this.UserName = data[0];
							_DoAuthentication(data[1], this._Challenge, AuthenticationType.Cram_Md5);
							break;
						}
						default:
							throw new InvalidOperationException("Invalid command state.");
					}
				}
				catch(Exception exception)
				{
					try
					{
						_SendData("-ERR Unexpected error. " + exception.Message + "\r\n");
						_POP3Server.WriteToLog(exception.ToString());
					}
					catch
					{
					}
					try
					{
						_POP3Server.OnException(exception);
					}
					catch
					{

					}
					try
					{
						Dispose();
					}
					catch
					{

					}
				}
			}

			#endregion

			/// <summary>
			/// Does nothing once Dispose has cleared the writer. Every reply restarts the idle
			/// timeout after the write.
			/// </summary>
			private void _SendData(string data)
			{
				if (_Writer == null)
				{
					return;
				}
				if (LoggerFactory.Logger != null)
				{
					LoggerFactory.Logger.WriteInformation(this, "TX: " + data.TrimEnd('\r', '\n', '\a'));
				}
				_Writer.Write(data);
				lock (this)
				{
					if (_Timer != null)
					{
						_Timer.Change(_POP3Server.ConnectionTimeout, Timeout.Infinite);
					}
				}
			}

			/// <summary>
			/// Builds the site from UserName, the secret and a salt, then asks the server to
			/// authenticate. The salt is empty, null, the greeting prefix or the CRAM challenge,
			/// depending on the mechanism. The state is reset to Command even if authentication
			/// throws, and the exception then reaches the caller.
			/// </summary>
			private void _DoAuthentication(string password, string salt, AuthenticationType authenticationType)
			{
				try
				{
					_POP3SessionSite = _POP3Server.AuthentificateUser(
						new AuthenticationSite(
							UserName, password, salt, authenticationType, this));
				}
				finally
				{
					WaitedCommandState = WaitedCommandStateEnum.Command;
				}

				// On success CloseState becomes Success, and the site's Login, if it has one,
				// replaces the name the client sent. On failure CloseState becomes Fail and
				// UserName is cleared, so USER is accepted again.
				if (_Authenticated)
				{
					CloseState = ConnectionCloseState.Success;
					if (!string.IsNullOrEmpty(_POP3SessionSite.Login))
					{
						UserName = _POP3SessionSite.Login;
					}
					_SendData("+OK Authentication successful.\r\n");
					_POP3Server.WriteToLog(String.Format("POP3[S] Authentication successful. Authentication type='{0}'. Username='{1}'. Endpoint='{2}'",
						authenticationType, UserName, RemoteEndPoint.ToString()));
				}
				else
				{
					CloseState = ConnectionCloseState.Fail;
					_SendData("-ERR Authentication failed\r\n");
					_POP3Server.WriteToLog(String.Format("POP3[S] Authentication failed. Authentication type='{0}'. Username='{1}'. Endpoint='{2}'",
						authenticationType, UserName, RemoteEndPoint.ToString()));
					UserName = String.Empty;
				}
			}

			/// <summary>
			/// Called once, after the session has been added to the server's table. A rejected
			/// address is closed without any reply. Otherwise the greeting, which arms the timer,
			/// goes out before reading starts.
			/// </summary>
			internal void StartProcessing()
			{
				try
				{
					if (!_POP3Server.ValidateClientAddress(RemoteEndPoint))
					{
						Dispose();
						return;
					}
					_MD5Prefix = '<' + Guid.NewGuid().ToString().ToLower() + '>';
					_SendData(string.Format("+OK Hello there. {0}\r\n", _MD5Prefix));
					_Reader.BeginRead();
					// Unknown marks a connected but not yet authenticated session, which the
					// security manager's limit events may close.
					CloseState = ConnectionCloseState.Unknown;
				}
				catch (Exception x)
				{
					_POP3Server.OnException(x);
					Dispose();
					return;
				}
			}

			/// <summary>
			/// The verb is the first space-separated word, upper-cased, so commands are
			/// case-insensitive. CodingHelper.GetArgsText supplies the rest of the line as
			/// arguments.
			/// </summary>
			private void SwitchCommand(string commandText)
			{
				string command = commandText.TrimStart().Split(' ')[0].ToUpper().Trim();
				string argsText = CodingHelper.GetArgsText(commandText, command);
				switch (command)
				{
					case "USER":
						USER(argsText);
						break;
					case "PASS":
						PASS(argsText);
						break;
					case "STAT":
						STAT();
						break;
					case "LIST":
						LIST(argsText);
						break;
					case "RETR":
						RETR(argsText);
						break;
					case "DELE":
						DELE(argsText);
						break;
					case "NOOP":
						NOOP();
						break;
					case "RSET":
						RSET();
						break;
					case "QUIT":
						QUIT();
						break;
					case "UIDL":
						UIDL(argsText);
						break;
					case "APOP":
						APOP(argsText);
						break;
					case "TOP":
						TOP(argsText);
						break;
					case "AUTH":
						AUTH(argsText);
						break;
					case "CAPA":
						CAPA();
						break;
					case "STLS":
						STLS();
						break;
					default:
						this._SendData("-ERR Invalid command\r\n");
						// The count is checked before it grows. With the default MaxBadCommands of
						// 8, the first eight unknown commands raise the count to 8 and the ninth
						// closes the session.
						if(_BadCmdCount > _POP3Server.MaxBadCommands - 1)
						{
							this._SendData("421 Too many bad commands, closing transmission channel\r\n");
							Thread.Sleep(100);
							Dispose();
						}
						else
						{
							_BadCmdCount++;
						}
						break;
				}	
			}

			/// <summary>
			/// Sends the standard refusal and returns false while no mailbox site exists.
			/// </summary>
			private bool _CheckAuthentication()
			{
				if (!_Authenticated)
				{
					_SendData("-ERR You must authenticate first\r\n");
					return false;
				}
				return true;
			}

			/// <summary>
			/// Refused when TLS is already active or no certificate exists. After the +OK, the
			/// handshake runs on this reader callback thread. A fresh reader and writer are then
			/// created on the SslStream and reading restarts.
			/// </summary>
			private void STLS()
			{
				if(this._SslStream != null)
				{
					this._SendData("-ERR Command not permitted when TLS active\r\n");
					return;
                }
				if(_POP3Server.Certificate == null)
				{
					this._SendData("-ERR Channel certificate not found\r\n");
					return;
                }
				_SendData("+OK Begin TLS negotiation\r\n");
				_StartSslSession();
				_CreateStreamReaderWriter();
				_Reader.BeginRead();
			}

			/// <summary>
			/// Advertises the server's SASL mechanisms. STLS is listed only when a certificate
			/// exists, the channel is not implicit TLS and no TLS has started. USER and PIPELINING
			/// follow the overridable flags, and the multi-line reply ends with a lone dot.
			/// </summary>
			private void CAPA()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("+OK Here's what I can do:\r\n");
				sb.Append("SASL ");
				sb.Append(AuthenticationTypeConverter.Join(_POP3Server.SupportedAuthenticationTypes, " "));
				sb.Append("\r\n");
				if(_POP3Server.Certificate != null && ((int)_POP3Server.ChannelType & (int)ChannelType.Tls) == 0 && this._SslStream == null)
				{
					sb.Append("STLS\r\n");
				}
				sb.Append("TOP\r\n");
				if(_POP3Server.IsUserAuthenticationSupported)
				{
					sb.Append("USER\r\n");
				}
				if(_POP3Server.IsPipeliningSupported)
				{
					sb.Append("PIPELINING\r\n");
				}
				sb.Append("UIDL\r\n");
				sb.Append(".\r\n");

				this._SendData(sb.ToString());
			}

			/// <summary>
			/// Only one name is held at a time: a second USER is refused while UserName is set, and
			/// a failed authentication clears it. The argument must be one non-empty word.
			/// </summary>
			private void USER(string argsText)
			{
				if (_Authenticated)
				{
					this._SendData("-ERR You are already authenticated\r\n");
					return;
				}
				if (!string.IsNullOrEmpty(UserName))
				{
					this._SendData("-ERR username is already specified, please specify password\r\n");
					return;
				}
				string[] args = argsText.Split(' ');
				if (argsText.Length <= 0 || args.Length != 1)
				{
					this._SendData("-ERR Syntax error. Syntax:{USER username}\r\n");
					return;
				}
				string username = args[0];
				this._SendData("+OK User:'" + username + "' ok \r\n");
				UserName = username;
			}

			/// <summary>
			/// Needs a prior USER. The whole argument, which must not contain a space, is the
			/// password, passed with a null salt as Plain authentication.
			/// </summary>
			private void PASS(string argsText)
			{
				if (_Authenticated)
				{
					_SendData("-ERR You are already authenticated\r\n");
					return;
				}
				if (string.IsNullOrEmpty(UserName))
				{
					_SendData("-ERR please specify username first\r\n");
					return;
				}
				string[] args = argsText.Split(' ');
				if (args.Length != 1)
				{
					_SendData("-ERR Syntax error. Syntax:{PASS userName}\r\n");
					return;
				}
				string password = args[0];
				_DoAuthentication(password, null, AuthenticationType.Plain);
			}

			/// <summary>
			/// Replies '+OK count size' using the mailbox site's totals.
			/// </summary>
			private void STAT()
			{
				if(!_CheckAuthentication())
				{
					return;
				}
				string result = "+OK " + 
					_POP3SessionSite.MessagesCount + /* total messages */ 
					" " + 
					_POP3SessionSite.TotalMessagesSize + /* total size */ 
					"\r\n";
				this._SendData(result);
			}

			/// <summary>
			/// With no argument it sends a header, one 'number size' line per message and a
			/// terminating dot; with one number it answers for that message alone. A zero
			/// MessageSize is reported as 333 in both forms.
			/// </summary>
			private void LIST(string argsText)
			{
				if(!_CheckAuthentication())
				{
					return;
                }
				string[] args = argsText.Split(' ');
				if (argsText.Length == 0)
				{
					this._SendData("+OK " + _POP3SessionSite.MessagesCount
									  + " messages (" + _POP3SessionSite.TotalMessagesSize + " octets)\r\n");
					foreach (Dravodor.InternetMail.POP3.POP3Message pop3Message in _POP3SessionSite.Messages)
					{
						this._SendData(pop3Message.MessageNr + " " + (pop3Message.MessageSize == 0 ? 333 : pop3Message.MessageSize) + "\r\n");
					}
					this._SendData(".\r\n");
					return;
				}
				if (args.Length == 1)
				{
					int messageNr;
					if(int.TryParse(args[0],out messageNr))
					{
						var pop3Message = _POP3SessionSite.GetMessage(messageNr);
						if(pop3Message != null)
						{
							this._SendData("+OK " + messageNr + " " + (pop3Message.MessageSize == 0 ? 333 : pop3Message.MessageSize) + "\r\n");
						}
						else
						{
							this._SendData("-ERR no such message, or marked for deletion\r\n");
                        }
					}
					else
					{
						this._SendData("-ERR message-number is invalid\r\n");
					}
					return;
				}
				this._SendData("-ERR Syntax error. Syntax:{LIST [messageNr]}\r\n");
			}

			/// <summary>
			/// After the +OK line, the message data is written to the current inbound stream
			/// through a logging wrapper and an end-line tracker, bypassing _Writer. The tracker
			/// then adds an end of line and a dot when its flags show the data did not already end
			/// with them.
			/// </summary>
			private void RETR(string argsText)
			{
				if(!_CheckAuthentication())
				{
					return;
				}
				string[] args = argsText.Split(' ');
				if (argsText.Length > 0 && (args.Length == 1))
				{
					int messageNr;
					if(int.TryParse(args[0],out messageNr))
					{
						Dravodor.InternetMail.POP3.POP3Message message = _POP3SessionSite.GetMessage(messageNr);
						if(message != null)
						{
							this._SendData("+OK " + message.MessageSize + " octets\r\n");

							var logger = new LoggingStream(this._InboundStream, this);
                            EndLineTrackingStream writeStream = new EndLineTrackingStream(logger);

							_POP3SessionSite.WriteMessageData(messageNr, writeStream);

                            if (!writeStream.IsEndLineInEndOfStream)
							{
								writeStream.WriteEndLine();
							}

							if (!writeStream.IsDotInEndOfStream)
							{
								/* per RFC 1939 .. indicates end of message .. (a termination octets)  */
								writeStream.WriteDot();
							}
						}
						else
						{
							this._SendData("-ERR no such message\r\n");
						}
					}
					else
					{
						this._SendData("-ERR message-number is invalid\r\n");
                    }
				}
				else
				{
					this._SendData("-ERR Syntax error. Syntax:{RETR messageNr}\r\n");
				}
			}

			/// <summary>
			/// Only marks the message for deletion; the mailbox site decides whether the number
			/// exists. QUIT's CommitChanges keeps the mark, while RSET or Dispose roll it back.
			/// </summary>
			private void DELE(string argsText)
			{
				if(!_CheckAuthentication())
				{
					return;
				}
				string[] args = argsText.Split(' ');
				if (argsText.Length > 0 && args.Length == 1)
				{
					int messageNr;
					if(int.TryParse(args[0],out messageNr))
					{
						this._SendData(_POP3SessionSite.DeleteMessage(messageNr) ? 
						  	"+OK marked for delete\r\n" :
						  	"-ERR no such message\r\n");
					}
					else
					{
						this._SendData("-ERR message-number is invalid\r\n");
					}
				}
				else
				{
					this._SendData("-ERR Syntax error. Syntax:{DELE messageNr}\r\n");
				}
			}


			/// <summary>
			/// Answers +OK only after authentication.
			/// </summary>
			private void NOOP()
			{
				if(!_CheckAuthentication())
				{
					return;
				}
				this._SendData("+OK\r\n");
			}

			/// <summary>
			/// Asks the mailbox site to roll back its pending changes.
			/// </summary>
			private void RSET()
			{
				if(!_CheckAuthentication())
				{
					return;
				}
				_POP3SessionSite.RollbackChanges();
				this._SendData("+OK\r\n");
			}
			
			/// <summary>
			/// The timer is disposed before committing so a slow commit cannot trigger the timeout
			/// close. Changes are committed only for an authenticated session, but the reply is
			/// sent and the session disposed either way.
			/// </summary>
			private void QUIT()
			{
				if(_Authenticated)
				{
					_DisposeTimer();
					_POP3SessionSite.CommitChanges();
				}
				_SendData("+OK POP3 server signing off\r\n");
				Thread.Sleep(100);
				Dispose();
			}

			/// <summary>
			/// Needs exactly two integers, the message number and then the line count. The site's
			/// text is sent unchanged between +OK and the terminating dot, and an empty or null
			/// result counts as no such message.
			/// </summary>
			private void TOP(string argsText)
			{
				if(!_CheckAuthentication())
				{
					return;
                }		
				string[] args = argsText.Split(' ');
				if (args.Length == 2)
				{
					int messageNr,linesCount;
					if(int.TryParse(args[0],out messageNr) && int.TryParse(args[1],out linesCount))
					{
						string lins = _POP3SessionSite.GetMessageTopLines(messageNr,linesCount);
						if(!string.IsNullOrEmpty(lins))
						{
							this._SendData("+OK\r\n");
							this._SendData(lins);
							this._SendData(".\r\n");
						}
						else
						{
							this._SendData("-ERR no such message\r\n");
                        }
					}
					else
					{
						this._SendData("-ERR message-number or number of lines is invalid\r\n");
					}
				}
				else
				{
					this._SendData("-ERR Syntax error. Syntax:{TOP messageNr nrLines}\r\n");
				}
			}



			/// <summary>
			/// Same shape as LIST, but each line carries the message's MessageID instead of its
			/// size.
			/// </summary>
			private void UIDL(string argsText)
			{
				if(!_CheckAuthentication())
				{
					return;
				}
				string[] args = argsText.Split(' ');
				if (argsText.Length == 0)
				{
					this._SendData("+OK\r\n");
					foreach (Dravodor.InternetMail.POP3.POP3Message pop3Message in _POP3SessionSite.Messages)
					{
						this._SendData(pop3Message.MessageNr + " " + pop3Message.MessageID + "\r\n");
					}
					this._SendData(".\r\n");
					return;
				}
				if (args.Length == 1)
				{
					int messageNr;
					if(int.TryParse(args[0], out messageNr))
					{
						Dravodor.InternetMail.POP3.POP3Message message = _POP3SessionSite.GetMessage(messageNr);
						if(message != null)
						{
							this._SendData("+OK " + messageNr + " " + message.MessageID + "\r\n");
						}
						else
						{
							this._SendData("-ERR no such message\r\n");
						}
					}
					else
					{
						this._SendData("-ERR message-number is invalid\r\n");
					}
					return;
				}
				this._SendData("-ERR Syntax error. Syntax:{UIDL [messageNr]}\r\n");
			}


			/// <summary>
			/// The digest goes to AuthentificateUser with this connection's greeting prefix as the
			/// salt, so it must be computed from the prefix sent on this connection.
			/// </summary>
			private void APOP(string argsText)
			{
				if((_POP3Server.SupportedAuthenticationTypes & AuthenticationType.Apop) == 0)
				{
					this._SendData("-ERR. Apop authentication type not supported.\r\n");
					return;
				}
				
				if (_Authenticated)
				{
					this._SendData("-ERR You are already authenticated\r\n");
					return;
				}
            
				string[] args = argsText.Split(' ');
				if (args.Length != 2)
				{
					_SendData("-ERR syntax error. Syntax:{APOP userName md5HexHash}\r\n");
					return;
				}
				UserName = args[0];
				string hash = args[1];
				_DoAuthentication(hash, _MD5Prefix, AuthenticationType.Apop);
			}


			/// <summary>
			/// A bare AUTH lists NTLM when supported. Otherwise the mechanism name picks the next
			/// WaitedCommandState and the first reply. An unsupported or unknown mechanism falls
			/// out of the switch to the final -ERR.
			/// </summary>
			private void AUTH(string argsText)
			{
				if(_Authenticated)
				{
					this._SendData("-ERR already authenticated\r\n");
					return;
				}
				if(string.IsNullOrEmpty(argsText))
				{
					if((_POP3Server.SupportedAuthenticationTypes & AuthenticationType.NTLM) != 0)
					{
						StringBuilder sb = new StringBuilder();

						sb.Append("+OK The operation completed successfully.\r\n");
						sb.Append("NTLM\r\n");
						sb.Append(".\r\n");
						this._SendData(sb.ToString());
						return;
					}
					this._SendData("-ERR. NTLM authentication type not supported.\r\n");
					return;
				}
				string[] args = argsText.Split(' ');
				switch (args[0].ToUpper())
				{
					case "PLAIN":
						if((_POP3Server.SupportedAuthenticationTypes & AuthenticationType.Plain) != 0)
						{
							if(args.Length < 2)
							{
								WaitedCommandState = WaitedCommandStateEnum.Plain;
								_SendData("+OK\r\n");
							}
							else
							{
								// An initial response on the AUTH line is used at once instead of
								// waiting for another line.
								_DoPlainAuthentication(args[1]);
							}
							return;
						}
						break;
					case "LOGIN":
						if((_POP3Server.SupportedAuthenticationTypes & AuthenticationType.Login) != 0)
						{
							WaitedCommandState = WaitedCommandStateEnum.UserName;
							_SendData("+ VXNlcm5hbWU6\r\n");
							return;
						}
						break;
					case "CRAM-MD5":
						if((_POP3Server.SupportedAuthenticationTypes & AuthenticationType.Cram_Md5) != 0)
						{
							WaitedCommandState = WaitedCommandStateEnum.CramMD5;
							// A fresh challenge is made for each attempt, sent Base64-encoded and
							// kept for checking the digest.
							_Challenge = '<' + Guid.NewGuid().ToString().ToLower() + '>';
							_SendData("+ " + Convert.ToBase64String(Encoding.Default.GetBytes(_Challenge)) + "\r\n");
							return;
						}
						break;
					case "GSSAPI":
					case "NTLM":
						if((_POP3Server.SupportedAuthenticationTypes & (AuthenticationType.GSSAPI | AuthenticationType.NTLM)) != 0)
						{
							WaitedCommandState = WaitedCommandStateEnum.DataNTLM;
							_SendData("+OK\r\n");
							// The wait in ReadData depends on OnLineReaded queuing further client
							// lines, so authentication is moved off the reader callback onto a
							// pool thread. Its exceptions go to OnException.
							ThreadPool.QueueUserWorkItem((object a) =>
								{
									try
									{
										_DoAuthentication(string.Empty, string.Empty, AuthenticationType.NTLM);
									}
									catch(Exception x)
									{
										_POP3Server.OnException(x);
                                    }
								}, "InternetMail -> POP3/NTLM auth process");
							return;
						}
						break;
				}
				this._SendData("-ERR Unrecognized authentication type.\r\n");
			}

			/// <summary>
			/// Decodes the Base64 PLAIN response and splits it on NUL. The second field is the user
			/// name and the third the password, so '\0user\0pw' authenticates 'user' with 'pw'.
			/// Fewer than three fields is rejected.
			/// </summary>
			private void _DoPlainAuthentication(string parameter)
			{
				string[] credentials = EncodedStreamFactory.Decode(parameter, TransferEncoding.Base64).Split('\0');
				if(credentials.Length < 3)
				{
					_SendData("-ERR Invalid data for PLAIN authentication type.\r\n");
					return;
				}
				UserName = credentials[1];
				_DoAuthentication(credentials[2], String.Empty, AuthenticationType.Plain);
			}
			#endregion

			#endregion

            #region public members
            #region public properties

            public string SessionID
			{
				get;
				protected set;
			}

            public DateTime SessionStartTime
			{
				get;
				protected set;
            }

			public string UserName
			{
				get;
				protected set;
			}

			public EndPoint LocalEndPoint
			{
				get;
				private set;
			}

			public EndPoint RemoteEndPoint
			{
				get;
				private set;
			}

			public object Tag
			{
				get;
				set;
            }

			/// <summary>
			/// Set by the session to Unknown, Success, Fail or ConnectionTimeOut. It is reported to
			/// the security manager when the session is removed, and the server's limit events
			/// choose sessions to close by it.
			/// </summary>
			public ConnectionCloseState CloseState
			{
				get;
				set;
			}
			#endregion

			#region public methods
			/// <summary>
			/// Sends one server message as a '+ ' continuation line holding the Base64 of the given
			/// bytes.
			/// </summary>
			public void WriteData(byte[] data, int offset, int count)
			{
				_SendData("+ " + Convert.ToBase64String(data, offset, count) + "\r\n");
			}

			/// <summary>
			/// Polls once per millisecond for a queued client message while the state is DataNTLM.
			/// Once the state leaves DataNTLM, after a decode failure, the end of authentication or
			/// Dispose, it returns an empty array instead of waiting.
			/// </summary>
			public byte[] ReadData
			{
				get
				{
					while (WaitedCommandState == WaitedCommandStateEnum.DataNTLM)
					{
						lock (_DataForNTLM)
						{
							if (_DataForNTLM.Count > 0)
							{
								return _DataForNTLM.Dequeue();
	                        }
						}
						Thread.Sleep(1);
					}
					return new byte[0];
				}
            }
			#endregion
			#endregion

	#region ILoggerSite Members

			/// <summary>
			/// Combines the server's LoggerName, which the base class leaves empty, with this
			/// object's hash code.
			/// </summary>
			public string SessionName
			{
				get
				{
					return _POP3Server.LoggerName + '.' + GetHashCode();
				}
			}
			public string LoggerName
			{
				get
				{
					return "POP3[S]";
				}
			}
			public bool WriteEnabled(bool sendMode)
			{
				return true;
			}

	#endregion

            #region IDisposable Members
			/// <summary>
			/// Dispose
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
			}

			/// <summary>
			/// Returning to Command ends any ReadData wait, and an authenticated session's pending
			/// changes are rolled back. Under lock(this) the timer is disposed first. The rest runs
			/// only while _InboundStream is still set, so later Dispose calls from timeout, QUIT or
			/// errors do nothing more.
			/// </summary>
			protected virtual void Dispose(bool disposing)
			{
				if(!disposing)
				{
					return;
                }
				WaitedCommandState = WaitedCommandStateEnum.Command;
				if (_Authenticated)
				{
					_POP3SessionSite.RollbackChanges();
				}
				lock(this)
				{
					_DisposeTimer();
					if(_InboundStream != null)
					{
						if (LoggerFactory.Logger != null)
						{
							LoggerFactory.Logger.WriteInformation(this, "Session closed.");
						}
						// Removal happens before the stream closes and uses the current
						// CloseState, so the security manager learns how the session ended.
						_POP3Server.RemoveSession(this);
						_InboundStream.Dispose();
						_InboundStream = null;
						_TcpClient.Close();
						_TcpClient = null;
						if(_POP3SessionSite != null)
						{
							_POP3SessionSite.Dispose();
							_POP3SessionSite = null;
						}
						if(_Reader != null)
						{
							_Reader.Close();
							_Reader = null;
						}
						if(_Writer != null)
						{
							_Writer.Close();
							_Writer = null;
						}
					}
				}
			}

	#endregion


		}
		
		#region private members

		/// <summary>
		/// Null while stopped; OnAcceptTcpClient re-arms accepting only while it is set.
		/// </summary>
		private TcpListener _POP3Listener;
		/// <summary>
		/// Sessions keyed by SessionID; every access locks the dictionary itself.
		/// </summary>
		private readonly Dictionary<string,POP3Session> _SessionTable = new Dictionary<string,POP3Session>();

		#endregion

        #region public members
		/// <summary>
		/// Constructor.
		/// </summary>
        protected POP3Server()
		{
			Address = "ALL";
			Port = 110;
			ConnectionTimeout = 300000; /* 5 mins */
			MaxBadCommands = 8;
			this.SocketSecurityManager = new SocketSecurityManager();
            // The security manager's lifetime copies the timeout at construction time, so later
            // changes to ConnectionTimeout do not reach it.
            SocketSecurityManager.ConnectionInformationLifeTime = ConnectionTimeout;
			// Limit events close sessions by CloseState, as the two handlers below show.
			SocketSecurityManager.OnTotalSessionCountExceeded += new EventHandler(_SocketSecurityManager_OnTotalSessionCountReached);
			SocketSecurityManager.OnTotalSessionCountNearlyExceeded += new EventHandler(_SocketSecurityManager_OnTotalSessionCountNearlyReached);
			SocketSecurityManager.OnError += SocketSecurityManager_OnError;
		}

		/// <summary>
		/// Forwards non-empty security manager error messages to the log.
		/// </summary>
		private void SocketSecurityManager_OnError(object sender, ErrorEventArgs e)
		{
			if (e == null || string.IsNullOrEmpty(e.Message))
			{
				return;
			}
			WriteToLog(e.Message);
        }

		/// <summary>
		/// Needed for implicit TLS and for STLS. When it is null, STLS is neither offered nor
		/// accepted.
		/// </summary>
		public abstract X509Certificate Certificate { get; }
		
		public virtual bool IsPipeliningSupported
		{
			get
			{
				return true;
			}
		
		}
		public virtual bool IsUserAuthenticationSupported
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Flags tested bitwise by CAPA, APOP and AUTH.
		/// </summary>
		public abstract AuthenticationType SupportedAuthenticationTypes { get; }
		/// <summary>
		/// Starts the POP3 server.
		/// </summary>
		public void Start()
		{
			// A second Start while already listening throws.
			if (_POP3Listener != null)
			{
				throw new InvalidOperationException();
			}
			// Empty or 'all' in any letter case binds every interface, using IPv6Any when UseIPv6
			// is set. Any other text must parse as an IP address.
			if (string.IsNullOrEmpty(Address) || string.Compare(Address, "all", StringComparison.OrdinalIgnoreCase) == 0)
			{
				_POP3Listener = new TcpListener(UseIPv6 ? IPAddress.IPv6Any : IPAddress.Any, Port);
			}
			else
			{
				_POP3Listener = new TcpListener(IPAddress.Parse(Address), Port);
			}
			// The caller's culture is stored for session callbacks, which apply it to their own
			// threads.
			CultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
			_POP3Listener.Start();
			_POP3Listener.BeginAcceptTcpClient(OnAcceptTcpClient, _POP3Listener);
		}

		public CultureInfo CultureInfo
		{
			get;
			private set;
        }

		/// <summary>
		/// Near the limit, only sessions that failed authentication are closed.
		/// </summary>
		private void _SocketSecurityManager_OnTotalSessionCountNearlyReached(object myObject, EventArgs myArgs)
		{
			_CloseConnectionsOnEvent(ConnectionCloseState.Fail);
		}
		
		/// <summary>
		/// At the limit, sessions still waiting to authenticate are closed as well; authenticated
		/// and timed-out sessions stay.
		/// </summary>
		private void _SocketSecurityManager_OnTotalSessionCountReached(object myObject, EventArgs myArgs)
		{
			_CloseConnectionsOnEvent(ConnectionCloseState.Unknown, ConnectionCloseState.Fail);
		}

		/// <summary>
		/// Takes a snapshot under the lock and disposes outside it, because each Dispose calls
		/// RemoveSession, which changes the table. A null or empty state list closes every session.
		/// </summary>
		private void _CloseConnectionsOnEvent(params ConnectionCloseState[] connectionCloseStates)
		{
			Dictionary<string, POP3Session> sessionTable;

			lock (_SessionTable)
			{
				sessionTable = new Dictionary<string, POP3Session>(_SessionTable);
			}
			List<POP3Session> toClose = new List<POP3Session>();
			foreach (KeyValuePair<string, POP3Session> sessionPair in sessionTable)
			{
				if (connectionCloseStates == null || connectionCloseStates.Length == 0 ||
					connectionCloseStates.Contains(sessionPair.Value.CloseState))
				{
					toClose.Add(sessionPair.Value);
				}
			}

			foreach (POP3Session session in toClose)
			{
				session.Dispose();
			}
		}
		/// <summary>
		/// Stops the POP3 server.
		/// </summary>
		public void Stop()
		{
			// Sessions are destroyed first. The listener is then stopped and cleared, so the
			// pending accept callback ends without re-arming.
			_DestroyAllSessions();
			if (_POP3Listener != null)
			{
				_POP3Listener.Stop();
			}
			_POP3Listener = null;
		}
		
		/// <summary>
		/// The table is emptied under the lock before disposing, so the sessions' RemoveSession
		/// calls find nothing left to remove.
		/// </summary>
		private void _DestroyAllSessions()
		{
			Dictionary<string, POP3Session> previousSessions;
			lock (_SessionTable)
			{
				previousSessions = new Dictionary<string, POP3Session>(_SessionTable);
				_SessionTable.Clear();
			}
			foreach (POP3Session session in previousSessions.Values)
			{
				session.Dispose();
			}
		}
		
		/// <summary>
		/// Dictionary.Add throws on a duplicate SessionID; the accept worker then closes the client
		/// and reports the exception.
		/// </summary>
		internal void AddSession(string sessionID, POP3Session session)
		{
			lock (_SessionTable)
			{
				_SessionTable.Add(sessionID, session);
			}
		}

		/// <summary>
		/// Called from session Dispose. It reports the close state to the security manager and logs
		/// any error message that comes back.
		/// </summary>
		internal void RemoveSession(POP3Session session)
		{
			string errorMessage = String.Empty;
			SocketSecurityManager.CloseConnection(session.RemoteEndPoint, session.CloseState, out errorMessage);
			if (!string.IsNullOrEmpty(errorMessage))
			{
				WriteToLog(errorMessage);
			}
			lock (_SessionTable)
			{
				_SessionTable.Remove(session.SessionID);
			}
		}

		/// <summary>
		/// Matches on UserName as each session currently holds it, under the table lock.
		/// </summary>
		internal bool IsUserLoggedIn(string userName)
		{
			lock (_SessionTable)
			{
				foreach (POP3Session session in _SessionTable.Values)
				{
					if (session.UserName == userName)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets or sets the address where POP3 server should listen. If the address is empty or "ALL",
		/// server will listen to all interfaces. Default value is "ALL"
        /// (all interfaces) and default port is 110.
		/// </summary>
		public string Address
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the port where POP3 server should listen. Default is 110.
		/// </summary>
		public int Port
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets POP3 connection timeout. Default value is 300000.
		/// </summary>
		public int ConnectionTimeout
		{
			get;
			set;
		}

		/// <summary>
		/// Number of unknown commands tolerated per session, as applied in SwitchCommand.
		/// </summary>
		public int MaxBadCommands
		{
			get;
			set;
		}

		public bool UseIPv6
		{
			get;
			set;
		}

		/// <summary>
		/// Occurs when POP3 server has unknown exception.
		/// </summary>
		/// <param name="ex">Exception happened.</param>
		protected virtual void OnException(Exception ex)
		{
		}

		/// <summary>
		/// Hook run by StartProcessing before the greeting; returning false closes the connection
		/// without a reply.
		/// </summary>
		protected virtual bool ValidateClientAddress(EndPoint remoteEndPoint)
		{
			return true;
		}

		/// <summary>
		/// When it includes Tls, every session starts TLS in its constructor.
		/// </summary>
		public ChannelType ChannelType
		{
			get;
			set;
		}
        #endregion


		/// <summary>
		/// Accept callback. Every path returns through the finally, which begins the next accept
		/// while the listener is set. An ObjectDisposedException means Stop has closed the
		/// listener.
		/// </summary>
		private void OnAcceptTcpClient(IAsyncResult result)
		{
			try
			{
				TcpListener listener = result.AsyncState as TcpListener;
				if (listener == null)
				{
					throw new InvalidOperationException();
				}
				TcpClient tcpClient = null;
				try
				{
					tcpClient = listener.EndAcceptTcpClient(result);
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				catch (Exception x)
				{
					try
					{
						OnException(x);
					}
					catch
					{
					}
				}
				if (tcpClient == null)
				{
					return;
				}
				EndPoint remoteEndPoint = tcpClient.Client.RemoteEndPoint;
				try
				{
					DeniedConnectionReasons deniedReason = 0;
					string errorMessage = String.Empty;
					if (SocketSecurityManager.CanOpenConnection(remoteEndPoint, out deniedReason, out errorMessage))
					{
						tcpClient.ReceiveTimeout = tcpClient.SendTimeout = ConnectionTimeout;
						// The session is built on a pool thread because its constructor may block
						// on a TLS handshake. Failures there close the client and go to
						// OnException.
						ThreadPool.QueueUserWorkItem(state =>
						{
							try
							{
								POP3Session session = new POP3Session(tcpClient, this);
								AddSession(session.SessionID, session);
								session.StartProcessing();
							}
							catch (Exception x)
							{
								try
								{
									tcpClient.Close();
								}
								catch
								{
								}
								try
								{
									OnException(x);
								}
								catch
								{
								}
							}
						});
					}
					else
					{
						// Refused connections are logged by reason and closed without any POP3
						// reply.
						switch (deniedReason)
						{
							case DeniedConnectionReasons.TotalSessionCountExceeded:
								WriteToLog(string.Format("POP3[S] Maximum sessions count exceeded for POP3 Session from {0}", remoteEndPoint));
								break;
							case DeniedConnectionReasons.UndefinedRemoteEndpoint:
								WriteToLog(String.Format("POP3[S] Can not obtain remote EndPoint for POP3 Session"));
								break;
							case DeniedConnectionReasons.MaximumHostConnectionsCountExceeded:
								WriteToLog(string.Format("POP3[S] Maximum connections from one host for POP3 Session from {0}", remoteEndPoint));
								break;
							case DeniedConnectionReasons.BlackListedAddress:
								WriteToLog(String.Format("POP3[S] Remote address '{0}' is blacklisted in POP3 Session", remoteEndPoint));
								break;
							default:
								WriteToLog(String.Format("POP3[S] Blocked POP3 session from {0}", remoteEndPoint));
								break;
						}


						try
						{
							tcpClient.Close();
						}
						catch
						{
						}
					}
					return;
				}
				catch (Exception x)
				{
					try
					{
						tcpClient.Close();
					}
					catch (Exception tcx)
					{
						Trace.WriteLine(tcx);
					}
					try
					{
						OnException(x);
					}
					catch
					{

					}
					return;
				}
			}
			finally
			{
				try
				{
					if (_POP3Listener != null)
					{
						_POP3Listener.BeginAcceptTcpClient(OnAcceptTcpClient, _POP3Listener);
					}
				}
				catch (Exception x)
				{
					try
					{
						OnException(x);
					}
					catch
					{
					}
				}
			}
		}

        #region IDisposable Members
		/// <summary>
		///  Cleans up any resources being used.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Stops listening and ends all sessions, then unhooks the security manager events before
		/// disposing it.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Stop();
				if(SocketSecurityManager != null)
				{
					SocketSecurityManager.OnError -= SocketSecurityManager_OnError;
					SocketSecurityManager.OnTotalSessionCountExceeded -= _SocketSecurityManager_OnTotalSessionCountReached;
					SocketSecurityManager.OnTotalSessionCountNearlyExceeded -= _SocketSecurityManager_OnTotalSessionCountNearlyReached;
					((IDisposable)SocketSecurityManager).Dispose();
				}
			}
		}
        #endregion

		#region ILoggerSite Members
		/// <summary>
		/// Logs with the server as the ILoggerSite when a logger is configured.
		/// </summary>
		public virtual void WriteToLog(string message)
		{
			if(LoggerFactory.Logger != null)
			{
				LoggerFactory.Logger.WriteInformation(this, message);
			}
        }
		/// <summary>
		/// Returns the mailbox site for valid credentials, or null to reject. Sessions treat a
		/// non-null result as authenticated.
		/// </summary>
		public abstract IPOP3SessionSite AuthentificateUser(IAuthenticationSite authenticationSite);

		public ISocketSecurityManager SocketSecurityManager
		{
			get;
			protected set;
		}

		/// <summary>
		/// Server location name.
		/// </summary>
		public virtual string SessionName
		{
			get
			{
				return "POP3[S]";
			}
		}
		public virtual string LoggerName
		{
			get
			{
				return String.Empty;
			}
		}
		
		public bool WriteEnabled(bool sendMode)
		{
			return true;
		}
		
		#endregion
	}
}
