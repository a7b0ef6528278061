/*
 * Signs objects through a session's digital signature provider and offers related lookups. Each
 * signing path builds a SignatureHelper, which does the signing, after checking the object and
 * initializing a provider. That provider belongs either to the manager's own context, created once
 * and shared, or to a fresh context for a cloned session acting as another user. When the user's
 * multiple-keys setting is on, the virtual Sign walks the signer array in KeyHolder and signs once
 * per signer with that signer's key file and password. Signature types come from the object's
 * category, are cached per category, then refined for the specific object.
 */
using System;
using System.Collections.Generic;
using DSC = Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;
using SAD = Dravodor.JalmeZo.ApplicationServer.ISession;
using Converter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.DigitalSignature.Sign
{

    public class Manager : IManager2
    {
        /// <summary>
        /// Session the manager was built with; its inner session backs Context, and its settings
        /// and act-as user drive which signing branch runs.
        /// </summary>
        protected readonly IJalmeZoSession _Session;

        /// <summary>
        /// Set only after Initialize gets through the availability check and provider
        /// initialization, so a failed attempt is retried on the next call.
        /// </summary>
        protected bool _InitializationPassed;

        /// <summary>
        /// Guards only the lazy load in ProviderAbility; nothing else takes this lock.
        /// </summary>
        private object _LockRoot = new object();
        /// <summary>
        /// Fixed five-byte payload that TestSign hands to the provider.
        /// </summary>
        private static byte[] TEST_ARRAY = new byte[] { 1, 2, 3, 4, 5 };

        /// <summary>
        /// Optimization dictionary. It is cache for signature types.
        /// </summary>
        private readonly Dictionary<DS.OID, DS.OID> _CacheIDToSignTypeID
            = new Dictionary<DS.OID, DS.OID>(Converter.EqualityComparer.Instance);

        private DSC.DigitalSignatureContext _Context;
        private DSC.Providers.IProviderAbility _ProviderAbility;

        /// <summary>
        /// Only stores the session; the context, provider and caches are built on first use.
        /// </summary>
        public Manager(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Gets the digital signature context.
        /// </summary>
        /// <value>The digital signature context.</value>
        protected DSC.DigitalSignatureContext Context
        {
            // The context is created on first access and then reused, so provider settings
            // assigned to Context.Provider stay on that one instance for later calls through this
            // manager.
            get
            {
                if (_Context == null)
                    _Context = new DSC.DigitalSignatureContext(_Session.Session);

                return _Context;
            }
        }

        #region IManager2 Members

        /// <summary>
        /// Throws CryptographyException when the category has no associated type. Only the
        /// category-level type is checked for emptiness; the refined value from the registrable
        /// lookup is returned as given.
        /// </summary>
        public DS.OID GetSignatureTypeForObject(IObjectHolder objectForSign)
        {

            DS.OID result;

            // The cache key is the category id, so only the category's type is cached; the
            // registrable lookup depends on the object and runs for each one.
            if (!_CacheIDToSignTypeID.TryGetValue(objectForSign.CategoryId, out result))
            {
                SignatureType signatureTypeManager = new SignatureType(_Session);
                result = signatureTypeManager.GetAssociatedSignatureType(objectForSign.CategoryId);

                if (DS.OIDExtensions.IsEmptyOrUnspecified(result))
                    throw new DSC.CryptographyException(Resource.CannotDetermineDSType);

                // Stored only after the emptiness check, so a category without a type is never
                // cached and is looked up again next time.
                _CacheIDToSignTypeID[objectForSign.CategoryId] = result;
            }

            SignatureTypeForRegistrable signatureTypeRegistrableManager = new SignatureTypeForRegistrable(_Session.ObjectDataManager);
            result = signatureTypeRegistrableManager.GetAssociatedSignatureTypeForRegistrableDocument(result, objectForSign.CategoryId, objectForSign.Id);

            return result;
        }

        /// <summary>
        /// An empty or unspecified signatureType is replaced by the type resolved for the object.
        /// With showUI true the call goes to the virtual Sign overload, which shows a wait cursor
        /// and honours the multiple-keys setting; with showUI false it signs once through the
        /// manager's own context, with no cursor and no signer loop.
        /// </summary>
        public SignResult[] Sign(IObjectHolder objectForSign, DS.OID signatureType, bool showUI, params DS.OID[] skipObjectsIDs)
        {
            if (DS.OIDExtensions.IsEmptyOrUnspecified(signatureType))
            {
                signatureType = GetSignatureTypeForObject(objectForSign);
            }


            if (showUI)
            {
                return Sign(objectForSign, signatureType, skipObjectsIDs);
            }
            else
            {
                var signatureHelper = _CreateSignatureHelper(objectForSign, signatureType, skipObjectsIDs);
                var signatureInfo = new SignatureInfoHolder(objectForSign.Id, signatureType);
                return signatureHelper.Sign(signatureInfo);
            }
        }

        /// <summary>
        /// Calls Initialize first, so the object is rejected if new and the shared provider is
        /// initialized before the helper receives Context.
        /// </summary>
        private SignatureHelper _CreateSignatureHelper(IObjectHolder objectForSign, DS.OID signatureType, DS.OID[] skipObjectsIDs)
        {
            Initialize(objectForSign);

            return new SignatureHelper(_Session, this, Context, objectForSign,
                                       signatureType, skipObjectsIDs);
        }

        /// <summary>
        /// Builds a separate context for userSession instead of the shared one. The key path and
        /// password are set only when the provider implements IProvider3, and they are set after
        /// that provider is initialized.
        /// </summary>
        private SignatureHelper _CreateSignatureHelper(IJalmeZoSession userSession, IObjectHolder objectForSign, DS.OID signatureType, DS.OID[] skipObjectsIDs, string privateKeyPath, string privateKeyPassword )
        {
            var context = _InitializeWithAnotherSession(userSession, objectForSign);
            var provider = context.Provider as DSC.IProvider3;

            if (provider != null)
            {
                provider.PrivateKeyFilePath = privateKeyPath;
                provider.PrivateKeyFilePassword = privateKeyPassword;
            }


            return new SignatureHelper(userSession, this, context, objectForSign,
                                       signatureType, skipObjectsIDs);
        }


        public virtual SignResult[] Sign(IObjectHolder objectForSign, DS.OID signatureType, params DS.OID[] skipObjectsIDs)
        {
            if (DS.OIDExtensions.IsEmptyOrUnspecified(signatureType))
            {
                signatureType = GetSignatureTypeForObject(objectForSign);
            }

            // This is the KeyHolder singleton with the signer list, not a DigitalSignatureContext.
            var context = KeyHolder.GetCurrentInstance();

            // Setting off: one signature using the shared context's existing provider setup.
            // Setting on: one pass per signer entry, with results added in array order.
            if (!_Session.UserSettingsManager.Settings.OverlaySigningWithMultipleKeys)
            {
                var signatureHelper = _CreateSignatureHelper(objectForSign, signatureType, skipObjectsIDs);

                using (SystemWaitCursor cursor2 = new SystemWaitCursor())
                {
                    var signatureInfo = new SignatureInfoHolder(objectForSign.Id, signatureType);
                    return signatureHelper.Sign(signatureInfo);
                }
            }
            else
            {
                var signResultlist = new List<SignResult>();

                if (context.SignerInfos != null)
                {
                    for (int i = 0; i < context.SignerInfos.Length; i++)
                    {
                        SignatureHelper signatureHelper = null;

                        // A signer matching the current act-as user reuses this manager's session
                        // and shared context; the key file and password are then written onto that
                        // shared provider after the helper is created.
                        if (DS.OIDExtensions.IsEquals(_Session.ActAsUserOID, context.SignerInfos[i].UserOID))
                        {
                            signatureHelper = _CreateSignatureHelper(objectForSign, signatureType, skipObjectsIDs);
                            var provider = Context.Provider as DSC.IProvider3;
                            if (provider != null)
                            {
                                provider.PrivateKeyFilePath = context.SignerInfos[i].PrivateKeyFilePath;
                                provider.PrivateKeyFilePassword = context.SignerInfos[i].PrivateKeyPassword;
                            }

                            using (SystemWaitCursor cursor2 = new SystemWaitCursor())
                            {
                                var signatureInfo = new SignatureInfoHolder(objectForSign.Id, signatureType);
                                signResultlist.AddRange(signatureHelper.Sign(signatureInfo));
                            }
                        }
                        else
                        {
                            // Other signers get a cloned session that acts as that signer.
                            // EndActAs runs in finally, before the clone is disposed, even when
                            // signing throws.
                            using (SAD session = _Session.Session.Clone())
                            {
                                try
                                {
                                    session.AccessControlManager.RoleManager.BeginActAs(context.SignerInfos[i].UserOID);
                                    // Each wrapper session gets a freshly generated GUID string as
                                    // its second argument, so no two signers share one.
                                    var dravodorSession = new JalmeZoSession(session, Guid.NewGuid().ToString(), _Session.ConnectionString);
                                    signatureHelper = _CreateSignatureHelper(dravodorSession, objectForSign, signatureType, skipObjectsIDs, context.SignerInfos[i].PrivateKeyFilePath, context.SignerInfos[i].PrivateKeyPassword);

                                    using (SystemWaitCursor cursor2 = new SystemWaitCursor())
                                    {
                                        var signatureInfo = new SignatureInfoHolder(objectForSign.Id, signatureType);
                                        signResultlist.AddRange(signatureHelper.Sign(signatureInfo));
                                    }
                                }
                                finally
                                {
                                    session.AccessControlManager.RoleManager.EndActAs();
                                }
                            }
                        }
                    }
                }

                return signResultlist.ToArray();
            }
        }

        /// <summary>
        /// Always throws here; because it is virtual, a derived manager can override it.
        /// </summary>
        public virtual bool ShowDigitalSignatureCreationForm(IObjectHolder objectForSign, DS.OID signatureType)
        {
            throw new NotImplementedException("This digital signature manager is only for using in Web-interface");
        }

        public void Initialize(IObjectHolder objectForSign)
        {
            // The new-object check runs before the early return, so a new object is rejected even
            // after initialization has already succeeded.
            if (objectForSign != null && objectForSign.IsNew)
                throw new DSC.CryptographyException(Resource.ObjectIsNew);

            if (_InitializationPassed)
                return;

            if (!SignatureDialogsHelper.IsDigitalSignatureAvailable(_Session))
            {
                throw new DSC.CryptographyException(Resource.DefaultProviderNotSet);
            }

            _InitializeProvider();

            _InitializationPassed = true;
        }

        /// <summary>
        /// Repeats Initialize's checks against userSession but caches nothing: each call creates
        /// and initializes a new context.
        /// </summary>
        private DSC.DigitalSignatureContext _InitializeWithAnotherSession(IJalmeZoSession userSession, IObjectHolder objectForSign)
        {
            if (objectForSign != null && objectForSign.IsNew)
                throw new DSC.CryptographyException(Resource.ObjectIsNew);

            if (!SignatureDialogsHelper.IsDigitalSignatureAvailable(userSession))
            {
                throw new DSC.CryptographyException(Resource.DefaultProviderNotSet);
            }

            var context = new DSC.DigitalSignatureContext(userSession.Session);
            context.Provider.Initialize();
            return context;
        }


        protected virtual void _InitializeProvider()
        {
            Context.Provider.Initialize();
        }

        /// <summary>
        /// Skipped entirely while multiple-key signing is on, since the shared provider's key is
        /// then chosen per signer.
        /// </summary>
        public void TestSign()
        {
            if (_Session.UserSettingsManager.Settings.OverlaySigningWithMultipleKeys )
                return;
            Context.Provider.TestSign(TEST_ARRAY);
        }

        /// <summary>
        /// Loaded once under the lock from the default provider id, then kept for this manager's
        /// lifetime, so a later change of default provider is not seen.
        /// </summary>
        public DSC.Providers.IProviderAbility ProviderAbility
        {
            get
            {
                lock (_LockRoot)
                {
                    if (_ProviderAbility == null)
                    {
                        var objectDataManager = _Session.ObjectDataManager;
                        var providerId = (new DSC.Providers.DefaultProvider(objectDataManager)).DefaultProviderID;
                        var loader = new DSC.Providers.ProviderAbilityLoader(objectDataManager);
                        _ProviderAbility = loader.GetProviderAbility(providerId);

                    }
                    return _ProviderAbility;
                }
            }
        }

        /// <summary>
        /// Unlike Sign, an empty signatureType is passed through without being resolved. Returns
        /// data from the helper; WriteSign is its counterpart, taking SignData to store.
        /// </summary>
        public SignData[] GetSignData(IObjectHolder objectForSign, DS.OID signatureType, params DS.OID[] skipObjectsIDs)
        {
            var signatureHelper = _CreateSignatureHelper(objectForSign, signatureType, skipObjectsIDs);
            var signatureInfo = new SignatureInfoHolder(objectForSign.Id, signatureType);
            return signatureHelper.GetSignData(signatureInfo);
        }

        public void WriteSign(IObjectHolder objectForSign, DS.OID signatureType, SignData[] signData)
        {
            // Passes null as the skip list, since the objects to write are given by signData.
            var signatureHelper = _CreateSignatureHelper(objectForSign, signatureType, null);
            var signatureInfo = new SignatureInfoHolder(objectForSign.Id, signatureType);
            signatureHelper.WriteSign(signatureInfo, signData);
        }
        #endregion
    }
}
