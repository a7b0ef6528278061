/*
 * Holds the signature bytes it is given, and leaves the work of verifying them and of reading the
 * signer's certificate to _VerifySignature and GetSignerCertificateInfo. One VerifySignature
 * overload writes any error text to the supplied writer; the other drops it.
 * GetSignerCertificateInfoFromSignature first replaces the stored signature and then reads the
 * signer details from it.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.Cryptography;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;

namespace MiroRia
{
internal partial class DigitalSignatureVerifierContext : BaseSignatureContext, Dravodor.JalmeZo.Cryptography.IDigitalSignatureVerifierContext,
        Dravodor.JalmeZo.Cryptography.ISignerCertificateInfo
{
    public DigitalSignatureVerifierContext(ProviderContext providerContext, Byte[] signature)
        : base(providerContext, signature)
		{
			// If storing the signature throws, the base resources are released before rethrowing,
			// because the caller never gets an object to dispose.
			try
			{
				SetSignature(signature);
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

    public virtual Dravodor.JalmeZo.Cryptography.VerificationInfo VerifySignature(System.IO.TextWriter textWriter)
	{
        String errorString = null;
        Dravodor.JalmeZo.Cryptography.VerificationInfo vi = _VerifySignature(out errorString);
        // Null or whitespace-only error text is not written, so the writer is used only when there
        // is something to report.
        if (!String.IsNullOrWhiteSpace(errorString))
        {
           textWriter.Write(errorString);
        }
		return vi;
	}

    public virtual Dravodor.JalmeZo.Cryptography.VerificationInfo VerifySignature()
    {
        String errorString = null;
        return _VerifySignature(out errorString);
    }

			/// <summary>
			/// ћенеджер подписи.
			/// </summary>
	public virtual Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager Manager
	{
		get
			{ return this.ProviderContext.Provider.Site.Session.ObjectDataManager.DigitalSignatureManager; }
	}

    public virtual void SetSignature(Byte[] signature)
    {
      _Signature = signature;
    }


    public virtual void GetSignerCertificateInfoFromSignature(Byte[] signature, out String signerName, out String signerSerialNumber, out String certificateValidDate)
    {
      signerName = null;
      signerSerialNumber = null;
      certificateValidDate = null;
      // This replaces the stored signature, so later verification on this context uses these
      // bytes.
      SetSignature(signature);
      GetSignerCertificateInfo(out signerName, out signerSerialNumber, out certificateValidDate);
    }

    protected override void Initialize(Object args)
    {
    }

    private Byte[] _Signature;
}
}
