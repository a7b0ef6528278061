/*
 * Signs buffered content through VegaCOM with the certificate chosen in the provider options. The
 * content is either data fed in through UpdateHash or a whole attached file downloaded to a
 * temporary folder. SignFileSeparate streams the file into the base buffer and then calls
 * ProduceSign, so the content and the signature come from the same instance. ProduceSign reads
 * three boolean settings stored under a fixed provider OID and runs the certificate checks they
 * enable. Only then does it build a signature that carries a signing-time attribute, returned as
 * raw bytes.
 */
namespace Dravodor.JalmeZo.Cryptography.VegaCom
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
    using Dravodor.TemplateLibrary.IO;
    using VegaCOM;
    using VegaOCSPCLI;
    using static DS.TPropertyTagExtensions;
    using OD = DS;
    using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
    using System.IO;

    class DigitalSignatureProducerContext : BaseContext, IDigitalSignatureProducerContext, IFileSignProducerSeparate
    {
        OD.OID _VEGAProviderOID = OID.FromString( "000000044D424F9E6B8C48D8A59EB4E6A9A0EFB7" );
        OD.TPropertyTag _ValidatingChainCertificates = PropertyTag.FromString( "0x9004000B" );
        OD.TPropertyTag _CheckStatusTag = PropertyTag.FromString( "0x9005000B" );
        OD.TPropertyTag _CheckValidityPeriod = PropertyTag.FromString( "0x9006000B" );

        public DigitalSignatureProducerContext( ProviderContext providerContext, ODM.ICryptoProviderContext serverProviderContext )
            : base( providerContext, serverProviderContext )
        {
        }

        #region IFileSignProducerSeparate Members
        public byte[] SignFileSeparate( OD.OID fileID, out string signatureFileName )
        {
            // The finally block removes the temp folder even when the download or the read fails.
            var fileFolder = TempFolder.CreateTempFolder( "Dravodor-On-Line", "VEGACOM" );
            try
            {
            string fn = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.Attach.DownloadAttach(
                this.ProviderContext.Site.Session.Session,
                fileID,
                fileFolder,
                null,
				0 );

            // The separate signature file name is the downloaded path with .p7s appended, so
            // report.pdf becomes report.pdf.p7s.
            signatureFileName = fn + ".p7s";

			#region чтение файла блоками

			// Reads in blocks of 1024 * 1024 = 1048576 bytes. If every read fills the buffer, a
			// 2.5 MiB file gives two full blocks and then a final block of 524288 bytes.
			var blockSize = 1024 * 1024;

			var block = new byte[ blockSize ];

			using ( var fs = System.IO.File.OpenRead( fn ) )
			{
				var res = blockSize;
				while ( res > 0 )
				{
					res = fs.Read( block, 0, blockSize );
					if ( res == 0 ) break;

					// UpdateHash writes the whole array it receives. A short read is therefore
					// copied into an array of exact size, because passing block would append stale
					// bytes left from the previous read. A short read also ends the loop.
					if ( res == blockSize )
					{
						this.UpdateHash( block );
					}
					else
					{
						var lastBlock = new byte[ res ];
						Array.Copy( block, lastBlock, res );
						this.UpdateHash( lastBlock );
						break;
					}
				}
			}
			#endregion
            }
            finally
            {
                // The downloaded copy is not needed once it is hashed.
                try { System.IO.Directory.Delete( fileFolder, true ); } catch ( Exception ) { }
            }

            return this.ProduceSign();
        }

        #endregion

        public byte[] ProduceSign()
        {
            // Fails before any settings are read when no content was buffered or when the
            // configured certificate has no private key.
            if( Hash == null )
                throw new InvalidOperationException( Resources.SignatureErrorDueToHash );

            if( this.ProviderContext.Provider.Options.Certificate == null ||
                !this.ProviderContext.Provider.Options.Certificate.HasPrivateKey() )
                throw new InvalidOperationException( Resources.SignatureErrorDueToCert );

            // The cast requires the configured certificate object to be a VegaCOM.Certificate.
            var certificate = (VegaCOM.Certificate)( this.ProviderContext.Provider.Options.Certificate );

			// The tags are requested in the order validity period, chain, status, and the checks
			// below match them by position. Each flag stays false unless the tag at its index
			// equals the expected one. All three stay false when no properties come back.
			var ODProperties = this.ProviderContext.Site.Session.Session.ObjectDataManager.GetProperties( this._VEGAProviderOID, _CheckValidityPeriod, _ValidatingChainCertificates, _CheckStatusTag );

            bool bCheckValidityPeriod = false, bValidatingChainCertificates = false, bCheckStatus = false;

            if( ODProperties != null )
            {
                if( ODProperties[ 0 ].PropertyTag.IsEquals( _CheckValidityPeriod ) )
                    bCheckValidityPeriod = ODProperties[ 0 ].Value.GetbVal();

                if( ODProperties[ 1 ].PropertyTag.IsEquals( _ValidatingChainCertificates ) )
                    bValidatingChainCertificates = ODProperties[ 1 ].Value.GetbVal();

                if( ODProperties[ 2 ].PropertyTag.IsEquals( _CheckStatusTag ) )
                    bCheckStatus = ODProperties[ 2 ].Value.GetbVal();
            }

            try
            {
                // The same status object serves every check, and CheckFlag is set before each read
                // of Result.
                CertificateStatus certificateStatusFlag = certificate.IsValid();

                if( bCheckValidityPeriod )
                {
                    certificateStatusFlag.CheckFlag = VEGACOM_CHECK_FLAG.VEGACOM_CHECK_FLAG_VALIDITY_PERIOD;
                    // When Result is false, the dates decide the message. A start date still in
                    // the future throws ValidityPeriodCertificateNotCome, and a passed end date
                    // throws CertificateExpired. If neither comparison holds, execution goes on to
                    // the next check.
                    if( !certificateStatusFlag.Result )
                    {
                        //Если срок действия сертификата относительно текущей даты не корректен, то заранее определим причину выхода за границы срокa действия сертификата.
                        if( certificate.ValidFromDate > DateTime.Now )
                            throw new CryptographyException( Resources.ValidityPeriodCertificateNotCome );
                        else if( certificate.ValidToDate < DateTime.Now )
                            throw new CryptographyException( Resources.CertificateExpired );
                    }
                }

                if( bValidatingChainCertificates )
                {
                    certificateStatusFlag.CheckFlag = VEGACOM_CHECK_FLAG.VEGACOM_CHECK_FLAG_VALIDATE_CHAIN;
                    if( !certificateStatusFlag.Result )
                        throw new CryptographyException( Resources.CheckChainError );
                }

                if( bCheckStatus )
                {
                    bool OCSPURLDefinition = false;
                    AccessDescriptions accessDescriptions = certificate.AuthInfoAccess();
                    // Looks through the access descriptions at positions 1 through Count (i + 1)
                    // for an OCSP access method. If none is found, the status check throws
                    // NoInfoAboutOCSPServer.
                    for( int i = 0; i < accessDescriptions.Count; i++ )
                    {
                        AccessDescription accessDescription = (AccessDescription)accessDescriptions[ i + 1 ];
                        if( accessDescription != null )
                        {
                            if( accessDescription.Method == VEGACOM_ACCESS_METHOD.VEGACOM_ACCESS_METHOD_OCSP )
                            {
                                OCSPURLDefinition = true;
                                break;
                            }
                        }
                    }

                    if( !OCSPURLDefinition )
                        throw new CryptographyException( Resources.NoInfoAboutOCSPServer );

                    // Starts as INVALID, so only an explicit VALID answer from the handler lets
                    // signing continue. Any other status throws CertificateRevoked.
                    VEGAOCSP_CERT_STATUS vegaOCSPCertStatus = VEGAOCSP_CERT_STATUS.VEGAOCSP_CERT_STATUS_INVALID;
                    HandlerClass handlerClass = new HandlerClass();

                    // If the status chain holds more than one certificate, the item at index 2 is
                    // passed as the issuer. Otherwise Type.Missing is passed in its place.
                    if( certificateStatusFlag.Certificates.Count > 1 )
                    {
                        //На нулевой позиции в масссиве certificateStatusFlag.Certificates находится целевой сертификат, а 1 - сертификат УЦ
                        //Проверка через OCSP работает только, при наличии у OCSP сервера закрытого ключа УЦ, которым и был подписан сертификат (открытый ключ прочитается с USB ключа OCSP сервера).
                        Certificate issuerCertificate = (Certificate)certificateStatusFlag.Certificates[ 2 ];
                        vegaOCSPCertStatus = handlerClass.ProcessWith( certificate, issuerCertificate );
                    }
                    else
                    {
                        vegaOCSPCertStatus = handlerClass.ProcessWith( certificate, Type.Missing );
                    }

                    if( vegaOCSPCertStatus != VEGAOCSP_CERT_STATUS.VEGAOCSP_CERT_STATUS_VALID )
                        throw new CryptographyException( Resources.CertificateRevoked );
                }
            }
            catch( CryptographyException )
            {
                //Прокидываем наверх искусственно сгенеренный эксепшен об ошибке установления срока действия сертификата.
                throw;
            }
            catch( Exception ex )
            {
                // Any exception other than CryptographyException is wrapped with
                // ErrorVerifyingStatusCertificate, with the original kept as the inner exception.
                throw new CryptographyException( Resources.ErrorVerifyingStatusCertificate, ex );
            }

            VegaCOM.IUtilities utilities = new VegaCOM.UtilitiesClass();
            VegaCOM.Attribute signAttribute = new VegaCOM.AttributeClass();
            signAttribute.Name = VegaCOM.VEGACOM_ATTRIBUTE.VEGACOM_ATTRIBUTE_SIGNING_TIME;
            // The current local time of signing is recorded, converted to UTC.
            signAttribute.Value = utilities.LocalTimeToUTCTime( DateTime.Now );

            var signer = new VegaCOM.SignerClass();
            signer.SignedAttributes.Add( signAttribute );
            signer.Certificate = certificate;
            var data = new SignedDataClass();
            // The content is the raw buffered bytes from Hash, not a digest computed here, and
            // each read of Hash takes a fresh copy from the stream.
            data.Content = Hash;
            var productedSignature = data.Sign( signer, true, VEGACOM_ENCODING_TYPE.VEGACOM_ENCODING_TYPE_BASE64 );
            // Sign is asked for Base64 output, which is decoded back into bytes for the caller.
            return Convert.FromBase64String( (string)productedSignature );
        }
    }
}
