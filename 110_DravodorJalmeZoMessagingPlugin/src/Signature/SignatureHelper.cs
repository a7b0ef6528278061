namespace Dravodor.JalmeZo.Messaging.Plugin.Signature
{
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
    using Dravodor.JalmeZo.ObjectModel.Data;


    /// <summary>
    /// Signature helper class
    /// </summary>
    public class SignatureHelper
    {
        private IObjectHolder _SignatureHolder;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SignatureHelper"/> class.
        /// </summary>
        /// <param name="signatureHolder">The signature holder.</param>
        public SignatureHelper(IObjectHolder signatureHolder)
        {
            _SignatureHolder = signatureHolder;
        }

        /// <summary>
        /// Gets a value indicating whether default signature exist.
        /// </summary>
        /// <value><c>true</c> if default signature exist; otherwise, <c>false</c>.</value>
        public bool DefaultSignatureExist
        {
            get
            {
                var parent = _SignatureHolder.Parent;

                // Counts other signatures in the same container that are marked default. The NE
                // condition on the OID excludes this signature, so its own flag never counts.
                return parent.Session.ObjectDataManager.GetChildrenCount(
                    parent.Id,
                    _SignatureHolder.ParentContainerAttribute.Tag,
                    new TableRestrictionHelper(
                        DS.resAND.ConstVal,
                        new PropertyRestrictionHelper(
                            Signature.Attributes.Default.Tag,
                            true,
                            DS.relopEQ.ConstVal),
                        new PropertyRestrictionHelper(
                            PropertyTags.ObjectOID,
                            _SignatureHolder.Id,
                            DS.relopNE.ConstVal)).GetTableRestriction()) > 0;
            }
        }

        /// <summary>
        /// Saves the signature simple properties.
        /// </summary>
        /// <param name="defaultDirty">if set to <c>true</c> [default dirty].</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        /// <param name="bodyText">The body text.</param>
        /// <param name="replaceExistedDefaultSignature">if set to <c>true</c> [replace existed default signature].</param>
        public void SaveSignatureSimpleProps(bool defaultDirty, bool isDefault, string bodyText, bool replaceExistedDefaultSignature)
        {
            if (defaultDirty)
            {
                // The reset only runs when another default exists and the caller asked to replace
                // it. When replaceExistedDefaultSignature is false, the flag is set anyway and
                // several signatures can carry it.
                if (isDefault && this.DefaultSignatureExist && replaceExistedDefaultSignature)
                {
                    // Load default signatures
                    using (IObjectContainer container = _SignatureHolder.Parent[_SignatureHolder.ParentContainerAttribute.Tag].OpenChildrenObjectsContainer())
                    {
                        // Optimize count of loaded signatures - we need only isDefault property
                        container.ReSetFetchedAttributes(Signature.Attributes.Default.Tag);

                        // Reset default to false for each signature
                        foreach (IObjectHolder signatureHolder in container.QueryObjects(0, true))
                        {
                            // Every loaded signature that has the flag is cleared and saved. This
                            // runs before this signature's new value is assigned below, so the
                            // reset cannot undo it.
                            IObjectPropertyHolder defaultHolder = signatureHolder[Signature.Attributes.Default.Tag];
                            if (defaultHolder.Exists)
                            {
                                // Update isDefault property to the false
                                defaultHolder.BoolValue = false;

                                // Save changes
                                signatureHolder.SaveChanges();
                            }
                        }
                    }
                }

                // Set new isDefault property value
                _SignatureHolder[Signature.Attributes.Default.Tag].Value = isDefault;
            }

            // An existing priority is kept. A missing one is set to the current child count of the
            // parent container, so three signatures give priority 3.
            if (!_SignatureHolder[Signature.Attributes.Priority.Tag].Exists)
            {
                // Set priority
                int count = _SignatureHolder.Session.ObjectDataManager.GetChildrenCount(_SignatureHolder.Parent.Id, _SignatureHolder.ParentContainerAttribute.Tag, new DS.TableRestriction());
                _SignatureHolder[Signature.Attributes.Priority.Tag].IntValue = count;
            }

            // The body is written on every call, whatever defaultDirty is. Nothing is saved here;
            // saving the holder is up to the caller.
            _SignatureHolder[Signature.Attributes.StringBody.Tag].StringValue = bodyText;
        }

        /// <summary>
        /// Gets the signatures.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="defaultSignature">The default signature.</param>
        /// <returns></returns>
        public static SortedDictionary<int, IObjectHolder> GetSignatures(IJalmeZoSession session, out IObjectHolder defaultSignature)
        {
            // Open all signature for current user
            var signatures = _GetAvalivebleSignatures(session);
            // Set before any early return, so callers always receive null when no signatures are
            // available.
            defaultSignature = null;

            // No signatures yields null rather than an empty dictionary.
            if (signatures == null || signatures.Length == 0)
            {
                return null;
            }

            var prioritizedAvalivebleSignatures = new SortedDictionary<int, IObjectHolder>();

            // Signatures without a priority get keys from 100 upward, in query order, and sort
            // after lower explicit priorities.
            int permutationPriority = 100;
            foreach (IObjectHolder signature in signatures)
            {
                // Sort signature by property "Priority". Signatures without priority are sorted temporally
                if (signature[Signature.Attributes.Priority.Tag].Exists)
                {
                    // The dictionary keeps one signature per key, so a later signature with the
                    // same priority replaces the earlier one.
                    prioritizedAvalivebleSignatures[signature[Signature.Attributes.Priority.Tag].IntValue] = signature;
                }
                else
                {
                    // Retranscript signatures without priority property to new priority sortening.
                    prioritizedAvalivebleSignatures[permutationPriority++] = signature;
                }

                // Try to select signature to use as default
                if (signature[Signature.Attributes.Default.Tag].Exists && signature[Signature.Attributes.Default.Tag].BoolValue)
                {
                    // If several signatures are marked default, the last one enumerated is
                    // returned.
                    defaultSignature = signature;
                }
            }

            return prioritizedAvalivebleSignatures;
        }

        private static IObjectHolder[] _GetAvalivebleSignatures(IJalmeZoSession session)
        {
            // Returns null when the user's private root or its signature container cannot be
            // opened.
            IObjectHolder userPrivateRootFolder = session.OpenObject(session.UserPrivateRootOID);

            if (userPrivateRootFolder == null)
            {
                return null;
            }

            userPrivateRootFolder.ReSetFetchedAttributes(UserFoldersStorage.Attributes.Signatures.Tag);

            using (IObjectContainer signatureContainer = userPrivateRootFolder[UserFoldersStorage.Attributes.Signatures.Tag].OpenChildrenObjectsContainer())
            {
                if (signatureContainer == null)
                {
                    return null;
                }

                // The returned holders outlive the container, so disposing it must not dispose them.
                signatureContainer.AutoDisposeQueryObjects = false;

                // Only the attributes read by GetSignatures and the display name are fetched for each
                // signature.
                signatureContainer.ReSetFetchedAttributes(
                    Signature.Attributes.Priority.Tag,
                    Signature.Attributes.Body.Tag,
                    Signature.Attributes.Default.Tag,
                    PropertyTags.DisplayName);

                return signatureContainer.QueryObjects(0, true);
            }
        }
    }
}
