/*
 * Pairs a raw signature with the signer's certificate and converts both to and from one byte
 * array. The layout is a length-prefixed header string, then an Int32 version, then the signature
 * length and the certificate length as Int32 values. After those come the signature bytes and the
 * certificate's raw bytes. Only version 1 is written or read.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.JalmeZo.Cryptography.Microsoft
{
    class DigitalSignatureHolder
    {
        static readonly string SignatureHeader = "Dravodor.JalmeZo.Cryptography.Microsoft.Signature";

        public DigitalSignatureHolder()
        {
        }

        public byte[] DigitalSignature
        {
            get;
            set;
        }

        public X509Certificate2 Certificate
        {
            get;
            set;
        }

        /// <summary>
        /// Throws CryptographyException when the header string differs, so data in another format
        /// is rejected, and NotSupportedException for any version other than 1.
        /// </summary>
        public void FromByteArray(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new InvalidOperationException();
            }
            using (MemoryStream _Stream = new MemoryStream(bytes))
            {
                using (BinaryReader _Reader = new BinaryReader(_Stream))
                {
                    if (_Reader.ReadString() != DigitalSignatureHolder.SignatureHeader)// header
                    {
                        throw new CryptographyException(Resources.NotMicrosoftSignature);
                    }
                    if (_Reader.ReadInt32() == 1)// version
                    {
                        _DeserializeVersion1(_Reader);
                        return;
                    }
                    throw new NotSupportedException();
                }
            }
        }

        void _DeserializeVersion1(BinaryReader reader)
        {
            // Both lengths precede both byte blocks, so they must be read in this order. The
            // certificate is rebuilt from its raw bytes.
            int _DigitalSignatureLength = reader.ReadInt32();
            int _CertificateLength = reader.ReadInt32();
            byte[] _DigitalSignatureBytes = reader.ReadBytes(_DigitalSignatureLength);
            byte[] _CertificateBytes = reader.ReadBytes(_CertificateLength);
            this.DigitalSignature = _DigitalSignatureBytes;
            this.Certificate = new X509Certificate2(_CertificateBytes);
        }

        void _SerializeVersion1(BinaryWriter writer)
        {
            writer.Write(DigitalSignatureHolder.SignatureHeader);
            writer.Write(1);// version
            writer.Write(this.DigitalSignature.Length);
            writer.Write(this.Certificate.RawData.Length);
            writer.Write(this.DigitalSignature);
            writer.Write(this.Certificate.RawData);
        }

        /// <summary>
        /// Both properties must be set. The stream is read after the writer is disposed, so the
        /// writer has flushed all its output.
        /// </summary>
        public byte[] ToByteArray()
        {
            if (this.DigitalSignature == null || this.Certificate == null)
            {
                throw new InvalidOperationException();
            }

            using (MemoryStream _Stream = new MemoryStream())
            {
                using (BinaryWriter _Writer = new BinaryWriter(_Stream))
                {
                    _SerializeVersion1(_Writer);
                }
                return _Stream.ToArray();
            }
        }
    }
}
