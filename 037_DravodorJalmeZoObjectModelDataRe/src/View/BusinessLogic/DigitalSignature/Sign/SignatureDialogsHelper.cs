/*
 * Signs a stored object from the view layer, with or without a dialog. Manager checks that a
 * default cryptography provider is configured and initializes that provider once per instance. It
 * then resolves the object's signature type from its category, caching the result. Finally it
 * either shows a signing form or signs directly through SignatureHelper. SignatureDialogsHelper
 * holds the static provider check, its message-box variant and the list of object IDs to verify.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.FUIS;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.Cryptography.Inter;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Creation;
using DigitalSignatureContext = Dravodor.JalmeZo.Cryptography.Inter.DigitalSignatureContext;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign
{
    public class Manager : Data.BusinessLogic.DigitalSignature.IManager2
    {
        public Manager(IJalmeZoSession session)
        {
            _Session = session;
        }

        private readonly IJalmeZoSession _Session;

        /// <summary>
        /// Created lazily by the Context property from the session's inner Session, then reused by
        /// every SignatureHelper this instance builds.
        /// </summary>
        private DigitalSignatureContext _Context;

        /// <summary>
        /// Set only after the provider has initialized without throwing, so a failed initialization
        /// is retried on the next call.
        /// </summary>
        private bool _InitializationPassed = false;

        /// <summary>
        /// Maps a category ID to its signature type ID, compared with the converters' OID comparer;
        /// entries are only ever added.
        /// </summary>
        private Dictionary<OID, OID> _CacheIDToSignTypeID = new Dictionary<OID, OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        private DigitalSignatureContext Context
        {
            get
            {
                if (_Context == null)
                {
                    _Context = new DigitalSignatureContext(_Session.Session);
                }
                return _Context;
            }
        }

        public OID GetSignatureTypeForObject(IObjectHolder objectForSign)
        {
            OID result;
            // Keyed by category, not object ID, so objects of one category share one lookup; an
            // empty or unspecified type throws before caching, so the next call queries again.
            if (!_CacheIDToSignTypeID.TryGetValue(objectForSign.CategoryId, out result))
            {
                SignatureType sgnType = new SignatureType(_Session);
                result = sgnType.GetAssociatedSignatureType(objectForSign.CategoryId);
                if (result.IsEmptyOrUnspecified())
                {
                    throw new CryptographyException(Resource.CannotDetermineDSType);
                }
                _CacheIDToSignTypeID[objectForSign.CategoryId] = result;
            }
            return result;
        }

        public Data.BusinessLogic.DigitalSignature.SignResult[] Sign(IObjectHolder objectForSign, OID signatureType,
            params OID[] skipObjectsIDs)
        {
            // A missing default provider yields a warning box and a null result here instead of
            // the exception Initialize would raise.
            if (!SignatureDialogsHelper.CheckDigitalSignaturePrerequisties(_Session))
                return null;

            // Runs before the type lookup and the form, so a null or new object fails before any
            // UI appears.
            Initialize(objectForSign);

            if (signatureType.IsEmptyOrUnspecified())
                signatureType = GetSignatureTypeForObject(objectForSign);

            IDigitalSignatureCreationForm result = new SignatureForm(objectForSign);
            // The finally block disposes the form on every path, including failures while loading
            // settings or signing.
            try
            {
                IPersistComponentSettings storeSettings = result as IPersistComponentSettings;
                if (storeSettings != null)
                {
                    // Saved settings are keyed by this class's full type name, so every form shown
                    // by Manager shares one stored layout.
                    storeSettings.SettingsKey = GetType().FullName;
                    storeSettings.LoadComponentSettings();
                }

                SignatureHelper signer = new SignatureHelper(_Session, this, Context, objectForSign, signatureType, skipObjectsIDs);
                result.DescriptionSupplier = signer;

                DialogResult dialogResult = result.Form.ShowDialog();
                if (storeSettings != null)
                {
                    // Settings are saved whatever button closed the dialog.
                    storeSettings.SaveComponentSettings();
                }
                // A cancelled dialog, or an object that is new at this point, returns null and
                // signs nothing.
                if (dialogResult != DialogResult.OK || objectForSign.IsNew)
                {
                    return null;
                }

                // The wait cursor covers only the signing call and is released when the using
                // block ends, even if Sign throws.
                using (SystemWaitCursor cursor = new SystemWaitCursor())
                {
                    SignatureInfoHolder signatureInfo = new SignatureInfoHolder(objectForSign.Id, signatureType);

                    return signer.Sign(signatureInfo);
                }
            }
            finally
            {
                if (result != null)
                    result.Dispose();
            }
        }

        public Data.BusinessLogic.DigitalSignature.SignResult[] Sign(IObjectHolder objectForSign, OID signatureType, bool showUI, params OID[] skipObjectsIDs)
        {
            if (showUI)
            {
                // The dialog path adds the prerequisite message box; the direct path below lets a
                // missing provider surface as the CryptographyException from Initialize.
                return Sign(objectForSign, signatureType, skipObjectsIDs);
            }
            else
            {
                Initialize(objectForSign);

                if (signatureType.IsEmptyOrUnspecified())
                    signatureType = GetSignatureTypeForObject(objectForSign);

                SignatureHelper signer = new SignatureHelper(_Session, this, Context, objectForSign, signatureType, skipObjectsIDs);
                SignatureInfoHolder info = new SignatureInfoHolder(objectForSign.Id, signatureType);

                return signer.Sign(info);
            }
        }

        public void Initialize(IObjectHolder objectForSign)
        {
            if (objectForSign == null) throw new ArgumentNullException("objectForSign");

            // A new object is rejected on every call, even after the provider has been
            // initialized.
            if (objectForSign.IsNew)
                throw new CryptographyException(Resource.ObjectIsNew);

            if (!_InitializationPassed)
            {
                bool isDigitalSignatureAvailable = SignatureDialogsHelper.IsDigitalSignatureAvailable(_Session);
                if (!isDigitalSignatureAvailable)
                {
                    throw new CryptographyException(Resource.DefaultProviderNotSet);
                }

                // Runs through the lazily created Context, which ties the provider to this
                // instance's session.
                Context.Provider.Initialize();
                _InitializationPassed = true;
            }
        }
    }


    public class SignatureDialogsHelper
    {
        public static bool IsDigitalSignatureAvailable(IJalmeZoSession session)
        {
            Dravodor.JalmeZo.Cryptography.Manager cryptMgr = new Dravodor.JalmeZo.Cryptography.Manager(session.Session);

            OID digitalSignatureProvider = cryptMgr.DefaultProviderId;

            // Availability only means a default provider ID is set; the provider itself is neither
            // created nor initialized here.
            bool result = !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(digitalSignatureProvider);

            return result;
        }

        public static bool CheckDigitalSignaturePrerequisties(IJalmeZoSession session)
        {
            bool isDigitalSignatureAvailable = SignatureDialogsHelper.IsDigitalSignatureAvailable(session);
            if (!isDigitalSignatureAvailable)
            {
                MessageBox.Show(Resource.DefaultProviderNotSet, Resource.DigitalSignature,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return isDigitalSignatureAvailable;
        }

        public static OID[] GetObjectsForVerifySignature(IObjectHolder documentObjectHolder, OID digitalSignatureType)
        {
            List<OID> result = new List<OID>();

            // The document's own ID always comes first; sub-objects follow, and a null or empty
            // sub-object array leaves just the document ID.
            result.Add(documentObjectHolder.Id);

            // The holder must also implement ISessionHolder, otherwise the cast throws
            // InvalidCastException.
            SignatureHelper signer = new SignatureHelper(((ISessionHolder)documentObjectHolder).Session);
            OID[] subObjects = signer.GetSubObjectsForVerifySignature(documentObjectHolder, digitalSignatureType);
            if (subObjects != null && subObjects.Length > 0)
            {
                result.AddRange(subObjects);
            }

            return result.ToArray();
        }
    }
}
