/*
 * Collects, writes and describes digital signatures over JalmeZo objects. SignatureHelper reads a
 * signature type's definition object to get the field names to sign and the rules for linked
 * subobjects. It then walks the starting object and, recursively, every object that its named OID
 * attributes point to. GetSignData and Sign reset a shared visited set before each walk, and
 * together with the optional skip set it stops repeats and cycles. WriteSign stores signatures
 * inside one transaction after deleting the current user's earlier signatures of the same type,
 * and CreateDescriptionText builds the text listing what a signature type covers on an object.
 */
#region System
using System;
using System.Collections.Generic;
#endregion
#region Dravodor
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Properties;
using Dravodor.TemplateLibrary;
#endregion
namespace Dravodor.JalmeZo.DigitalSignature.Sign
{
    /// <summary>
    /// Reads signable data, writes signatures and supplies verification and description data for
    /// the signature UI. The session-only constructor sets only _Session, so _SkipObjects stays
    /// null and no object is skipped by the walks.
    /// </summary>
    public class SignatureHelper
        : IDigitalSignatureDescriptionSupplier
    {
        /// <summary>
        /// Appended to the attachment's long file name to form the separate signature file name,
        /// for example "report.pdf" becomes "report.pdf.p7s".
        /// </summary>
        private const string P7S_EXT = ".p7s";

        IJalmeZoSession _Session;
        DigitalSignatureContext _Context;
        IManager2 _SignManager;
        /// <summary>
        /// Used only by the Description property, together with _SignatureTypeForDescription.
        /// </summary>
        IObjectHolder _ParentObjectForDescription;
        OID _SignatureTypeForDescription;
        /// <summary>
        /// Used as a set: only the keys matter and the values stay null. It is null when the
        /// constructor got no skip list, so every lookup tests it for null first.
        /// </summary>
        Dictionary<OID, object> _SkipObjects;
        /// <summary>
        /// Reset by GetSignData and Sign at the start of each walk; the recursive helpers add an
        /// object's OID before opening it, so an object reached again later returns at once.
        /// </summary>
        Dictionary<OID, object> _VisitedObjects;

        #region simple verify/signature
        public SignatureHelper(
            IJalmeZoSession session,
            IManager2 signManager,
            DigitalSignatureContext context,
            IObjectHolder parentObjectForDescription,
            OID signatureTypeForDescription,
            OID[] skipObjects)
        {
            _Session = session;
            _Context = context;
            _ParentObjectForDescription = parentObjectForDescription;
            _SignatureTypeForDescription = signatureTypeForDescription;
            _SignManager = signManager;
            // A null or empty skip array leaves _SkipObjects null rather than creating an empty
            // dictionary.
            if (skipObjects != null && skipObjects.Length != 0)
            {
                // The OID equality comparer makes keys match by OID value through the library's
                // comparer instead of default object equality.
                this._SkipObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                Sets.FillDictionary<OID, object>(_SkipObjects, skipObjects);
            }
        }
        #endregion

        #region batch signature
        public SignatureHelper(
            IJalmeZoSession session)
        {
            _Session = session;
        }
        #endregion

        #region internal helpers
        /// <summary>
        /// Finds the signature objects attached to objectID whose author is userID and whose DSType
        /// is signatureType. It splits them by category: children in the single-file signature
        /// category go to the out array, and all others, including those with no category, go to
        /// the returned array. The returned array is never null but may be empty. The out array
        /// stays null when no single-file signature is found. When the category lookup returns
        /// null, both results are empty or null.
        /// </summary>
        private OID[] _GetSignatures(OID userID, OID objectID, OID signatureType, out OID[] singleBlockSignatures)
        {
            List<OID> multiBlockSignatures = new List<OID>();
            List<OID> singleBlockSignaturesList = new List<OID>();
            singleBlockSignatures = null;

            PropertyRestrictionHelper userRestriction = new PropertyRestrictionHelper(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag,
                userID,
                DS.relopEQ.ConstVal);

            TableRestrictionHelper usersTableRestriction = new TableRestrictionHelper(
                DS.resProperty.ConstVal,
                userRestriction);

            PropertyRestrictionHelper objectDSTypeRestriction = new PropertyRestrictionHelper(
                ObjectDigitalSignature.Attributes.DSType.Tag,
                signatureType,
                DS.relopEQ.ConstVal);

            TableRestrictionHelper objectDSTypeTableRestriction = new TableRestrictionHelper(
                DS.resProperty.ConstVal,
                objectDSTypeRestriction);

            // The AND restriction keeps only signatures that match both the author and the type.
            TableRestrictionHelper compositeRestriction = new TableRestrictionHelper(
                DS.resAND.ConstVal,
                usersTableRestriction,
                objectDSTypeTableRestriction);


            // Children are reached through the ObjectDigitalSignatures property of the single
            // object and filtered by the combined restriction.
            OID[] children = this._Session.ObjectDataManager.GetChildren(
                new OID[]{objectID},
                new TPropertyTag[]{Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectDigitalSignatures},
                compositeRestriction,
                true,
                true);

            if (children != null && children.Length != 0)
            {
                ICategoryDescriptionHolder[] objectCats = this._Session.CategoriesManager.GetObjectsCategories(children);
                if (objectCats != null)
                {
                    // The category array is read by the same index as children, so category i
                    // belongs to signature i.
                    for (int i = 0; i < children.Length; i++)
                    {
                        OID dsID = children[i];
                        ICategoryDescriptionHolder objectCategory = objectCats[i];
                        // A null category falls through to the multi-block list.
                        if (objectCategory != null &&
                            objectCategory.Id.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories.SingleFileObjectDigitialSignature))
                        {
                            singleBlockSignaturesList.Add(dsID);
                        }
                        else
                        {
                            multiBlockSignatures.Add(dsID);
                        }
                    }
                }
            }

            if (singleBlockSignaturesList.Count > 0)
            {
                singleBlockSignatures = singleBlockSignaturesList.ToArray();
            }
            return multiBlockSignatures.ToArray();
        }

