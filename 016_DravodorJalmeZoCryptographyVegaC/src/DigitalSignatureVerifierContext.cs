/*
 * Checks a signature against content fed in through UpdateHash and reports details of the signer's
 * certificate. SetSignature parses the signature once and keeps the certificate of its first
 * signer, which the display and certificate-info methods read. VerifySignature runs VegaCOM
 * verification of the stored signature again, this time over the buffered bytes. The FromSignature
 * methods swap in a new signature first, so later calls on the same instance use it as well.
 */
namespace Dravodor.JalmeZo.Cryptography.VegaCom
{
    using System;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
	using VegaCOM;

    class DigitalSignatureVerifierContext : BaseContext, IDigitalSignatureVerifierContext, ISignerCertificateInfo
    {
        byte[] _Signature;
        ICertificate _Certificate;

        public DigitalSignatureVerifierContext( ProviderContext providerContext, byte[] signature, ICryptoProviderContext serverProviderContext )
            : base( providerContext, serverProviderContext )
        {
            this.SetSignature( signature );
        }

        #region IDigitalSignatureVerifierContext Members

        public void SetSignature( byte[] signature )
        {
            // A null signature is ignored, and any earlier signature and certificate stay in
            // place.
            if( signature == null )
                return;

            _Signature = signature;
            var data = new SignedDataClass();
            // Verify runs over a one-byte placeholder content and its result is discarded. Only
            // the parsed Signers are read.
            data.Content = new byte[] { 0 };
            var val = System.Convert.ToBase64String( signature );
            data.Verify( val, VEGACOM_ENCODING_TYPE.VEGACOM_ENCODING_TYPE_BASE64, true, 0 );
            // Signers is indexed from 1 here. With no signers, the previous certificate is kept.
            if( data.Signers != null && data.Signers.Count > 0 )
            {
                var signer = (Signer)(data.Signers[ 1 ]);
                _Certificate = signer.Certificate;
            }

            return;
        }

        public VerificationInfo ShowVerificationInformation( object parentWindow )
        {
            if( _Certificate != null )
            {
                try
                {
					// Shows the standard .NET certificate dialog owned by parentWindow. Any
					// failure, including a parentWindow that is not an IWin32Window, falls back to
					// VegaCOM's own Display.
					var x509Cert = new System.Security.Cryptography.X509Certificates.X509Certificate2( (byte[])_Certificate.Export( VEGACOM_ENCODING_TYPE.VEGACOM_ENCODING_TYPE_BINARY ) );

                    System.Windows.Forms.IWin32Window parentForm = (System.Windows.Forms.IWin32Window)parentWindow;
                    System.Security.Cryptography.X509Certificates.X509Certificate2UI.DisplayCertificate( x509Cert, parentForm.Handle );
                }
                catch
                {
                    _Certificate.Display();
                }
            }
            // Result is true whether or not a certificate was shown, and the signature itself is
            // not verified here.
            return new VerificationInfo() { Result = true };
        }

        public VerificationInfo VerifySignature()
        {
            string m;
            bool signVerified = _VerifySignature( out m );
            return new VerificationInfo() { Result = signVerified };
        }

        public VerificationInfo VerifySignature( System.IO.TextWriter textWriter )
        {
            string m;
            bool signVerified = _VerifySignature( out m );
            // Writes the message only on failure, since success leaves it null.
            if( !string.IsNullOrEmpty( m ) )
            {
                textWriter.Write( m );
            }
            return new VerificationInfo() { Result = signVerified };
        }

        bool _VerifySignature( out string message )
        {
            var data = new SignedDataClass();
            // Verifies over all bytes buffered so far. If no signature was ever set, _Signature is
            // null and Convert.ToBase64String throws ArgumentNullException.
            data.Content = this.Hash;
            var val = System.Convert.ToBase64String( _Signature );
            var verified = data.Verify( val, VEGACOM_ENCODING_TYPE.VEGACOM_ENCODING_TYPE_BASE64, true, 0 );

            if( verified )
            {
                message = null;
                return true;
            }
            else
            {
                message = Resources.SignatureInvalid;
                return false;
            }
        }

        void _GetSignerCertificateInfo( out string signerName, out string signerSerialNumber, out DateTime certificateValidFrom, out DateTime certificateValidTo )
        {
            signerName = string.Empty;
            signerSerialNumber = string.Empty;
            certificateValidFrom = DateTime.MinValue;
            certificateValidTo = DateTime.MinValue;
            // The outputs start as empty strings and MinValue. Any exception from export or
            // parsing is swallowed, so outputs not yet assigned keep those defaults.
            if( _Certificate != null )
            {
                try
                {
					var x509Cert = new System.Security.Cryptography.X509Certificates.X509Certificate2( (byte[])_Certificate.Export( VEGACOM_ENCODING_TYPE.VEGACOM_ENCODING_TYPE_BINARY ) );
                    signerName = x509Cert.GetNameInfo( System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false );
                    signerSerialNumber = x509Cert.SerialNumber;
                    certificateValidFrom = x509Cert.NotBefore;
                    certificateValidTo = x509Cert.NotAfter;
                }
                catch
                {
                }
            }
        }

        public void GetSignerCertificateInfo( out string signerName, out string signerSerialNumber, out string certificateValidDate )
        {
            certificateValidDate = string.Empty;
            DateTime temp1, temp2;
            _GetSignerCertificateInfo( out signerName, out signerSerialNumber, out temp1, out temp2 );
            // The date string is the certificate's NotAfter in the current culture's default
            // format. It stays empty when the date is unknown (MinValue).
            if( temp2 != DateTime.MinValue ) certificateValidDate = temp2.ToString();
        }

        public void GetSignerCertificateInfoFromSignature( byte[] signature, out string signerName, out string signerSerialNumber, out string certificateValidDate )
        {
            signerName = string.Empty;
            signerSerialNumber = string.Empty;
            certificateValidDate = string.Empty;
            // Replaces the stored signature before reading, so a null argument reports the
            // certificate that was loaded before.
            this.SetSignature( signature );
            this.GetSignerCertificateInfo( out signerName, out signerSerialNumber, out certificateValidDate );
        }

        public void GetSignerCertificateInfoFromSignature( byte[] signature, out string signerName, out string signerSerialNumber, out DateTime certificateValidFrom, out DateTime certificateValidTo )
        {
            signerName = string.Empty;
            signerSerialNumber = string.Empty;
            certificateValidFrom = DateTime.MinValue;
            certificateValidTo = DateTime.MinValue;
            this.SetSignature( signature );
            _GetSignerCertificateInfo( out signerName, out signerSerialNumber, out certificateValidFrom, out certificateValidTo );
        }

        #endregion
    }
}
