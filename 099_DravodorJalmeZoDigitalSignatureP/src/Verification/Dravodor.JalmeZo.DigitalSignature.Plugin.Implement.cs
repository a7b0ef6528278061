/*
 * Tracks verification results for signature objects and runs the verification on a background
 * thread. SignaturesStatesCalculator stores one VerificationInfo per signature id and maps each
 * state to an image. Verifier walks its array of signature ids and marks each one CheckProcessing.
 * It then verifies each id through a lazily created DigitalSignatureContext on a cloned session
 * and stores the result. It raises a per-signature event before and after each id, and finally one
 * summary event with the combined state. _Thread and disposed are guarded by lock(this), and
 * calculator updates by lock(States). All events fire on the worker thread, except the empty-list
 * summary, which fires on the caller's thread.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
//
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

using DS;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.Verification
{
	public class SignaturesStatesCalculator : ISignatureStateCalculator
	{
		/// <summary>
		/// Keys are matched with the Converters OID comparer. A second SetState for the same id
		/// replaces the earlier entry.
		/// </summary>
		Dictionary<DS.OID, VerificationInfo> _VerificationResults = new Dictionary<DS.OID, VerificationInfo>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		ImageList _ImageList = new ImageList();

		/// <summary>
		/// GetStateImage indexes this list by the integer value of SignatureState, so the insertion
		/// order must follow the enum's numbering.
		/// </summary>
		public SignaturesStatesCalculator()
		{
			_ImageList.Images.Add(Resource.ImageUnknown);
			_ImageList.Images.Add(Resource.ImageValid);
			_ImageList.Images.Add(Resource.ImageInvalid);
			_ImageList.Images.Add(Resource.ImageChecking);
		}

		public void SetState(DS.OID objId, VerificationInfo verificationInfo)
		{
			_VerificationResults[objId] = verificationInfo;
		}

		/// <summary>
		/// An unknown id yields None and an empty description. A stored entry's Description can be
		/// null when verification produced no log text.
		/// </summary>
		public SignatureState GetState(DS.OID objId, out string descriptionText)
		{
			SignatureState state = SignatureState.None;
			descriptionText = string.Empty;

			VerificationInfo verificationInfo;
			if (_VerificationResults.TryGetValue(objId, out verificationInfo))
			{
				state = verificationInfo.State;
				descriptionText = verificationInfo.Description;
			}

			return state;
		}

		public Image GetStateImage(SignatureState state)
		{
			return _ImageList.Images[(int)state];
		}

		/// <summary>
		/// DateTime.MinValue means that no result is stored; callers test for it to show an empty
		/// value.
		/// </summary>
		public DateTime GetTimeStamp(DS.OID objId)
		{
			DateTime timeStamp = DateTime.MinValue;

			VerificationInfo verificationInfo;
			if (_VerificationResults.TryGetValue(objId, out verificationInfo))
			{
				timeStamp = verificationInfo.TimeStamp;
			}

			return timeStamp;
		}
	}

	public class Verifier : IVerifier, IDisposable
	{
		public event SignatureVerify OnSignatureVerifyStarting;
		public event SignatureVerify OnSignatureVerified;
		public event SignaturesVerified OnSignaturesVerified;

		DS.OID[] _Signatures = null;
		ISession _Session = null;

		Thread _Thread = null;

		public Verifier(ISession session, DS.OID[] signatures)
		{
			// The worker thread uses this clone rather than the caller's session.
			_Session = session.Clone();
			_Signatures = signatures;
		}

		/// <summary>
		/// This object is also the lock used around every SetState call on the worker thread.
		/// </summary>
		protected ISignatureStateCalculator _States = new SignaturesStatesCalculator();
		public ISignatureStateCalculator States
		{
			get { return _States; }
			set { _States = value; }
		}

		Cryptography.DigitalSignatureContext _DigitalSignatureContext = null;
		Cryptography.DigitalSignatureContext DigitalSignatureContext
		{
			get
			{
				if (null == _DigitalSignatureContext)
				{
					_DigitalSignatureContext = new global::Dravodor.JalmeZo.Cryptography.DigitalSignatureContext(_Session);
				}

				return _DigitalSignatureContext;
			}
		}

		/// <summary>
		/// The parentObject argument receives the Verifier itself from StartCheck and is not read
		/// here.
		/// </summary>
		public void ThreadProc(object parentObject)
		{
			bool summaryRaised = false;
			try
			{
				if (null == _Signatures)
					return;

				SignatureState complexCheckState = SignatureState.None;
				int i = 0;
				for (; i < _Signatures.Length; i++)
				{
					bool is_main_thread_destroyed = false;

					DS.OID signatureId = _Signatures[i];

					// The id is marked as in progress before verification starts, so readers of
					// GetState see CheckProcessing while the check runs.
					lock (States)
					{
						VerificationInfo verificationInfo = new VerificationInfo();
						verificationInfo.State = SignatureState.CheckProcessing;
						States.SetState(signatureId, verificationInfo);
					}
					if (null != OnSignatureVerifyStarting)
					{
						OnSignatureVerifyStarting(this, new SignatureVerifyEventArgs(signatureId, SignatureState.CheckProcessing));
					}

					DateTime timeStamp = DateTime.MinValue;
					SignatureState state = SignatureState.None;
					string description = null;

					try
					{
						// Non-empty captured log text becomes the description. Otherwise the
						// description stays null, and the display falls back to a generic Valid or
						// Invalid text.
						StringWriter captureLog = new StringWriter();
						Cryptography.VerificationInfo verificationInfo = DigitalSignatureContext.VerifySignature(signatureId, captureLog);
						state = verificationInfo.Result ? SignatureState.Valid : SignatureState.Invalid;
						timeStamp = verificationInfo.TimeStamp;

						string logText = captureLog.GetStringBuilder().ToString();
						if (!string.IsNullOrEmpty(logText))
							description = logText;
					}
					catch (CryptographyException exc)
					{
						description = exc.Message;
						state = SignatureState.Invalid;
					}
					catch (FileNotFoundException exc)
					{
						state = SignatureState.Invalid;
						// Only the missing file's name, not its full path, goes into the message.
						string fileName = Path.GetFileName(exc.FileName);
						description = string.Format(Resource.CryptoProviderFileNotFound, fileName);
					}
					catch (Exception exc)
					{
						state = SignatureState.Invalid;
						description = exc.ToString();
					}

					// Disposal is detected only after the current verification finishes. That
					// result is still stored and announced before the loop breaks.
					lock (this)
					{
						if (disposed)
						{
							is_main_thread_destroyed = true;
						}
					}

					lock (States)
					{
						VerificationInfo verificationInfo = new VerificationInfo();
						verificationInfo.State = state;
						verificationInfo.Description = description;
						verificationInfo.TimeStamp = timeStamp;
						States.SetState(signatureId, verificationInfo);
					}

					// Once any signature is Invalid, the summary stays Invalid. Otherwise it
					// follows the latest result: for example, Valid, Invalid, Valid gives Invalid,
					// and Valid, Valid gives Valid.
					if (SignatureState.Invalid != complexCheckState)
					{
						complexCheckState = state;
					}

					if (null != OnSignatureVerified)
					{
						OnSignatureVerified(this, new SignatureVerifyEventArgs(signatureId, state));
					}

					// The loop stops on disposal, or on an Invalid result while more ids remain
					// and the user does not answer Yes. For example, with Length 3 and i = 2,
					// Length - i is 1, so the last id never prompts.
					if (is_main_thread_destroyed
						|| (SignatureState.Invalid == state && 1 != (_Signatures.Length - i)
							&& DialogResult.Yes != MessageBox.Show(Resource.SignatureQuestionText, Resource.SignatureInvalid, MessageBoxButtons.YesNo, MessageBoxIcon.Question)))
					{
						break;
					}
				}

				// _Thread is cleared before the summary, so handlers see IsBusy as false and can
				// start a new check.
				lock (this)
				{
					_Thread = null;
				}
				summaryRaised = true;
				_FireSignaturesVerified(complexCheckState);
			}
			catch (ThreadAbortException)
			{
				// Abort and interrupt are rethrown. Any other failure is swallowed, and an Invalid
				// summary event is raised if none was raised yet.
				throw;
			}
			catch (ThreadInterruptedException)
			{
				throw;
			}
			catch
			{
				// summaryRaised keeps a handler exception from producing a second, Invalid
				// summary.
				if (!summaryRaised)
				{
					lock (this)
					{
						_Thread = null;
					}
					try
					{
						_FireSignaturesVerified(SignatureState.Invalid);
					}
					catch
					{
					}
				}
			}
			finally
			{
				lock (this)
				{
					_Thread = null;
				}
			}
		}

		/// <summary>
		/// The invocation list is copied under the lock and invoked outside it, and nothing is
		/// raised after disposal. Because DynamicInvoke wraps a handler's exception in
		/// TargetInvocationException, such an exception stops the remaining handlers.
		/// </summary>
		void _FireSignaturesVerified(SignatureState complexCheckState)
		{
			Delegate[] delegates = null;
			lock (this)
			{
				if (!disposed)
				{
					if (OnSignaturesVerified != null)
					{
						delegates = OnSignaturesVerified.GetInvocationList();
					}
				}
			}

			if (null != delegates)
			{
				for (int i = 0; i < delegates.Length; i++)
				{
					if (delegates[i] != null)
						delegates[i].DynamicInvoke(this, new SignaturesVerifyEventArgs(complexCheckState));
				}
			}
		}

		bool _ThreadIsRunning
		{
			get
			{
				lock (this)
				{
					return null != _Thread;
				}
			}
		}

		public bool IsBusy
		{
			get { return _ThreadIsRunning; }
		}

		/// <summary>
		/// A second call while a check is running does nothing. A null or empty id list reports
		/// Valid immediately, on the caller's thread.
		/// </summary>
		public void StartCheck()
		{
			if (_ThreadIsRunning)
			{
				return;
			}

			if (null != _Signatures && 0 != _Signatures.Length)
			{
				lock (this)
				{
					_Thread = new Thread(ThreadProc);
					_Thread.IsBackground = true;
					_Thread.Name = typeof(Verifier).FullName;
					// The cultures are copied so that resource strings on the worker thread match
					// the caller's language.
					_Thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
					_Thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
					_Thread.Start(this);
				}
			}
			else
			{
				_FireSignaturesVerified(SignatureState.Valid);
			}
		}

		~Verifier()
		{
			Dispose(false);
		}

		/// <summary>
		/// Sets disposed under the same lock the worker checks, then aborts the worker if it is
		/// still registered.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			lock (this)
			{
				disposed = true;
				if (null != _Thread)
				{
					_Thread.Abort();
				}
			}
		}

		#region IDisposable Members

		/// <summary>
		/// This flag is read and written only under lock(this).
		/// </summary>
		bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}

}