        /// <summary>
        /// Znajduje obiekty innego typu i zwraca je w subObjectsSignatureInfo, wszystkie zwracane atrybuty sa na obiekcie moim.
        /// </summary>
        /// <param name="signatureType">OID typu podpisu</param>
        /// <param name="subObjectsSignatureInfo">obiekty innego typu, ktorych podpis wchodzi rekurencyjnie w moj</param>
        /// <returns>atrybuty do podpisania</returns>
        protected virtual string[] _GetSignableFields(OID signatureType, out SignatureInfoHolder[] subObjectsSignatureInfo)
        {
            string[] fieldsToBeSigned = null;
            subObjectsSignatureInfo = null;
            // The signature type definition object is disposed when the using block ends, after
            // both its field list and its subobject rules are read.
            using (IObjectHolder signatureDefinitionObject = this._Session.OpenObject(signatureType))
            {
                ((IFetchedAttributes)signatureDefinitionObject).ReSetFetchedAttributes(new TPropertyTag[]{DSType.Attributes.FieldsToBeSigned.Tag});
                // When the type defines no FieldsToBeSigned, the method returns null, and every
                // caller treats null the same as an empty field list.
                if (signatureDefinitionObject[DSType.Attributes.FieldsToBeSigned.Tag].Exists)
                {
                    fieldsToBeSigned = signatureDefinitionObject[DSType.Attributes.FieldsToBeSigned.Tag].StringValues;
                }

                // SubobjectsSignature holds the OIDs of subobject rule objects, each naming a
                // signature type and the attributes that link to the subobjects.
                IObjectPropertyHolder subobjectsSignatureProperty = signatureDefinitionObject[DSType.Attributes.SubobjectsSignature.Tag];
                if (subobjectsSignatureProperty != null && subobjectsSignatureProperty.Exists)
                {
                    List<SignatureInfoHolder> subobjectInfoList = new List<SignatureInfoHolder>();
                    OID[] subObjects = subobjectsSignatureProperty.OIDs;
                    // Each rule row holds values in tag order: index 0 is the rule's SignatureType
                    // and index 1 is its AttributesForSubobjects.
                    IPropertyValueHolder[][] signatureProps = this._Session.GetObjectsProperties(subObjects, new TPropertyTag[] { SubobjectSignature.Attributes.SignatureType.Tag, SubobjectSignature.Attributes.AttributesForSubobjects.Tag });
                    if (signatureProps != null)
                    {
                        for (int i = 0; i < signatureProps.Length; i++)
                        {
                            // A rule without an attribute list produces no SignatureInfoHolder at
                            // all.
                            if (signatureProps[i][1].Exists)
                            {
                                OID[] attrOIDs = signatureProps[i][1].Property.GetMVoidVal();
                                List<string> attrNames = new List<string>();
                                // Attribute definition OIDs are turned into their UniqueName
                                // strings, which are the names later used to index the object
                                // holder; attributes without a UniqueName are left out.
                                IPropertyValueHolder[][] namesProps = this._Session.GetObjectsProperties(attrOIDs, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });
                                for (int k = 0; k < namesProps.Length; k++)
                                {
                                    if (namesProps[k][0].Exists)
                                    {
                                        attrNames.Add(namesProps[k][0].Property.GetwstrVal());
                                    }
                                }
                                // Stays Unspecified when the rule names no signature type, and the
                                // walks then detect the type from each linked object itself.
                                OID signTypeID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                                if (signatureProps[i][0].Exists)
                                {
                                    signTypeID = signatureProps[i][0].Property.GetoidVal();
                                }
                                SignatureInfoHolder subobjectInfo = new SignatureInfoHolder();
                                subobjectInfo.SignatureTypeID = signTypeID;
                                // If none of the rule's attributes had a name, SubobjectAttributes
                                // stays null, and the walks skip that rule.
                                if (attrNames.Count > 0)
                                {
                                    subobjectInfo.SubobjectAttributes = attrNames.ToArray();
                                }
                                subobjectInfoList.Add(subobjectInfo);
                            }
                        }
                        // The out parameter stays null rather than empty when no rule qualifies.
                        if (subobjectInfoList.Count > 0)
                        {
                            subObjectsSignatureInfo = subobjectInfoList.ToArray();
                        }
                    }
                }
            }
            return fieldsToBeSigned;
        }

        /// <summary>
        /// Builds the separate signature file name from the file object's long attachment name. It
        /// throws ArgumentNullException for a null holder and ApplicationException when that name
        /// property is missing.
        /// </summary>
        private string _CreateSignatureFileName(IObjectHolder fileObjectHolder)
        {
            if (fileObjectHolder == null)
            {
                throw new ArgumentNullException("fileObjectHolder");
            }

            IObjectPropertyHolder attachNameProp = fileObjectHolder[Attachment.PR_ATTACH_LONG_FILENAME];
            if (attachNameProp == null || !attachNameProp.Exists)
            {
                throw new ApplicationException("PR_ATTACH_LONG_FILENAME not found for file object: " + fileObjectHolder.Id.ToStringRepresentation());
            }

            return attachNameProp.StringValue + SignatureHelper.P7S_EXT;
        }
        #endregion

        #region sign objects
        /// <summary>
        /// Stores one signature per non-null SignData entry. For each entry it opens the object,
        /// settles the signature type, and deletes the current user's earlier multi-block
        /// signatures of that type. If the type has fields, it writes the new signature through the
        /// context and tags it with its type. The skip set is checked only against the root object
        /// of signatureInfo, before anything else runs.
        /// </summary>
        public void WriteSign(SignatureInfoHolder signatureInfo, SignData[] signData)
        {
            if (this._SkipObjects != null && this._SkipObjects.ContainsKey(signatureInfo.ObjectID))
            {
                return;
            }

            OID ActAsUserOID = this._Session.ActAsUserOID;
            IObjectDataManager objectManager = this._Session.ObjectDataManager;

            // Commit at the end runs only when tran is non-null. An exception thrown inside the
            // loop leaves the using block before the commit.
            using (ITransaction tran = this._Session.TransactionManager.BeginTransactionIfNotExist())
            {
                for (int i = 0; i < signData.Length; i++)
                {
                    if (signData[i] != null)
                    {
                        OID objectID = signData[i].ObjectID;
                        byte[] sign = signData[i].Sign;
                        using (IObjectHolder objectHolder = this._Session.OpenObject(objectID))
                        {
                            OID signatureTypeID = signatureInfo.SignatureTypeID;

                            #region autodetect sigaturetype
                            // The type is detected from the object itself when signatureInfo gives
                            // none or when the entry is not the root object of signatureInfo.
                            if (signatureTypeID.IsEmptyOrUnspecified() || !objectID.IsEquals(signatureInfo.ObjectID))
                            {
                                signatureTypeID = this._SignManager.GetSignatureTypeForObject(objectHolder);
                            }
                            #endregion

                            #region find previous signature object on my object
                            OID[] singleBlockSignatures = null;
                            // Only the multi-block signatures from the returned array are deleted
                            // below.
                            OID[] previousSignatures = _GetSignatures(ActAsUserOID, objectHolder.Id, signatureTypeID, out singleBlockSignatures);
                            #endregion

                            #region delete previous signatures
                            if (previousSignatures.Length != 0)
                            {
                                // Any false result from the delete call throws, so the new
                                // signature is not written and the transaction is not committed.
                                foreach (bool res in objectManager.DeleteObjects(previousSignatures))
                                    if (!res)
                                        throw new ApplicationException("Cannot delete previous signature!");
                            }
                            #endregion
                            
                            #region sign fields
                            SignatureInfoHolder[] sigantureInfoFromObjects;
                            // The field list is read again from the type definition, so for the
                            // same type it is the same list that GetSignData used when the signed
                            // bytes were built.
                            string[] signableFields = this._GetSignableFields(signatureTypeID, out sigantureInfoFromObjects);

                            // For a type with no fields, the earlier signatures are still deleted
                            // but no new one is written.
                            if (signableFields != null && signableFields.Length != 0)
                            {
                                // The context returns the OID of the new signature object, which
                                // receives the DSType property and, for files, the signature file
                                // name.
                                OID signatureOID = _Context.WriteSign(objectID, signableFields, sign);
                                List<ObjectProperty> objectPropertyList = new List<ObjectProperty>(new ObjectProperty[]{
                                        ObjectPropertyBuilder.Create(signatureTypeID, ObjectDigitalSignature.Attributes.DSType.Tag)});
                                // The separate .p7s file name is added only for the attached-file
                                // signature type, and only when the provider says it stores file
                                // signatures in separate files.
                                if (signatureTypeID.IsEquals(DSType.Objects.AttachedFileID))
                                {
                                    if (this._SignManager.ProviderAbility.StoreFileSignatureInSeparateFile)
                                    {
                                        string attachName = _CreateSignatureFileName(objectHolder);
                                        objectPropertyList.Add(ObjectPropertyBuilder.Create(
                                            attachName,
                                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SeparateSignatureFile.Tag));
                                    }
                                }
                                // All collected properties are written to the new signature object
                                // in one call.
                                objectManager.SetProperties(signatureOID, objectPropertyList.ToArray());
                            }
                            #endregion
                        }
                    }
                }
                if (tran != null) tran.Commit();
            }
        }

        /// <summary>
        /// Resets the visited set, walks from the given object through its linked subobjects, and
        /// returns one SignData entry for each visited object whose type has fields. The dictionary
        /// keyed by OID means each object appears at most once in the result.
        /// </summary>
        public SignData[] GetSignData(SignatureInfoHolder signatureInfoHolder)
        {
            Dictionary<OID, SignData> signedData = new Dictionary<OID, SignData>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            this._VisitedObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            this._GetSignDataInternal(signatureInfoHolder, signedData);
            return signedData.GetValueArray<OID, SignData>();
        }
        /// <summary>
        /// Walks one object and then, recursively, the objects its rule attributes point to, adding
        /// the bytes to sign for each object into signInfoDict.
        /// </summary>
        private void _GetSignDataInternal(SignatureInfoHolder signatureInfoHolder, Dictionary<OID, SignData> signInfoDict)
        {
            #region repeat breaker
            // An object already visited is not visited again, which stops cycles between linked
            // objects, including objects whose type has no fields.
            if (signInfoDict.ContainsKey(signatureInfoHolder.ObjectID) || this._VisitedObjects.ContainsKey(signatureInfoHolder.ObjectID))
            {
                return;
            }
            #endregion
            #region skip objects breaker
            // A skipped object is not opened, so objects reachable only through it are not walked
            // either.
            if (this._SkipObjects != null && this._SkipObjects.ContainsKey(signatureInfoHolder.ObjectID))
            {
                return;
            }
            #endregion
            // The object is marked before the recursion below, so a link that leads back to it
            // stops at the repeat check.
            this._VisitedObjects[signatureInfoHolder.ObjectID] = null;

            OID ActAsUserOID = this._Session.ActAsUserOID;
            
            using (IObjectHolder objectHolder = this._Session.OpenObject(signatureInfoHolder.ObjectID))
            {
                OID signatureTypeID = signatureInfoHolder.SignatureTypeID;

                #region autodetect sigaturetype
                // Unlike WriteSign, the type is detected only when none is given. Linked objects
                // get the rule's type, which is detected here when the rule had none.
                if (signatureTypeID.IsEmptyOrUnspecified())
                {
                    signatureTypeID = this._SignManager.GetSignatureTypeForObject(objectHolder);
                }
                #endregion

                #region sign fields
                SignatureInfoHolder[] sigantureInfoFromObjects;
                string[] signableFields = this._GetSignableFields(signatureTypeID, out sigantureInfoFromObjects);
                OID signableObjectOID = signatureInfoHolder.ObjectID;
                // An object whose type has no fields adds no entry, but its linked objects are
                // still walked.
                if (signableFields != null && signableFields.Length != 0)
                {
                    // The context produces the bytes to sign from the listed fields of this
                    // object.
                    byte[] dataToSign = this._Context.GetSignData(signableObjectOID, signableFields);
                    SignData data = new SignData();
                    data.ObjectID = signableObjectOID;
                    data.Data = dataToSign;
                    signInfoDict[signableObjectOID] = data;
                }
                #endregion
                #region subodbject info
                if (sigantureInfoFromObjects != null)
                {
                    // Keyed by linked OID, so an object reached through several attributes or
                    // rules is walked once. The last rule's type wins: if attribute A links X with
                    // type T1 and attribute B links X with type T2, X is walked with T2.
                    Dictionary<OID, SignatureInfoHolder> signatureInfoFromObjectsDict = new Dictionary<OID, SignatureInfoHolder>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    for (int i = 0; i < sigantureInfoFromObjects.Length; i++)
                    {
                        SignatureInfoHolder fromObject = sigantureInfoFromObjects[i];
                        if (fromObject.SubobjectAttributes != null && fromObject.SubobjectAttributes.Length != 0)
                        {
                            #region get signable objects
                            for (int j = 0; j < fromObject.SubobjectAttributes.Length; j++)
                            {
                                string attrName = fromObject.SubobjectAttributes[j];
                                // Attributes are looked up on the current object by the UniqueName
                                // taken from the rule.
                                IObjectPropertyHolder attribute = objectHolder[attrName];
                                if (attribute != null && attribute.Exists)
                                {
                                    List<OID> valueOIDs = new List<OID>();
                                    // Only single-OID and multi-OID attributes yield linked
                                    // objects; any other attribute type adds nothing.
                                    switch (attribute.Tag.Type)
                                    {
                                        case DS.ptOID.ConstVal:
                                            OID oidVal = attribute.OID;
                                            valueOIDs.Add(oidVal);
                                            break;
                                        case DS.ptmvOID.ConstVal:
                                            OID[] multiOIDVal = attribute.OIDs;
                                            valueOIDs.AddRange(multiOIDVal);
                                            break;
                                        default:
                                            break;
                                    }
                                    if (valueOIDs.Count != 0)
                                    {
                                        for (int valoidr = 0; valoidr < valueOIDs.Count; valoidr++)
                                        {
                                            OID newObjectOID = valueOIDs[valoidr];
                                            SignatureInfoHolder si = new SignatureInfoHolder(newObjectOID, fromObject.SignatureTypeID);
                                            signatureInfoFromObjectsDict[newObjectOID] = si;
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    foreach (KeyValuePair<OID, SignatureInfoHolder> kvp in signatureInfoFromObjectsDict)
                    {
                        // The recursion is depth-first and shares signInfoDict and the visited set
                        // across all levels.
                        _GetSignDataInternal(kvp.Value, signInfoDict);
                    }
                }
                #endregion
            }
        }
        #endregion

        #region sign objects
        /// <summary>
        /// Runs the same walk as GetSignData, but instead of bytes it collects each object's
        /// signature type and field list. It passes all of them to the context in one SignObject
        /// call and wraps each returned OID pair in a SignResult.
        /// </summary>
        public SignResult[] Sign(SignatureInfoHolder signatureInfo)
        {
            Dictionary<OID, Dictionary<OID, string[]>> objectWithSignTypeAndFields = new Dictionary<OID, Dictionary<OID, string[]>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            this._VisitedObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            this._PrepareSignDataInternal(signatureInfo, objectWithSignTypeAndFields);
            Dictionary<OID, OID> returnData = this._Context.SignObject(objectWithSignTypeAndFields);

            List<SignResult> res = new List<SignResult>();
            foreach (KeyValuePair<OID, OID> sigendPair in returnData)
            {
                SignResult result = new SignResult(sigendPair.Key, sigendPair.Value);
                res.Add(result);
            }
            return res.ToArray();
        }
        /// <summary>
        /// Mirrors _GetSignDataInternal step for step, so a change to how one walk finds or skips
        /// objects needs the same change in the other to keep both covering the same objects.
        /// </summary>
        private void _PrepareSignDataInternal(SignatureInfoHolder signatureInfo, Dictionary<OID, Dictionary<OID, string[]>> objectWithSignTypeAndFields)
        {
            #region repeat breaker
            // As in the other walk, an object already collected or visited is not handled again,
            // which stops cycles.
            if (objectWithSignTypeAndFields.ContainsKey(signatureInfo.ObjectID) || this._VisitedObjects.ContainsKey(signatureInfo.ObjectID))
            {
                return;
            }
            #endregion
            #region skip objects breaker
            if (this._SkipObjects != null && this._SkipObjects.ContainsKey(signatureInfo.ObjectID))
            {
                return;
            }
            #endregion
            this._VisitedObjects[signatureInfo.ObjectID] = null;

            OID ActAsUserOID = this._Session.ActAsUserOID;
            IObjectDataManager session = this._Session.ObjectDataManager;

            using (IObjectHolder objectHolder = this._Session.OpenObject(signatureInfo.ObjectID))
            {
                OID signatureTypeID = signatureInfo.SignatureTypeID;

                #region autodetect sigaturetype
                if (signatureTypeID.IsEmptyOrUnspecified())
                {
                    signatureTypeID = this._SignManager.GetSignatureTypeForObject(objectHolder);
                }
                #endregion

                #region sign fields
                SignatureInfoHolder[] sigantureInfoFromObjects;
                string[] signableFields = this._GetSignableFields(signatureTypeID, out sigantureInfoFromObjects);
                OID signableObjectOID = signatureInfo.ObjectID;
                // An object whose type has no fields gets no entry, but its linked objects are
                // still walked below.
                if (signableFields != null && signableFields.Length != 0)
                {
                    // Each object maps to a one-entry dictionary from its resolved signature type
                    // to that type's fields.
                    Dictionary<OID, string[]> signTypeAndFields = new Dictionary<OID, string[]>();
                    signTypeAndFields[signatureTypeID] = signableFields;
                    objectWithSignTypeAndFields[signableObjectOID] = signTypeAndFields;
                }
                #endregion
                #region subodbject info
                if (sigantureInfoFromObjects != null)
                {
                    // Duplicate linked OIDs collapse here as in the other walk, with the last
                    // rule's type kept.
                    Dictionary<OID, SignatureInfoHolder> signatureInfoFromObjectsDict = new Dictionary<OID, SignatureInfoHolder>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    for (int i = 0; i < sigantureInfoFromObjects.Length; i++)
                    {
                        SignatureInfoHolder fromObject = sigantureInfoFromObjects[i];
                        if (fromObject.SubobjectAttributes != null && fromObject.SubobjectAttributes.Length != 0)
                        {
                            #region get signable objects
                            for (int j = 0; j < fromObject.SubobjectAttributes.Length; j++)
                            {
                                string attrName = fromObject.SubobjectAttributes[j];
                                IObjectPropertyHolder attribute = objectHolder[attrName];
                                if (attribute != null && attribute.Exists)
                                {
                                    List<OID> valueOIDs = new List<OID>();
                                    switch (attribute.Tag.Type)
                                    {
                                        case DS.ptOID.ConstVal:
                                            OID oidVal = attribute.OID;
                                            valueOIDs.Add(oidVal);
                                            break;
                                        case DS.ptmvOID.ConstVal:
                                            OID[] multiOIDVal = attribute.OIDs;
                                            valueOIDs.AddRange(multiOIDVal);
                                            break;
                                        default:
                                            break;
                                    }
                                    if (valueOIDs.Count != 0)
                                    {
                                        for (int valoidr = 0; valoidr < valueOIDs.Count; valoidr++)
                                        {
                                            OID newObjectOID = valueOIDs[valoidr];
                                            SignatureInfoHolder si = new SignatureInfoHolder(newObjectOID, fromObject.SignatureTypeID);
                                            signatureInfoFromObjectsDict[newObjectOID] = si;
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    foreach (KeyValuePair<OID, SignatureInfoHolder> kvp in signatureInfoFromObjectsDict)
                    {
                        // The recursion is depth-first and shares the result dictionary and the
                        // visited set across all levels.
                        _PrepareSignDataInternal(kvp.Value, objectWithSignTypeAndFields);
                    }
                }
                #endregion
            }
        }

        #endregion

        #region verify
        #region IDigitalSignatureDescriptionSupplier Members

        /// <summary>
        /// Returns the objects linked from parentObject through the attributes named by the type's
        /// subobject rules, for use in verification. It reads only direct links, without recursion,
        /// and keeps duplicates when several attributes point to the same object. The type's own
        /// field list is read but not used here.
        /// </summary>
        public OID[] GetSubObjectsForVerifySignature(IObjectHolder parentObject, OID signatureType)
        {
            List<OID> subObjectList = new List<OID>();
            SignatureInfoHolder[] sigantureInfoFromObjects;
            this._GetSignableFields(signatureType, out sigantureInfoFromObjects);
            if (sigantureInfoFromObjects != null)
            {
                for (int i = 0; i < sigantureInfoFromObjects.Length; i++)
                {
                    SignatureInfoHolder fromObject = sigantureInfoFromObjects[i];
                    if (fromObject.SubobjectAttributes != null && fromObject.SubobjectAttributes.Length != 0)
                    {
                        #region get signable objects
                        for (int j = 0; j < fromObject.SubobjectAttributes.Length; j++)
                        {
                            string attrName = fromObject.SubobjectAttributes[j];
                            IObjectPropertyHolder attribute = parentObject[attrName];
                            if (attribute != null && attribute.Exists)
                            {
                                switch (attribute.Tag.Type)
                                {
                                    // A single-OID attribute adds one object, a multi-OID
                                    // attribute adds all its values, and other types add none.
                                    case DS.ptOID.ConstVal:
                                        OID oidVal = attribute.OID;
                                        subObjectList.Add(oidVal);
                                        break;
                                    case DS.ptmvOID.ConstVal:
                                        OID[] multiOIDVal = attribute.OIDs;
                                        subObjectList.AddRange(multiOIDVal);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            return subObjectList.ToArray();
        }

        /// <summary>
        /// Builds one text block per signature type, in the order given. Each block lists the
        /// display names of the signed fields the parent object defines. Then it adds one line
        /// "&lt;attribute display name&gt; &lt;EachElement text&gt;" for each linking attribute
        /// present on the parent, and ends with an empty line. For example, fields Title and Date
        /// plus a linking attribute Series give "Title", "Date", "Series " followed by the
        /// EachElement text, then an empty line.
        /// </summary>
        public string CreateDescriptionText(IObjectHolder parentObject, params OID[] signatureTypes)
        {
            string description = string.Empty;
            // One row per signature type, read by the same index as signatureTypes. Column 0 is
            // FieldsToBeSigned and column 1 is SubobjectsSignature, and each column's tag is
            // checked before its value is used.
            ObjectProperty[][] signTypeObjectProps = this._Session.ObjectDataManager.GetProperties(
                signatureTypes,
                new TPropertyTag[]{DSType.Attributes.FieldsToBeSigned.Tag, DSType.Attributes.SubobjectsSignature.Tag});

            // One list of element names for each signature type index, filled by the lookup below.
            List<List<string>> eachElements = new List<List<string>>();
            while (eachElements.Count != signatureTypes.Length)
                eachElements.Add(new List<string>());

            #region subobjects lookup and couter
            // Maps each subobject rule OID to the indexes of the signature types that list it, so
            // a rule shared by types 0 and 2 feeds both blocks.
            Dictionary<OID, List<int>> representedObjectID_eachElements = new Dictionary<OID, List<int>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < signTypeObjectProps.Length; i++)
            { /*combine objects in 'each element'*/
                if (PropertyTag.Equals(signTypeObjectProps[i][1].PropertyTag, DSType.Attributes.SubobjectsSignature.Tag))
                {
                    OID[] representedObjectIDs = signTypeObjectProps[i][1].Value.GetMVoidVal();
                    for (int theIndex = 0; theIndex < representedObjectIDs.Length; theIndex++)
                    {
                        if (!representedObjectID_eachElements.ContainsKey(representedObjectIDs[theIndex]))
                            representedObjectID_eachElements[representedObjectIDs[theIndex]] = new List<int>();

                        representedObjectID_eachElements[representedObjectIDs[theIndex]].Add(i);
                    }
                }
            }
            if (representedObjectID_eachElements.Count != 0)
            {
                ObjectProperty[][] subObjectProps = this._Session.ObjectDataManager.GetProperties(
                    representedObjectID_eachElements.GetKeyArray<OID, List<int>>(),
                    new TPropertyTag[]{SubobjectSignature.Attributes.AttributesForSubobjects.Tag,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID});

                // Maps each attribute definition OID to the rule objects that list it.
                Dictionary<OID, List<OID>> subObjectAttributeOIDs = new Dictionary<OID, List<OID>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                for (int i = 0; i < subObjectProps.Length; i++)
                {
                    if (PropertyTag.Equals(subObjectProps[i][0].PropertyTag, SubobjectSignature.Attributes.AttributesForSubobjects.Tag)
                        && PropertyTag.Equals(subObjectProps[i][1].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID))
                    {
                        OID[] atrOIDs = subObjectProps[i][0].Value.GetMVoidVal();
                        OID objOID = subObjectProps[i][1].Value.GetoidVal();
                        for (int j = 0; j < atrOIDs.Length; j++)
                        {
                            if (!subObjectAttributeOIDs.ContainsKey(atrOIDs[j]))
                                subObjectAttributeOIDs[atrOIDs[j]] = new List<OID>();
                            subObjectAttributeOIDs[atrOIDs[j]].Add(objOID);
                        }
                    }
                }
                if (subObjectAttributeOIDs.Count != 0)
                {
                    // Each attribute definition is read for its OID, UniqueName and DisplayName,
                    // and all three tags are checked before use.
                    ObjectProperty[][] subObjectNames = this._Session.ObjectDataManager.GetProperties(
                        subObjectAttributeOIDs.GetKeyArray<OID, List<OID>>(),
                        new TPropertyTag[]{
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName,
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName});
                    for (int i = 0; i < subObjectNames.Length; i++)
                    {
                        if (PropertyTag.Equals(subObjectNames[i][0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID)
                            && PropertyTag.Equals(subObjectNames[i][1].PropertyTag,
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName)
                            && PropertyTag.Equals(subObjectNames[i][2].PropertyTag,
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                        {
                            // The UniqueName is looked up on the parent object, and only
                            // attributes present there add a line.
                            IObjectPropertyHolder attribute = parentObject[subObjectNames[i][1].Value.GetwstrVal()];
                            if (attribute != null && attribute.Exists)
                            { /*only exists for my object, found title of attribute i.e. series*/
                                List<OID> objectIDs = subObjectAttributeOIDs[subObjectNames[i][0].Value.GetoidVal()];
                                for (int j = 0; j < objectIDs.Count; j++)
                                {
                                    List<int> eachElementIndexes = representedObjectID_eachElements[objectIDs[j]];
                                    for (int k = 0; k < eachElementIndexes.Count; k++)
                                    {
                                        // The attribute's display name goes to every type block
                                        // that references a rule listing it. For example, if rule
                                        // R lists Series and types 0 and 2 both use R, Series is
                                        // added to blocks 0 and 2.
                                        eachElements[eachElementIndexes[k]].Add(subObjectNames[i][2].Value.GetstrVal());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            for (int i = 0; i < signTypeObjectProps.Length; i++)
            {
                // When FieldsToBeSigned is missing, the block has no field lines but still gets
                // its element lines and closing empty line.
                string[] fields = new string[0];
                if (PropertyTag.Equals(signTypeObjectProps[i][0].PropertyTag, DSType.Attributes.FieldsToBeSigned.Tag))
                {
                    fields = signTypeObjectProps[i][0].Value.GetMVstrVal();
                }

                for (int j = 0; j < fields.Length; j++)
                {
                    IObjectPropertyHolder attribute = parentObject[fields[j]];
                    // Field names the parent object does not define, or that have no attribute
                    // definition, are left out.
                    if (attribute != null && attribute.Attribute != null)
                    {
                        description += attribute.Attribute.DisplayName + "\r\n";
                    }
                }

                for (int j = 0; j < eachElements[i].Count; j++)
                {
                    description += string.Format("{0} {1}\r\n", 
                        eachElements[i][j], 
                        Resource.EachElement);
                }
                description += "\r\n";
            }
            return description;
        }
        /// <summary>
        /// Describes the parent object and signature type passed to the full constructor. It
        /// returns an empty string when no parent object was given, and its setter discards the
        /// value.
        /// </summary>
        public string Description
        {
            get
            {
                string res = string.Empty;
                if (this._ParentObjectForDescription != null)
                {
                    res = this.CreateDescriptionText(this._ParentObjectForDescription, this._SignatureTypeForDescription);
                }
                return res;
            }
            set { }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Carries one object to sign, its signature type and, when it describes a subobject rule, the
    /// attribute names that link to subobjects.
    /// </summary>
    public class SignatureInfoHolder
    {
        protected string[] _SubobjectAttributes;
        /// <summary>
        /// Both OIDs default to Unspecified, so a holder built without a type has its type detected
        /// from the object by the walks.
        /// </summary>
        protected OID _ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        protected OID _SignatureTypeID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        public SignatureInfoHolder()
        {
        }
        /// <summary>
        /// Inicjalizuje nową instancję klasy <see cref="SignatureInfoHolder"/>.
        /// </summary>
        public SignatureInfoHolder(OID objectID, OID signatureTypeID)
        {
            this.ObjectID = objectID;
            this.SignatureTypeID = signatureTypeID;
        }
        /// <summary>
        /// Nazwy atrybutów obiektu, dostępne z głównego obiektu. Jeżeli pole jest ustawione, to ObjectID powinno być ustawione na obiekt główny
        /// </summary>
        public string[] SubobjectAttributes
        {
            get
            {
                return this._SubobjectAttributes;
            }
            set
            {
                this._SubobjectAttributes = value;
            }
        }
        public OID ObjectID
        {
            get
            {
                return this._ObjectID;
            }
            set
            {
                this._ObjectID = value;
            }
        }
        /// <summary>
        /// Wskazuje obiekt typu ObjectDigitalSignature.DSType
        /// </summary>
        public OID SignatureTypeID
        {
            get
            {
                return this._SignatureTypeID;
            }
            set
            {
                this._SignatureTypeID = value;
            }
        }
    }
}
