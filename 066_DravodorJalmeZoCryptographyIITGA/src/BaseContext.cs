/*
 * Feeds data chunks into a running digest, or into a verify stream for the verifier type, and
 * stores the finished digest for subclasses. Callers pass each chunk to UpdateHash and then call
 * EndHash. The provider's UseMobileID flag chooses between a managed SHA-256 and the EUSignCP
 * library, so both calls must see the same flag value.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using System;
using System.Security.Cryptography;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
	public abstract class BaseContext : InitializeEUSignCP, IHashUpdatable, IDisposable
	{
		private byte[] _Hash;
		private bool disposed = false; // To detect redundant calls  
		/// <summary>
		/// Used only when UseMobileID is set; EndHash swaps in a new instance after each digest.
		/// </summary>
		private SHA256 _SHA256 = SHA256.Create();

		public BaseContext(ProviderContext providerContext, ICryptoProviderContext serverProviderContext)
		{
			ProviderContext = providerContext;
			ServerProviderContext = serverProviderContext;

			// A one-byte hash is run through the library and its result is dropped; nothing from
			// it is kept.
			if (EUSignCP.IEUSignCP.IsInitialized())
			{
				var someData = new byte[] { 0x01 };
				EUSignCP.IEUSignCP.HashDataContinue(someData);
				byte[] someHash;
				EUSignCP.IEUSignCP.HashDataEnd(out someHash);
			}
		}


		protected ICryptoProviderContext ServerProviderContext { get; set; }

		public ProviderContext ProviderContext { get; protected set; }

		protected byte[] Hash
		{
			get { return _Hash; }
		}

		public void UpdateHash(byte[] data)
		{
			// This is an exact type match, so a subclass of DigitalSignatureVerifierContext takes
			// the hashing branch.
			if (this.GetType() == typeof(DigitalSignatureVerifierContext))
				EUSignCP.IEUSignCP.VerifyDataContinue(data);
			else
			{
				if (ProviderContext.Provider.UseMobileID)
					_SHA256.TransformBlock(data, 0, data.Length, null, 0);
				else
					EUSignCP.IEUSignCP.HashDataContinue(data);
			}
		}

		protected void EndHash()
		{
			byte[] hash = null;
			if (ProviderContext.Provider.UseMobileID)
			{
				// The empty final block closes the digest; Hash cannot be read before this call.
				_SHA256.TransformFinalBlock(new byte[] { }, 0, 0);
				hash = _SHA256.Hash;
				// The new instance gives the next UpdateHash a fresh digest.
				_SHA256 = SHA256.Create();
			}
			else
				EUSignCP.IEUSignCP.HashDataEnd(out hash);
			_Hash = hash;
		}

		public void Dispose()
		{
			// Dispose of unmanaged resources.
			Dispose(true);
			// Suppress finalization.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (disposing)
				{
					// Dispose managed resources.
					this.ProviderContext = null;
					this._Hash = null;

					if (ServerProviderContext != null)
					{
						((IDisposable)ServerProviderContext).Dispose();
						ServerProviderContext = null;
					}
				}
				// Note disposing has been done.
				disposed = true;
			}
		}

		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager Manager
		{
			get
			{
				// The server context's manager takes priority; the fallback reads the session
				// through ProviderContext, which must be set.
				if (ServerProviderContext != null)
					return ServerProviderContext.Manager;
				return ProviderContext.Site.Session.ObjectDataManager.DigitalSignatureManager;
			}
		}
	}
}
