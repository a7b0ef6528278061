/*
 * Shared base for the signing and verifying contexts. It feeds data into a hash, finishes it, and
 * builds the signature formatter or deformatter for the certificate that a derived class supplies
 * through DigitalSignatureHolder. It runs in one of two modes, chosen by whether a server provider
 * context was passed in. Without one, bytes given to UpdateHash are hashed locally and EndHash
 * finalizes the digest. With one, UpdateHash just keeps the bytes it was given as the hash, and
 * EndHash does nothing. The hash algorithm, formatter and deformatter are created lazily from the
 * certificate key's signature algorithm and cached; callers feed UpdateHash and call EndHash
 * before reading Hash.
 */
using System;
using System.Security.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
namespace Dravodor.JalmeZo.Cryptography.Microsoft
{
    abstract class BaseContext : IHashUpdatable, IDisposable
    {
        /// <summary>
        /// Created on first use by the HashAlgorithm getter and disposed in Dispose; it stays null
        /// when the algorithm name does not map to a SignatureDescription.
        /// </summary>
        HashAlgorithm _HashAlgorithm;
        AsymmetricSignatureDeformatter _SignatureDeformatter;
        AsymmetricSignatureFormatter _SignatureFormatter;
        /// <summary>
        /// Server-mode hash: the bytes most recently passed to UpdateHash, replaced on every call
        /// rather than accumulated.
        /// </summary>
        byte[] _Hash;

        protected ICryptoProviderContext ServerProviderContext { get; set; }

        public BaseContext(ProviderContext providerContext, ICryptoProviderContext serverProviderContext)
        {
            ProviderContext = providerContext;
            ServerProviderContext = serverProviderContext;
        }

        public ProviderContext ProviderContext { get; protected set; }

        public HashAlgorithm HashAlgorithm
        {
            get
            {
                // The digest is created only once, so every later UpdateHash call continues the
                // same running hash.
                if (_HashAlgorithm == null)
                {
                    SignatureDescription _Description = CryptoConfig.CreateFromName(this.PublicKey.SignatureAlgorithm) as SignatureDescription;
                    _HashAlgorithm = _Description != null ? _Description.CreateDigest() : null;
                }
                return _HashAlgorithm;
            }
        }

        public AsymmetricSignatureDeformatter SignatureDeformatter
        {
            get
            {
                // Built once from the public key, so verification uses the certificate that was in
                // the holder when this was first read. The description's digest algorithm is set
                // so it matches HashAlgorithm.
                if (_SignatureDeformatter == null)
                {
                    SignatureDescription _Description = CryptoConfig.CreateFromName(this.PublicKey.SignatureAlgorithm) as SignatureDescription;
                    _SignatureDeformatter = _Description.CreateDeformatter(this.PublicKey);
                    _SignatureDeformatter.SetHashAlgorithm(_Description.DigestAlgorithm);
                }
                return _SignatureDeformatter;
            }
        }

        public AsymmetricSignatureFormatter SignatureFormatter
        {
            get
            {
                if (_SignatureFormatter == null)
                {
                    // Uses the private key, so the holder's certificate must carry one; the
                    // producer checks this before reaching here.
                    SignatureDescription _Description = CryptoConfig.CreateFromName(this.PrivateKey.SignatureAlgorithm) as SignatureDescription;
                    _SignatureFormatter = _Description.CreateFormatter(this.PrivateKey);
                    _SignatureFormatter.SetHashAlgorithm(_Description.DigestAlgorithm);
                }
                return _SignatureFormatter;
            }
        }

        public AsymmetricAlgorithm PublicKey
        {
            get
            {
                return this.DigitalSignatureHolder.Certificate.PublicKey.Key;
            }
        }

        public AsymmetricAlgorithm PrivateKey
        {
            get
            {
                return DigitalSignatureHolder.Certificate.PrivateKey;
            }
        }

        public abstract DigitalSignatureHolder DigitalSignatureHolder
        {
            get;
        }

        protected byte[] Hash
        {
            get
            {
                // Locally, the digest is only valid after EndHash has run TransformFinalBlock. In
                // server mode, the stored bytes are returned as they were given.
                if (ServerProviderContext == null)
                {
                    return this.HashAlgorithm.Hash;
                }
                else
                {
                    return _Hash;
                }
            }
        }

        public void UpdateHash(byte[] data)
        {
            // The HashAlgorithm getter reads the certificate's public key even in server mode, so
            // the holder must already hold a certificate whose signature algorithm CryptoConfig
            // recognizes.
            if (this.HashAlgorithm == null)
            {
                throw new InvalidOperationException(Resources.HashAlgorithmIsNotSupported);
            }
            if (ServerProviderContext == null)
            {
                int _Start = 0;
                int _Offset = _Start;
                int _Length = data.Length;

                // Advances by the count TransformBlock reports until all data.Length bytes are
                // consumed. For a 10-byte array, the first call processes bytes 0 to 9 and returns
                // 10, and the loop ends. An empty array skips the loop entirely.
                while (_Offset - _Start != _Length)
                {
                    _Offset += this._HashAlgorithm.TransformBlock(data, _Offset, _Length, data, _Offset);
                }
            }
            else
            {
                _Hash = data;
            }
        }

        protected void EndHash()
        {
            if (ServerProviderContext == null)
            {
                // An empty final block closes the digest so Hash can be read.
                _HashAlgorithm.TransformFinalBlock(new byte[0], 0, 0);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the hash algorithm and the server context, which is cast to IDisposable, and
        /// clears the references, so a second call finds nothing left to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ProviderContext = null;

                IDisposable _Disposable = _HashAlgorithm;

                if (_Disposable != null)
                {
                    _Disposable.Dispose();
                }
                if (ServerProviderContext != null)
                {
                    ((IDisposable)ServerProviderContext).Dispose();
                    ServerProviderContext = null;
                }

                _HashAlgorithm = null;
            }
        }

        public IManager Manager
        {
            get
            {
                // Prefers the manager from the server context and otherwise falls back to the site
                // session's digital signature manager.
                if (ServerProviderContext != null)
                {
                    return ServerProviderContext.Manager;
                }
                else
                {
                    return this.ProviderContext.Site.Session.ObjectDataManager.DigitalSignatureManager;
                }
            }
        }
    }
}
