/*
 * Provides a shared trace source named "EDI" at Information level. Its helper methods write
 * Verbose and Error events, and its ITrace methods forward to them. TraceVerbose and TraceError
 * carry Conditional("TRACE"), so calls to them, including the forwarding calls here, vanish from
 * builds without TRACE. LogDigitalSignature writes a signature as Base64 next to a message and an
 * exception.
 */
using System;
using System.Diagnostics;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI.TraceSources
{
	internal class Main : TraceSource, ITrace
	{
		public static readonly Main Instance = new Main();

		public Main()
			: base("EDI", SourceLevels.Information)
		{}

		/// <summary>
		/// Derived sources get "EDI" prefixed to the given name, so "Sign" becomes "EDISign".
		/// </summary>
		protected Main(string name)
			: base("EDI" + name, SourceLevels.Information)
		{}

		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			TraceEvent(TraceEventType.Verbose, 0, message);
		}

		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Verbose, 0, message, args);
		}

		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			TraceEvent(TraceEventType.Error, 0, message);
		}

		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Error, 0, message, args);
		}

#region ITrace
		public void Verbose(string message)
		{
			TraceVerbose( message );
		}

		public void Verbose(string message, params object[] args)
		{
			TraceVerbose( message, args );
		}

		public void Error(string message)
		{
			TraceError( message );
		}

		public void Error(string message, params object[] args)
		{
			TraceError( message, args );
		}
#endregion

		/// <summary>
		/// Null and empty arrays get different placeholder texts, so the log tells them apart.
		/// Otherwise a 3-byte array becomes 4 Base64 characters.
		/// </summary>
		static string _GetSafeB64(byte[] signatureBody)
		{
			if (signatureBody == null)
			{
				return "null";
			}

			if (signatureBody.Length == 0)
			{
				return "(Length==0)";
			}

			return Convert.ToBase64String(signatureBody);
		}

		public static void LogDigitalSignature(string message, byte[] signatureBody, Exception ex)
		{
			Instance.TraceInformation(string.Format("{0} base64:{1}   : {2}", message, _GetSafeB64(signatureBody), ex));
		}

		public static void LogDigitalSignature(string message, string fileWithSignatureBody, Exception ex)
		{
			// The whole file is read into memory. If File.ReadAllBytes cannot read it, the
			// exception leaves this method and nothing is logged.
			byte[] signatureBody = System.IO.File.ReadAllBytes(fileWithSignatureBody);
			Instance.TraceInformation(string.Format("{0} base64:{1}   : {2}", message, _GetSafeB64(signatureBody), ex));
		}
	}
}
