/*
 * Signs a stored object and, following rules read from its signature type, the objects it links
 * to, and builds a text description of what a signature type covers. Sign starts a recursive walk
 * in _SignInternal. Each step resolves the type, deletes the current user's earlier signatures of
 * that type, signs the type's listed fields through the signature context, then reads the type's
 * subobject rules to find linked objects and recurses into them. The visited set, rebuilt at each
 * Sign call, and the optional skip set bound the walk. GetSubObjectsForVerifySignature applies the
 * same rules one level deep, and CreateDescriptionText lists fields and linked groups for each
 * type.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Cryptography.Inter;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OID = DS.OID;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign
{
    using Creation;

    public class SignatureHelper : IDigitalSignatureDescriptionSupplier
    {
        private IJalmeZoSession _Session;
        private IManager2 _SignManager;
        private IObjectHolder _ParentObjectForDescription;
        private OID _SignatureTypeForDescription;
        /// <summary>
        /// Objects that are never signed or descended into; null when the constructor got no skip
        /// list, and the checks treat null as an empty set.
        /// </summary>
        private Dictionary<OID, object> _SkipObjects;
        private DigitalSignatureContext _Context;
        /// <summary>
        /// Objects already entered during the current Sign call; Sign replaces it with a new set
        /// each time, so the helper can sign again later.
        /// </summary>
        private Dictionary<OID, object> _VisitedObjects;

        /// <summary>
        /// Sign needs this constructor, because type lookup uses the sign manager and signing uses
        /// the context.
        /// </summary>
        public SignatureHelper(IJalmeZoSession session, IManager2 signManager, DigitalSignatureContext context, IObjectHolder parentObjectForDescription, OID signatureTypeForDescription, OID[] skipObjects)
        {
            _Session = session;
            _Context = context;
            _ParentObjectForDescription = parentObjectForDescription;
            _SignatureTypeForDescription = signatureTypeForDescription;
            _SignManager = signManager;

            // A null or empty list leaves _SkipObjects null; otherwise keys are compared with the
            // OID equality comparer.
            if ((skipObjects != null) && (skipObjects.Length > 0))
            {
                _SkipObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                Sets.FillDictionary(_SkipObjects, skipObjects);
            }
        }

        /// <summary>
        /// Only the session is set, which is enough for GetSubObjectsForVerifySignature and
        /// CreateDescriptionText; Description then returns an empty string because no parent object
        /// is held.
        /// </summary>
        public SignatureHelper(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Finds the signatures attached to the object through ObjectDigitalSignatures that match
        /// both the given author and the signature type, then splits them by category. Single-file
        /// signatures go to the out array, and all others are returned. The returned array is never
        /// null and is empty when nothing matches or no categories come back; the out array stays
        /// null when there are no single-file signatures.
        /// </summary>
        private OID[] _GetSignatures(OID userID, OID objectID, OID signatureType, out OID[] singleBlockSignatures)
        {
            List<OID> signaturesList = new List<OID>();
            List<OID> sfSignaturesList = new List<OID>();
            singleBlockSignatures = null;

            // The author and type restrictions are each wrapped in a table restriction, then
            // joined under one outer table restriction that is passed to GetChildren.
            PropertyRestrictionHelper helpPropRestriction = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag, userID, 4);
            TableRestrictionHelper helpTableRestriction = new TableRestrictionHelper(4, helpPropRestriction);
            PropertyRestrictionHelper helpPropRestrictionType = new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature.Attributes.DSType.Tag, signatureType, 4);
            TableRestrictionHelper helpTableRestrictionType = new TableRestrictionHelper(4, helpPropRestrictionType);
            TableRestrictionHelper helpTable = new TableRestrictionHelper(0, helpTableRestriction, helpTableRestrictionType);
            OID[] signatures = _Session.ObjectDataManager.GetChildren(new OID[] { objectID },
                                                new TPropertyTag[] { PropertyTags.ObjectDigitalSignatures }, helpTable, true, true);
            if ((signatures != null) && (signatures.Length > 0))
            {
                // The loop pairs categories with signatures by index, so both arrays are read as
                // being in the same order.
                ICategoryDescriptionHolder[] objectsCategories = _Session.CategoriesManager.GetObjectsCategories(signatures);
                if (objectsCategories != null)
                {
                    for (int i = 0; i < signatures.Length; i++)
                    {
                        OID signatureOID = signatures[i];
                        ICategoryDescriptionHolder catHolder = objectsCategories[i];
                        // A signature with no category counts as an ordinary one and is returned,
                        // not put in the out array.
                        if ((catHolder != null) && (catHolder.Id.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories.SingleFileObjectDigitialSignature)))
                        {
                            sfSignaturesList.Add(signatureOID);
                        }
                        else
                        {
                            signaturesList.Add(signatureOID);
                        }
                    }
                }
            }
            if (sfSignaturesList.Count > 0)
            {
                singleBlockSignatures = sfSignaturesList.ToArray();
            }

            return signaturesList.ToArray();
        }


        /// <summary>
        /// Returns the signature type's FieldsToBeSigned names as stored, or null when absent. Each
        /// of the type's subobject signature records becomes a SignatureInfoHolder whose
        /// SubobjectAttributes are the unique names of the record's attribute categories. Records
        /// without attribute categories are dropped, and the out array is null when no record is
        /// kept. Virtual, so a subclass can change where fields and rules come from.
        /// </summary>
        protected virtual string[] _GetSignableFields(OID signatureType, out SignatureInfoHolder[] subObjectsSignatureInfo)
        {
            string[] signableFields = null;
            subObjectsSignatureInfo = null;
            using (IObjectHolder signatureTypeObject = _Session.OpenObject(signatureType))
            {
                // The fetched state of FieldsToBeSigned is reset on the opened type object before
                // the attribute is read.
                signatureTypeObject.ReSetFetchedAttributes(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.FieldsToBeSigned.Tag);
                if (signatureTypeObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.FieldsToBeSigned.Tag].Exists)
                {
                    signableFields = signatureTypeObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.FieldsToBeSigned.Tag].StringValues;
                }
                IObjectPropertyHolder subObjectsSignatureProp = signatureTypeObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.SubobjectsSignature.Tag];
                if ((subObjectsSignatureProp != null) && (subObjectsSignatureProp.Exists))
                {
                    List<SignatureInfoHolder> signatureInfoList = new List<SignatureInfoHolder>();
                    OID[] subObjectsSignatureObjects = subObjectsSignatureProp.OIDs;
                    // Properties are requested in the order SignatureType,
                    // AttributesForSubobjects, so column 0 holds each record's type and column 1
                    // its attribute categories.
                    IPropertyValueHolder[][] subObjectsSignatureProperties = _Session.GetObjectsProperties(subObjectsSignatureObjects, new TPropertyTag[] {
                                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.SubobjectSignature.Attributes.SignatureType.Tag,
                                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.SubobjectSignature.Attributes.AttributesForSubobjects.Tag });
                    if (subObjectsSignatureProperties != null)
                    {
                        for (int i = 0; i < subObjectsSignatureProperties.Length; i++)
                        {
                            if (!subObjectsSignatureProperties[i][1].Exists)
                            {
                                continue;
                            }
                            // The value is a list of category OIDs; their UniqueName values are
                            // the attribute names later looked up on the object being signed.
                            OID[] subObjectsAttributeCategory = subObjectsSignatureProperties[i][1].Property.GetMVoidVal();
                            List<string> subObjectsSignableAttributes = new List<string>();
                            IPropertyValueHolder[][] categoryUniqueNames = _Session.GetObjectsProperties(subObjectsAttributeCategory, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });
                            for (int j = 0; j < categoryUniqueNames.Length; j++)
                            {
                                if (categoryUniqueNames[j][0].Exists)
                                {
                                    subObjectsSignableAttributes.Add(categoryUniqueNames[j][0].Property.GetwstrVal());
                                }
                            }
                            // Without a stored type the holder keeps Unspecified, and
                            // _SignInternal then asks the sign manager for each linked object's
                            // own type.
                            OID subObjectsSignatureTypeOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                            if (subObjectsSignatureProperties[i][0].Exists)
                            {
                                subObjectsSignatureTypeOID = subObjectsSignatureProperties[i][0].Property.GetoidVal();
                            }
                            var subObjectsInfoHolder = new SignatureInfoHolder();
                            subObjectsInfoHolder.SignatureTypeID = subObjectsSignatureTypeOID;
                            // A record whose categories have no unique names keeps
                            // SubobjectAttributes null and is skipped by both callers.
                            if (subObjectsSignableAttributes.Count > 0)
                            {
                                subObjectsInfoHolder.SubobjectAttributes = subObjectsSignableAttributes.ToArray();
                            }
                            signatureInfoList.Add(subObjectsInfoHolder);
                        }
                        if (signatureInfoList.Count > 0)
                        {
                            subObjectsSignatureInfo = signatureInfoList.ToArray();
                        }
                    }
                }
            }
            return signableFields;
        }
        

        /// <summary>
        /// Signs signatureInfo.ObjectID and every object reachable through the subobject rules,
        /// returning one SignResult for each object that had signable fields. Objects with no
        /// signable fields are still walked but produce no entry.
        /// </summary>
        public SignResult[] Sign(SignatureInfoHolder signatureInfo)
        {
            Dictionary<OID, SignResult> signInfoDict = new Dictionary<OID, SignResult>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            _VisitedObjects = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            _SignInternal(signatureInfo, signInfoDict);
            SignResult[] result = signInfoDict.GetValueArray();
            return result;
        }

        /// <summary>
        /// Handles one object. It stops at visited or skipped objects, resolves the signature type,
        /// removes the current user's earlier signatures of that type and signs the listed fields.
        /// It then collects linked objects from the type's subobject rules and recurses into each
        /// one once.
        /// </summary>
        private void _SignInternal(SignatureInfoHolder signatureInfo, Dictionary<OID, SignResult> signInfoDict)
        {
            // The visited set stops repeats and cycles between linked records, including records
            // whose type has no signable fields.
            if (signInfoDict.ContainsKey(signatureInfo.ObjectID) || _VisitedObjects.ContainsKey(signatureInfo.ObjectID))
            {
                return;
            }
            if ((_SkipObjects != null) && (_SkipObjects.ContainsKey(signatureInfo.ObjectID)))
            {
                return;
            }
            // The mark is set before the object is opened or any recursion starts, so a link back
            // to this object found deeper in the walk already sees it.
            _VisitedObjects[signatureInfo.ObjectID] = null;
            OID userOID = _Session.ActAsUserOID;
            using (IObjectHolder mainObjectHolder = _Session.OpenObject(signatureInfo.ObjectID))
            {
                OID computedSignatureType = signatureInfo.SignatureTypeID;
                // An unspecified type, as in holders built for linked objects from records with no
                // stored type, is taken from the object through the sign manager.
                if (computedSignatureType.IsEmptyOrUnspecified())
                {
                    computedSignatureType = _SignManager.GetSignatureTypeForObject(mainObjectHolder);
                }
                
                OID[] singleBlockSignatures = null;
                // Only signatures outside the single-file category are deleted; the single-file
                // ones returned through the out parameter stay in place.
                OID[] previousSignatures = _GetSignatures(userOID, mainObjectHolder.Id, computedSignatureType, out singleBlockSignatures);
                if (previousSignatures.Length > 0)
                {
                    // Any failed delete aborts the whole walk with an exception. Deletes that
                    // succeeded before it, and objects signed earlier in the walk, are not undone
                    // here.
                    bool[] deleteSignatureResults = _Session.Session.ObjectDataManager.DeleteObjects(previousSignatures);
                    for (int i = 0; i < deleteSignatureResults.Length; i++)
                    {
                        if (!deleteSignatureResults[i])
                        {
                            throw new ApplicationException("Cannot delete previous signature!");
                        }
                    }
                }


                SignatureInfoHolder[] subObjectsSignatureInfo = null;
                string[] signAttributes = _GetSignableFields(computedSignatureType, out subObjectsSignatureInfo);
                OID objectID = signatureInfo.ObjectID;

                // With null or empty signable fields nothing is signed for this object, but its
                // earlier signatures are already gone and its subobjects are still processed.
                if ((signAttributes != null) && (signAttributes.Length > 0))
                {
                    // The object ID is passed as both the first and second argument of SignObject;
                    // the returned OID is the new signature object.
                    OID signatureOID = _Context.SignObject(objectID, objectID, signAttributes);
                    // Stamping the signature type on the new signature lets a later run find and
                    // replace it through the DSType restriction in _GetSignatures.
                    _Session.ObjectDataManager.SetProperties(signatureOID, 
                        ObjectPropertyBuilder.Create(computedSignatureType, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature.Attributes.DSType.Tag));
                    SignResult signResult = new SignResult(objectID, signatureOID);
                    signInfoDict[objectID] = signResult;
                }

                if (subObjectsSignatureInfo != null)
                {
                    // Keyed by linked object OID, so an object reached through several attributes
                    // or rules is signed only once; when two rules reach it, the later rule's
                    // signature type wins.
                    Dictionary<OID, SignatureInfoHolder> subObjectsSignInfoDict = new Dictionary<OID, SignatureInfoHolder>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    for (int index = 0; index < subObjectsSignatureInfo.Length; index++)
                    {
                        SignatureInfoHolder subObjectSignatureInfo = subObjectsSignatureInfo[index];
                        if ((subObjectSignatureInfo.SubobjectAttributes == null) || (subObjectSignatureInfo.SubobjectAttributes.Length == 0))
                        {
                            continue;
                        }
                        for (int attributeIndex = 0; attributeIndex < subObjectSignatureInfo.SubobjectAttributes.Length; attributeIndex++)
                        {
                            string attributeUID = subObjectSignatureInfo.SubobjectAttributes[attributeIndex];
                            IObjectPropertyHolder objectsHolder = mainObjectHolder[attributeUID];
                            if ((objectsHolder != null) && (objectsHolder.Exists))
                            {
                                List<OID> subList = new List<OID>();
                                // Only single-OID and multi-OID attributes yield linked objects;
                                // any other attribute type is ignored. For example, a multi-OID
                                // attribute holding A and B under a rule of type T queues A and B,
                                // each with type T.
                                switch (objectsHolder.Tag.Type)
                                {
                                    case DS.ptOID.ConstVal:
                                        OID oHolder = objectsHolder.OID;
                                        subList.Add(oHolder);
                                        break;
                                    case DS.ptmvOID.ConstVal:
                                        OID[] oidsHolder = objectsHolder.OIDs;
                                        subList.AddRange(oidsHolder);
                                        break;
                                    default:
                                        break;
                                }

                                if (subList.Count == 0)
                                {
                                    continue;
                                }
                                for (int index1 = 0; index1 < subList.Count; index1++)
                                {
                                    OID subItemOID = subList[index1];
                                    SignatureInfoHolder subObjectInfoHolder = new SignatureInfoHolder(subItemOID, subObjectSignatureInfo.SignatureTypeID);
                                    subObjectsSignInfoDict[subItemOID] = subObjectInfoHolder;
                                }

                            }
                        }
                    }
                    // Recursion runs after all links are collected and while this object's holder
                    // is still open; results from every level go into the shared signInfoDict.
                    foreach (KeyValuePair<OID, SignatureInfoHolder> pair in subObjectsSignInfoDict)
                    {
                        _SignInternal(pair.Value, signInfoDict);
                    }
                } // if (subObjectsSignatureInfo != null)
            }
        }

        /// <summary>
        /// Returns the objects linked from parentObject through the attributes named by the
        /// signature type's subobject rules. It goes one level deep, with no recursion, and handles
        /// single-OID and multi-OID attributes the same way signing does. Duplicates are kept when
        /// several attributes or rules reach the same object, and the result is empty when the type
        /// has no rules.
        /// </summary>
        public OID[] GetSubObjectsForVerifySignature(IObjectHolder parentObject, OID signatureType)
        {
            List<OID> subObjects = new List<OID>();
            SignatureInfoHolder[] subObjectsSignatureInfo;
            string[] signableFields = _GetSignableFields(signatureType, out subObjectsSignatureInfo);
            if (subObjectsSignatureInfo != null)
            {
                foreach (SignatureInfoHolder subObjectSignatureInfo in subObjectsSignatureInfo)
                {
                    if ((subObjectSignatureInfo.SubobjectAttributes == null) || (subObjectSignatureInfo.SubobjectAttributes.Length == 0))
                    {
                        continue;
                    }
                    for (int attributeIndex = 0; attributeIndex < subObjectSignatureInfo.SubobjectAttributes.Length; attributeIndex++)
                    {
                        string attributeUID = subObjectSignatureInfo.SubobjectAttributes[attributeIndex];
                        IObjectPropertyHolder objectsHolder = parentObject[attributeUID];
                        if ((objectsHolder != null) && (objectsHolder.Exists))
                        {
                            switch (objectsHolder.Tag.Type)
                            {
                                case DS.ptOID.ConstVal:
                                    OID oHolder = objectsHolder.OID;
                                    subObjects.Add(oHolder);
                                    break;
                                case DS.ptmvOID.ConstVal:
                                    OID[] oidsHolder = objectsHolder.OIDs;
                                    subObjects.AddRange(oidsHolder);
                                    break;
                                default: 
                                    break;
                            }
                        }
                    }
                } // foreach (SignatureInfoHolder subObjectSignatureInfo in subObjectsSignatureInfo)
            }

            return subObjects.ToArray();
        }

        /// <summary>
        /// Builds text that lists each requested signature type in order. Each type gets the
        /// display names of its signed fields present on parentObject, then one line per linked
        /// group with the EachElement resource text appended, and its block ends with an empty
        /// line. For example, a type with fields Name and Date and one rule whose category is shown
        /// as Items yields Name, Date and the Items line, then a blank line.
        /// </summary>
        public string CreateDescriptionText(IObjectHolder parentObject, params OID[] signatureTypes)
        {
            string description = string.Empty;
            // Column 0 holds FieldsToBeSigned and column 1 SubobjectsSignature; every later step
            // treats a slot whose tag doesn't match the requested one as absent.
            ObjectProperty[][] signaturePropertiesPocerage = _Session.ObjectDataManager.GetProperties(signatureTypes, new TPropertyTag[] {
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.FieldsToBeSigned.Tag,
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.SubobjectsSignature.Tag});
            
            // Holds one name list per requested type, matched to signatureTypes and to the
            // property rows by index.
            List<List<string>> userFriendlyNames = new List<List<string>>();
            while (userFriendlyNames.Count != signatureTypes.Length)
			{
                userFriendlyNames.Add(new List<string>());
			}

            // Maps each subobject signature record to the indexes of the requested types that
            // refer to it, so a record shared by two types adds its names to both.
            Dictionary<OID, List<int>> subObjectsSignatureTypeIndexes = new Dictionary<OID, List<int>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < signaturePropertiesPocerage.Length; i++)
            {
                if(!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(signaturePropertiesPocerage[i][1].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.SubobjectsSignature.Tag))
                {
                    continue;
                }
                OID[] signatureTypes1 = signaturePropertiesPocerage[i][1].Value.GetMVoidVal();
                for (int j = 0; j < signatureTypes1.Length; j++)
                {
                    if (!subObjectsSignatureTypeIndexes.ContainsKey(signatureTypes1[j]))
                    {
                        subObjectsSignatureTypeIndexes[signatureTypes1[j]] = new List<int>();
                    }
                    subObjectsSignatureTypeIndexes[signatureTypes1[j]].Add(i);
                }
            }
            if (subObjectsSignatureTypeIndexes.Count != 0)
            {
                ObjectProperty[][] subObjectsSignatureProperties = _Session.ObjectDataManager.GetProperties(subObjectsSignatureTypeIndexes.GetKeyArray(), new TPropertyTag[] {
                            Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.SubobjectSignature.Attributes.AttributesForSubobjects.Tag,
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID });
                // Maps each attribute category to the records that list it; the value stored is
                // the record's own ObjectOID, which matches the keys of
                // subObjectsSignatureTypeIndexes.
                Dictionary<OID, List<OID>> attributesForSubobjects = new Dictionary<OID, List<OID>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                for (int i = 0; i < subObjectsSignatureProperties.Length; i++)
                {
                    if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(subObjectsSignatureProperties[i][0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.SubobjectSignature.Attributes.AttributesForSubobjects.Tag))
                    {
                        continue;
                    }
                    if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(subObjectsSignatureProperties[i][1].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID))
                    {
                        continue;
                    }
                    OID[] attributeIDs = subObjectsSignatureProperties[i][0].Value.GetMVoidVal();
                    OID signatureTypeOID = subObjectsSignatureProperties[i][1].Value.GetoidVal();
                    for (int j = 0; j < attributeIDs.Length; j++)
                    {
                        if (!attributesForSubobjects.ContainsKey(attributeIDs[j]))
                        {
                            attributesForSubobjects[attributeIDs[j]] = new List<OID>();
                        }
                        attributesForSubobjects[attributeIDs[j]].Add(signatureTypeOID);
                    }
                }
                if (attributesForSubobjects.Count != 0)
                {
                    ObjectProperty[][] categoryProperties = _Session.ObjectDataManager.GetProperties(attributesForSubobjects.GetKeyArray(), new TPropertyTag[] {
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName,
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName});
                    for (int i = 0; i < categoryProperties.Length; i++)
                    {
                        if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(categoryProperties[i][0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID)
                            || !Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(categoryProperties[i][1].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName)
                            || !Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(categoryProperties[i][2].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                        {
                            continue;
                        }
                        // A category counts only if parentObject has a value under the category's
                        // unique name, so groups absent from this object are left out of the text.
                        if ((parentObject[categoryProperties[i][1].Value.GetwstrVal()] == null)
                            || (!parentObject[categoryProperties[i][1].Value.GetwstrVal()].Exists))
                        {
                            continue;
                        }
                        List<OID> forSubobjectsTypes = attributesForSubobjects[categoryProperties[i][0].Value.GetoidVal()];
                        for (int j = 0; j < forSubobjectsTypes.Count; j++)
                        {
                            List<int> dependSignatureTypes = subObjectsSignatureTypeIndexes[forSubobjectsTypes[j]];
                            for (int k = 0; k < dependSignatureTypes.Count; k++)
                            {
                                // The category's DisplayName, not its unique name, is what appears
                                // in the text.
                                userFriendlyNames[dependSignatureTypes[k]].Add(categoryProperties[i][2].Value.GetstrVal());
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < signaturePropertiesPocerage.Length; i++)
            {
                // Starts empty, so a type without FieldsToBeSigned still gets its linked group
                // lines and closing blank line.
                string[] fieldsToSign = new string[] { };
                if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(signaturePropertiesPocerage[i][0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Attributes.FieldsToBeSigned.Tag))
                {
                    fieldsToSign = signaturePropertiesPocerage[i][0].Value.GetMVstrVal();
                }
                for (int j = 0; j < fieldsToSign.Length; j++)
                {
                    // Field names not found on the object, or found without attribute metadata,
                    // add no line.
                    IObjectPropertyHolder signField = parentObject[fieldsToSign[j]];
                    if (signField != null)
                    {
                        if(signField.Attribute == null)
                        {
                            continue;
                        }
                        description += signField.Attribute.DisplayName + "\r\n";
                    }
                }
                for (int j = 0; j < userFriendlyNames[i].Count; j++)
                {
                    description += string.Format("{0} {1}\r\n", userFriendlyNames[i][j], Resource.EachElement);
                }
                description += "\r\n";
            }
            return description;
        }

        /// <summary>
        /// Recomputed on each read from the parent object and signature type given to the full
        /// constructor, and empty when no parent is held; the setter discards the value.
        /// </summary>
        public string Description
        {
            get
            {
                String desciption = String.Empty;
                if (_ParentObjectForDescription != null)
                {
                    desciption = CreateDescriptionText(_ParentObjectForDescription, _SignatureTypeForDescription);
                }

                return desciption;
            }
            set { }
        }
    }
}
