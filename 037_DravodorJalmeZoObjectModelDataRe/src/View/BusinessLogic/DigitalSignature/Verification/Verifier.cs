using System;
using System.IO;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.Cryptography;
using DigitalSignatureContext = Dravodor.JalmeZo.Cryptography.Inter.DigitalSignatureContext;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
	/// <summary>
	/// Checks a fixed list of signatures on one background thread. Each signature is marked
	/// CheckProcessing and then Valid or Invalid in States; the combined state (Invalid if any
	/// signature is invalid, else Valid) is raised at the end.
	/// </summary>
	public class Verifier : IVerifier
	{
		public event SignatureVerify OnSignatureVerifyStarting;
		public event SignatureVerify OnSignatureVerified;
		public event SignaturesVerified OnSignaturesVerified;

		private readonly ISession _Session;
		private readonly DS.OID[] _Signatures;
		private Thread _Thread;
		private bool _Disposed;

		public Verifier(ISession session, DS.OID[] signatures)
		{
			_Session = session;
			_Signatures = signatures ?? new DS.OID[0];
			States = new SignaturesStatesCalculator();
		}

		public ISignatureStateCalculator States { get; set; }

		public bool IsBusy
		{
			get
			{
				lock (this)
				{
					return _Thread != null;
				}
			}
		}

		/// <summary>
		/// A call while a check is running, or after Dispose, is ignored.
		/// </summary>
		public void StartCheck()
		{
			lock (this)
			{
				if (_Thread != null || _Disposed)
					return;

				_Thread = new Thread(_Check);
				_Thread.IsBackground = true;
				_Thread.Name = typeof(Verifier).FullName;
				_Thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
				_Thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
				_Thread.Start();
			}
		}

		private void _Check()
		{
			SignatureState total = SignatureState.Valid;
			try
			{
				// The worker uses a session of its own, not the caller's.
				using (ISession session = _Session.Clone())
				using (DigitalSignatureContext context = new DigitalSignatureContext(session))
				{
					foreach (DS.OID signature in _Signatures)
					{
						lock (this)
						{
							if (_Disposed)
								return;
						}

						_SetState(signature, SignatureState.CheckProcessing, null);
						if (OnSignatureVerifyStarting != null)
							OnSignatureVerifyStarting(this, new SignatureVerifyEventArgs(signature, SignatureState.CheckProcessing));

						string description;
						SignatureState state = _Verify(context, signature, out description);
						if (state == SignatureState.Invalid)
							total = SignatureState.Invalid;

						_SetState(signature, state, description);
						if (OnSignatureVerified != null)
							OnSignatureVerified(this, new SignatureVerifyEventArgs(signature, state));
					}
				}
			}
			catch (Exception)
			{
				// A failure outside a single signature's check (no session, no provider, a handler
				// that throws) ends the run with an Invalid summary; the state read so far stays.
				total = SignatureState.Invalid;
			}
			finally
			{
				lock (this)
				{
					_Thread = null;
				}
			}

			// Cleared before the summary event, so IsBusy is already false inside its handlers.
			SignaturesVerified handler = OnSignaturesVerified;
			if (handler != null)
				handler(this, new SignaturesVerifyEventArgs(total));
		}

		/// <summary>
		/// The provider's log text becomes the description; a failure counts as Invalid with its
		/// message as the description.
		/// </summary>
		private static SignatureState _Verify(DigitalSignatureContext context, DS.OID signature, out string description)
		{
			try
			{
				StringWriter log = new StringWriter();
				bool valid = context.VerifySignature(signature, log);
				description = log.ToString();
				return valid ? SignatureState.Valid : SignatureState.Invalid;
			}
			catch (CryptographyException exception)
			{
				description = exception.Message;
			}
			catch (FileNotFoundException)
			{
				description = Resource.CryptoProviderFileNotFound;
			}
			catch (Exception exception)
			{
				description = exception.ToString();
			}
			return SignatureState.Invalid;
		}

		private void _SetState(DS.OID signature, SignatureState state, string description)
		{
			ISignatureStateCalculator states = States;
			lock (states)
			{
				states.SetState(signature, state, description);
			}
		}

		/// <summary>
		/// A running check stops before its next signature and raises no summary.
		/// </summary>
		public void Dispose()
		{
			lock (this)
			{
				_Disposed = true;
			}
		}
	}
}
