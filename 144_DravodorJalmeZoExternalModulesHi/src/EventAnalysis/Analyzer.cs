/*
 * Turns a server event into a history record for the object it concerns. The static
 * DetermineEventObject maps an event kind to the object and category whose history it belongs to.
 * Analyze handles a smaller set of kinds. It resolves the affected object and picks a description
 * emitter by category inheritance, then has that emitter produce a type string and a description.
 * It escapes both into an XML-like EventString, fills EntryProperties and related fields on the
 * EventInformation it is given, runs any external analyzers, and records the authors. The
 * constructor must run first, because it creates the external analyzers from the module's
 * providers using the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

using DS.Events;
using PT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis
{
    /// <summary>
    /// Holds a session, the history schema and one external analyzer per registered provider, and
    /// is used by calling Analyze once per event.
    /// </summary>
    class Analyzer
    {
        #region private data

        /// <summary>
        /// Index i holds the analyzer created by provider i. If a provider throws, the slots filled
        /// so far keep their analyzers and the rest stay null. Analyze wraps each call separately,
        /// so a failing or null slot affects only that slot.
        /// </summary>
        Interfaces.IEventAnalyzer[] _ExternalEventAnalyzers;

        /// <summary>
        /// The emitters are static and shared by all instances. Analyze uses the object emitter
        /// unless the category turns out to inherit from the document or attached-file category.
        /// </summary>
        static readonly IDescriptionEmitter _ObjectDescriptionEmitter = new DescriptionEmitters.ObjectDescriptionEmitter();
        static readonly IDescriptionEmitter _DocumentDescriptionEmitter = new DescriptionEmitters.DocumentDescriptionEmitter();
        static readonly IDescriptionEmitter _AttachedFileDescriptionEmitter = new DescriptionEmitters.AttachedFileDescriptionEmitter();

        /// <summary>
        /// Supplies the session, ObjectDataManager, CategoriesManager and CategoryManager used for
        /// name, category and attribute lookups.
        /// </summary>
        SessionHolder _SessionHolder;
        /// <summary>
        /// Supplies the business-logic document and attached-file category OIDs that decide which
        /// emitter is used.
        /// </summary>
        Configuration.Schema _Schema;

        #endregion

        #region public section

        /// <summary>
        /// The fields must be assigned before initialization, because creating the external
        /// analyzers reads _SessionHolder.Session.
        /// </summary>
        public Analyzer(SessionHolder sessionHolder, Configuration.Schema schema)
        {
            _SessionHolder = sessionHolder;
            _Schema = schema;

            _InitializeExternalEventAnalyzers();
        }

        /// <summary>
        /// Builds _ExternalEventAnalyzers from ExternalModule.EventAnalyzerProviders. Any exception
        /// is swallowed, so construction of the Analyzer itself never fails here.
        /// </summary>
        private void _InitializeExternalEventAnalyzers()
        {
            try
            {
                // The array is sized to the provider count before any analyzer is created, so it
                // exists even when a later provider throws.
                _ExternalEventAnalyzers = new Interfaces.IEventAnalyzer[ExternalModule.EventAnalyzerProviders.Length];
                for (int i = 0; i < ExternalModule.EventAnalyzerProviders.Length; i++)
                {
                    _ExternalEventAnalyzers[i] = ExternalModule.EventAnalyzerProviders[i].CreateEventAnalyzer(_SessionHolder.Session);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true and fills both outputs for the kinds listed, and false for any other kind.
        /// ObjectModified yields the object itself. Child events yield the parent: the destination
        /// parent for copies, ref copies and moved-to, and the source parent for moved-from. ACL,
        /// owner and modification start/finish events yield the affected object. User and group
        /// events yield an agent id with a fixed user or group category. Dictionary-wide events
        /// yield the fixed actors dictionary OID. The event is passed by ref but is only read.
        /// </summary>
        public static bool DetermineEventObject(ref _Event _event, out DS.TValueCategory eventObject, out DS.TValueCategory eventObjectCategory)
        {
            // Both outputs start as fresh values, so branches that set nothing, such as the
            // storage category or module install/uninstall, still return initialized outputs.
            eventObject = new DS.TValueCategory();
            eventObjectCategory = new DS.TValueCategory();

            switch (_event.Info.Discriminator)
            {
                case EventTypeEnum.eObjectModified:
                    eventObject.SetValueCategory(_event.Info.GetaObjectModified().ObjectId);
                    // Here the category output is replaced by the value the event carries, instead
                    // of being set from an OID as in the user, group and module branches.
                    eventObjectCategory = _event.Info.GetaObjectModified().ObjectCategory;
                    return true;
                case EventTypeEnum.eChildCreated:
                    eventObject.SetValueCategory(_event.Info.GetaChildCreated().ParentObjectId);
                    eventObjectCategory = _event.Info.GetaChildCreated().ParentObjectCategory;
                    return true;
                case EventTypeEnum.eChildRemoved:
                    eventObject.SetValueCategory(_event.Info.GetaChildRemoved().ParentObjectId);
                    eventObjectCategory = _event.Info.GetaChildRemoved().ParentObjectCategory;
                    return true;
                case EventTypeEnum.eChildRefCopied:
                    eventObject.SetValueCategory(_event.Info.GetaChildRefCopied().DestinationParentObjectId);
                    eventObjectCategory = _event.Info.GetaChildRefCopied().DestinationParentObjectCategory;
                    return true;
                case EventTypeEnum.eChildRefDeleted:
                    eventObject.SetValueCategory(_event.Info.GetaChildRefDeleted().ParentObjectId);
                    eventObjectCategory = _event.Info.GetaChildRefDeleted().ParentObjectCategory;
                    return true;
                case EventTypeEnum.eChildCopied:
                    eventObject.SetValueCategory(_event.Info.GetaChildCopied().DestinationParentObjectId);
                    eventObjectCategory = _event.Info.GetaChildCopied().DestinationParentObjectCategory;
                    return true;
                case EventTypeEnum.eChildMovedFrom:
                    // A moved-from event is filed under the source parent and a moved-to event
                    // under the destination parent.
                    eventObject.SetValueCategory(_event.Info.GetaChildMovedFrom().SourceParentObjectId);
                    eventObjectCategory = _event.Info.GetaChildMovedFrom().SourceParentObjectCategory;
                    return true;
                case EventTypeEnum.eChildMovedTo:
                    eventObject.SetValueCategory(_event.Info.GetaChildMovedTo().DestinationParentObjectId);
                    eventObjectCategory = _event.Info.GetaChildMovedTo().DestinationParentObjectCategory;
                    return true;

                case EventTypeEnum.eObjectModificationStarted:
                    eventObject.SetValueCategory(_event.Info.GetaObjectModificationStarted().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectModificationStarted().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectModificationFinished:
                    eventObject.SetValueCategory(_event.Info.GetaObjectModificationFinished().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectModificationFinished().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectParentChanged:
                    eventObject.SetValueCategory(_event.Info.GetaObjectParentChanged().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectParentChanged().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectACLModified:
                    eventObject.SetValueCategory(_event.Info.GetaObjectACLModified().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectACLModified().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectDelegatedACLModified:
                    eventObject.SetValueCategory(_event.Info.GetaObjectDelegatedACLModified().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectDelegatedACLModified().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectACLInheritanceFlagChanged:
                    eventObject.SetValueCategory(_event.Info.GetaObjectACLInheritanceFlagChanged().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectACLInheritanceFlagChanged().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectACLDelegateeRemoved:
                    eventObject.SetValueCategory(_event.Info.GetaObjectACLDelegateeRemoved().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectACLDelegateeRemoved().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectACLParticipatingUserRemoved:
                    eventObject.SetValueCategory(_event.Info.GetaObjectACLParticipatingUserRemoved().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectACLParticipatingUserRemoved().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectACLParticipatingGroupRemoved:
                    eventObject.SetValueCategory(_event.Info.GetaObjectACLParticipatingGroupRemoved().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectACLParticipatingGroupRemoved().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eObjectOwnerChanged:
                    eventObject.SetValueCategory(_event.Info.GetaObjectOwnerChanged().AffectedObjectId);
                    eventObjectCategory = _event.Info.GetaObjectOwnerChanged().AffectedObjectCategory;
                    return true;

                case EventTypeEnum.eu_ActorsDictionaryModified:
                    // There is no per-object payload here, so the fixed actors dictionary OID and
                    // its category stand in as the history object.
                    eventObject.SetValueCategory(AccessControl.Schema.Objects.ActorsDictionaryOID);
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryActorsDictionaryOID);
                    return true;

                case EventTypeEnum.eUserModified:
                    eventObject.SetValueCategory( _event.Info.GetaUserModified().UserInfo.AgentId );
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryUserOID);
                    return true;

                case EventTypeEnum.eu_GroupsDictionaryModified:
                    eventObject.SetValueCategory(AccessControl.Schema.Objects.ActorsDictionaryOID); // actual on server
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryActorsDictionaryOID);
                    return true;

                case EventTypeEnum.eUserLoggedIn:
                case EventTypeEnum.eUserLoggedOff:
                    // Login and logoff carry no payload object, so the author's agent id becomes
                    // the object, with the user category.
                    eventObject.SetValueCategory( _event.AuthorInfo.AgentId );
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryUserOID);
                    return true;

                case EventTypeEnum.eGroupChildGroupAdded:
                    eventObject.SetValueCategory(_event.Info.GetaGroupChildGroupAdded().ParentGroupInfo.AgentId);
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryGroupOID);
                    return true;

                case EventTypeEnum.eGroupChildGroupRemoved:
                    eventObject.SetValueCategory(_event.Info.GetaGroupChildGroupRemoved().ParentGroupInfo.AgentId);
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryGroupOID);
                    return true;

                case EventTypeEnum.eGroupChildUserAdded:
                    eventObject.SetValueCategory(_event.Info.GetaGroupChildUserAdded().ParentGroupInfo.AgentId);
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryGroupOID);
                    return true;

                case EventTypeEnum.eGroupChildUserRemoved:
                    eventObject.SetValueCategory(_event.Info.GetaGroupChildUserRemoved().ParentGroupInfo.AgentId);
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryGroupOID);
                    return true;

                case EventTypeEnum.eu_ActiveDirectoryConnectionModified:
                    eventObject.SetValueCategory(AccessControl.Schema.Objects.ActorsDictionaryOID); // actual on server
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryActorsDictionaryOID);
                    return true;

                case EventTypeEnum.eu_InternalADConnectionModified:
                    eventObject.SetValueCategory(AccessControl.Schema.Objects.ActorsDictionaryOID); // actual on server
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryActorsDictionaryOID);
                    return true;

                case EventTypeEnum.eGroupModified:
                    eventObject.SetValueCategory(_event.Info.GetaGroupModified().GroupInfo.AgentId);
                    eventObjectCategory.SetValueCategory(AccessControl.Schema.Categories.CategoryGroupOID);
                    return true;

                case EventTypeEnum.eDataStorageCreated:
                    // Only the storage id is set; the category output stays at its freshly
                    // constructed default.
                    eventObject.SetValueCategory(_event.Info.GetaDataStorageCreated().StorageId);
                    return true;

                case EventTypeEnum.eDataStorageRemoved:
                    eventObject.SetValueCategory(_event.Info.GetaDataStorageRemoved().StorageId);
                    return true;

                case EventTypeEnum.eExternalModuleActivated:
                    eventObject.SetValueCategory(_event.Info.GetaExternalModuleActivated().ExternalModuleObjectId);
                    eventObjectCategory.SetValueCategory(ApplicationServer.ExternalModules.Schema.Categories.CategoryExternalModuleOID);
                    return true;

                case EventTypeEnum.eExternalModuleDeactivated:
                    eventObject.SetValueCategory(_event.Info.GetaExternalModuleDeactivated().ExternalModuleObjectId);
                    eventObjectCategory.SetValueCategory(ApplicationServer.ExternalModules.Schema.Categories.CategoryExternalModuleOID);
                    return true;

                case EventTypeEnum.eu_ExternalModuleInstalled:
                case EventTypeEnum.eu_ExternalModuleUninstalled:
                    // Accepted with both outputs left at their defaults, so a true result does not
                    // guarantee that an object id was set.
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns false when the kind is not handled, when the object is in the History entry
        /// category, or when an ObjectModified event has no reportable tags or yields a description
        /// ending in a colon. On true, eventInformation holds the strings, authors, timestamp and
        /// entry properties, and both author OIDs have been added to authorOIDSet. eventObject and
        /// eventObjectCategory are used for delegated creation and are passed to the external
        /// analyzers.
        /// </summary>
        public bool Analyze(_Event _event, DS.OID eventObject, DS.OID eventObjectCategory, bool modificationDelegatedToParent, bool creationDelegatedToChild, EventInformation eventInformation, Dictionary<DS.OID, string> authorOIDSet)
        {
            // Every handled case below overwrites info.OID. The eventObject given here is only a
            // starting value.
            DefferedObjectInformation info = new DefferedObjectInformation(_SessionHolder, eventObject);

            // Stays null unless creation is delegated to a child. Emitter selection then falls
            // back to info.
            DefferedObjectInformation categoryInfo = null;
            
            switch (_event.Info.Discriminator)
            {
                case EventTypeEnum.eChildCopied:
                    {
                        ChildCopied _info = _event.Info.GetaChildCopied();

                        // The new copy's id is paired with the source object's category.
                        info.OID = _info.NewObjectId;
                        info.SetValueCategory(_info.SourceObjectCategory);
                    }
                    break;

                case EventTypeEnum.eChildCreated:
                    {
                        ChildCreated _info = _event.Info.GetaChildCreated();

                        // In delegated creation info describes the parent. Emitter selection uses
                        // a separate categoryInfo built from the caller's eventObject and
                        // eventObjectCategory, while the History-category check still tests the
                        // parent's category on info.
                        if (creationDelegatedToChild)
                        {
                            info.OID = _info.ParentObjectId;
                            info.SetValueCategory(_info.ParentObjectCategory);

                            categoryInfo = new DefferedObjectInformation(_SessionHolder, eventObject); // may be also achived through parent child providers
                            categoryInfo.CategoryOID = eventObjectCategory;
                        }
                        else
                        {
                            // In the plain creation case info takes the created object's category,
                            // which the history filter and the emitter check below both use.
                            info.OID = _info.ObjectId;
                            info.SetValueCategory(_info.ObjectCategory);
                        }
                    }
                    break;

                case EventTypeEnum.eChildMovedTo:
                    {
                        ChildMoved _info = _event.Info.GetaChildMovedTo();

                        info.OID = _info.ObjectId;
                        info.SetValueCategory(_info.ObjectCategory);
                    }
                    break;

                case EventTypeEnum.eChildMovedFrom:
                    {
                        ChildMoved _info = _event.Info.GetaChildMovedFrom();

                        info.OID = _info.ObjectId;
                        info.SetValueCategory(_info.ObjectCategory);

                        // Reads the display format of the old parent's container attribute. Only
                        // the first category/tag pair is used, and AttributeFormat is left
                        // untouched when the schema has no description for it.
                        var format = _FillAttributeFormat( new DS.OID[] { _info.SourceParentObjectCategory.GetValueCategory() },
                                                          new short[][] { new short[] { _info.OldParentContainerPropertyTag.Id } } );

                        // A missing attribute description leaves any AttributeFormat already on
                        // eventInformation unchanged.
                        if (format != null)
                        {
                            eventInformation.AttributeFormat = format.Value;
                        }
                    }
                    break;

                case EventTypeEnum.eChildRefCopied:
                    {
                        ChildRefCopied _info = _event.Info.GetaChildRefCopied();

                        info.OID = _info.ObjectId;
                        info.SetValueCategory(_info.ObjectCategory);

                        // Same lookup as for moved-from, but for the destination parent's
                        // container attribute.
                        var format = _FillAttributeFormat( new DS.OID[] { _info.DestinationParentObjectCategory.GetValueCategory() },
                                                          new short[][] { new short[] { _info.NewParentContainerPropertyTag.Id } } );

                        if (format != null)
                        {
                            eventInformation.AttributeFormat = format.Value;
                        }
                    }
                    break;

                case EventTypeEnum.eChildRefDeleted:
                    {
                        ChildRefDeleted _info = _event.Info.GetaChildRefDeleted();

                        info.OID = _info.ObjectId;

                        // The category is copied only when the event carries one; otherwise info
                        // keeps the category it was constructed with.
                        if (_info.ObjectCategory.Discriminator) info.CategoryOID = _info.ObjectCategory.GetValueCategory();

                        var format = _FillAttributeFormat( new DS.OID[] { _info.ParentObjectCategory.GetValueCategory() },
                                                          new short[][] { new short[] { _info.ContainerPropertyTag.Id } } );

                        if (format != null)
                        {
                            eventInformation.AttributeFormat = format.Value;
                        }
                    }
                    break;

                case EventTypeEnum.eChildRemoved:
                    {
                        ChildRemoved _info = _event.Info.GetaChildRemoved();

                        info.OID = _info.ObjectId;

                        if (_info.ObjectCategory.Discriminator) info.CategoryOID = _info.ObjectCategory.GetValueCategory();
                        
                        // Gives info the removed object's properties as carried in the event
                        // payload.
                        info.ObjectProperties = _info.ObjectProperties;
                    }
                    break;

                case EventTypeEnum.eObjectModified:
                    {
                        DS.Events.ObjectModified _info = _event.Info.GetaObjectModified();

                        info.OID = _info.ObjectId;
                        info.SetValueCategory(_info.ObjectCategory);

                        // Gives info the affected properties' values from before the change.
                        info.ObjectProperties = _info.OldAffectedPropertyValues;
                    }
                    break;

                case EventTypeEnum.eGroupChildUserAdded:
                    {
                        GroupChildUserAdded _info = _event.Info.GetaGroupChildUserAdded();

                        info.OID = _info.ChildUserInfo.AgentId;

                        // Group membership events carry only agent ids, so each event costs one
                        // category lookup through CategoriesManager.
                        DS.OID categoryOID = _SessionHolder.ObjectDataManager.CategoriesManager.GetObjectCategory(_info.ChildUserInfo.AgentId);

                        info.CategoryOID = categoryOID;
                    }
                    break;

                case EventTypeEnum.eGroupChildUserRemoved:
                    {
                        GroupChildUserRemoved _info = _event.Info.GetaGroupChildUserRemoved();

                        info.OID = _info.ChildUserInfo.AgentId;

                        DS.OID categoryOID = _SessionHolder.ObjectDataManager.CategoriesManager.GetObjectCategory(_info.ChildUserInfo.AgentId);

                        info.CategoryOID = categoryOID;
                    }
                    break;

                case EventTypeEnum.eGroupChildGroupAdded:
                    {
                        GroupChildGroupAdded _info = _event.Info.GetaGroupChildGroupAdded();

                        info.OID = _info.ChildGroupInfo.AgentId;

                        DS.OID categoryOID = _SessionHolder.ObjectDataManager.CategoriesManager.GetObjectCategory(_info.ChildGroupInfo.AgentId);

                        info.CategoryOID = categoryOID;
                    }
                    break;

                case EventTypeEnum.eGroupChildGroupRemoved:
                    {
                        GroupChildGroupRemoved _info = _event.Info.GetaGroupChildGroupRemoved();

                        info.OID = _info.ChildGroupInfo.AgentId;

                        DS.OID categoryOID = _SessionHolder.ObjectDataManager.CategoriesManager.GetObjectCategory(_info.ChildGroupInfo.AgentId);

                        info.CategoryOID = categoryOID;
                    }
                    break;

                default:
                    // Kinds that DetermineEventObject accepts but this switch does not, such as
                    // ACL, login or storage events, produce no entry and leave eventInformation
                    // untouched.
                    return false;
            }

            // The match uses info's category, so an event about a History entry never produces
            // another entry.
            if (Converters.OID.Equals(info.CategoryOID, Schema.Entry.Category.OID))
                return false; // we dont process History category events

            IDescriptionEmitter modificationDescriptionEmitter = _ObjectDescriptionEmitter;

            if (categoryInfo == null) categoryInfo = info;

            var analyzedCategoryOID = categoryInfo.CategoryOID;

            // An empty or unspecified category skips the inheritance check and keeps the object
            // emitter.
            if (!Converters.OID.IsEmptyOrUnspecified(analyzedCategoryOID))
            {
                try
                {
                    // One batched call tests two pairs: index 0 is the category against the
                    // document category, and index 1 is the same category against the
                    // attached-file category. If both are true, the attached-file emitter wins
                    // because it is assigned last. If the call throws, nothing has been
                    // reassigned, so the object emitter stays and the error is traced at verbose
                    // level only.
                    bool[] isInherited = _SessionHolder.CategoryManager.IsOrInheritedFrom(
                        new DS.OID[] { analyzedCategoryOID, analyzedCategoryOID },
                        new DS.OID[] { _Schema.BusinessLogicDocumentCategoryOID, _Schema.BusinessLogicAttachedFileCategoryOID });

                    if (isInherited[0])
                    {
                        modificationDescriptionEmitter = _DocumentDescriptionEmitter;
                    }

                    if (isInherited[1])
                    {
                        modificationDescriptionEmitter = _AttachedFileDescriptionEmitter;
                    }
                }
                catch (Exception e)
                {
                    TraceSources.History.Instance.TraceVerbose(e.ToString());
                }
            }
            
            // A per-call collector. Each AddObjectAttribute returns a descriptor for a category
            // and property-tag pair, which the emitters and FieldName use.
            DefferedCategoryInformation _CategoryInformation = new DefferedCategoryInformation(_SessionHolder);

            string eventString;
            string eventDescription;

            // This is set before the second switch, so it stays on eventInformation even when a
            // later branch returns false. The same holds for an AttributeFormat set in the first
            // switch.
            eventInformation.FieldModificationType = _event.Info.Discriminator;

            // This switch must list the same kinds as the first one. A kind added only to the
            // first reaches this default and returns false.
            switch (_event.Info.Discriminator)
            {
                case EventTypeEnum.eChildCopied:
                    {
                        ChildCopied _info = _event.Info.GetaChildCopied();

                        DefferedCategoryInformation.AttributeDescriptor attrDescr = 
                            _CategoryInformation.AddObjectAttribute( _info.DestinationParentObjectCategory, _info.NewParentContainerPropertyTag );

                        modificationDescriptionEmitter.DescribeChildCopied(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue, attrDescr, _info.NewParentContainerPropertyTag);
                    }
                    break;

                case EventTypeEnum.eChildCreated:
                    {
                        ChildCreated _info = _event.Info.GetaChildCreated();

                        DefferedCategoryInformation.AttributeDescriptor attrDescr = 
                            _CategoryInformation.AddObjectAttribute( _info.ParentObjectCategory, _info.ContainerPropertyTag );

                        // Passes the created object's category OID, not its object id, so
                        // objectDisplayName names the category object.
                        string objectDisplayName = _SessionHolder.ObjectDataManager.GetObjectDisplayName(_info.ObjectCategory.GetValueCategory());

                        if (creationDelegatedToChild)
                        {
                            modificationDescriptionEmitter.DescribeChildCreatedDelegatedFromParent(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, attrDescr, _info.ContainerPropertyTag, objectDisplayName);

                            // Created is set only for delegated creation. Plain creation leaves
                            // the flag as it was.
                            eventInformation.Created = true;
                        }
                        else
                        {
                            modificationDescriptionEmitter.DescribeChildCreated(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, attrDescr, _info.ContainerPropertyTag, objectDisplayName);
                        }
                    }
                    break;

                case EventTypeEnum.eChildMovedTo:
                    {
                        ChildMoved _info = _event.Info.GetaChildMovedTo();

                        DefferedCategoryInformation.AttributeDescriptor destinationAttrDescr =
                            _CategoryInformation.AddObjectAttribute( _info.DestinationParentObjectCategory, _info.NewParentContainerPropertyTag);

                        DefferedCategoryInformation.AttributeDescriptor sourceAttrDescr =
                            _CategoryInformation.AddObjectAttribute(_info.SourceParentObjectCategory, _info.OldParentContainerPropertyTag);

                        // Describes the old parent, so the moved-to text can name where the object
                        // came from.
                        DefferedObjectInformation sourceInfo = new DefferedObjectInformation(_SessionHolder, _info.SourceParentObjectId);
                        sourceInfo.SetValueCategory(_info.SourceParentObjectCategory);

                        modificationDescriptionEmitter.DescribeChildMovedTo(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue, destinationAttrDescr, sourceAttrDescr, sourceInfo.ObjectDisplayNameDefferedValue, sourceInfo.CategoryDisplayNameDefferedValue, _info.NewParentContainerPropertyTag);
                    }
                    break;

                case EventTypeEnum.eChildMovedFrom:
                    {
                        ChildMoved _info = _event.Info.GetaChildMovedFrom();

                        DefferedCategoryInformation.AttributeDescriptor destinationAttrDescr =
                            _CategoryInformation.AddObjectAttribute( _info.DestinationParentObjectCategory, _info.NewParentContainerPropertyTag);

                        DefferedCategoryInformation.AttributeDescriptor sourceAttrDescr =
                            _CategoryInformation.AddObjectAttribute(_info.SourceParentObjectCategory, _info.OldParentContainerPropertyTag);

                        // The mirror of the moved-to case: describes the new parent for the
                        // moved-from text.
                        DefferedObjectInformation destinationInfo = new DefferedObjectInformation(_SessionHolder, _info.DestinationParentObjectId);
                        destinationInfo.SetValueCategory(_info.DestinationParentObjectCategory);

                        modificationDescriptionEmitter.DescribeChildMovedFrom(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, sourceAttrDescr, destinationAttrDescr, destinationInfo.ObjectDisplayNameDefferedValue, destinationInfo.CategoryDisplayNameDefferedValue, _info.OldParentContainerPropertyTag);

                        // Records which container attribute of the source parent lost the object,
                        // and the moved object's display name as the value.
                        eventInformation.FieldName = sourceAttrDescr.Value;
                        eventInformation.FieldValue = info.ObjectDisplayNameDefferedValue.Value;
                    }
                    break;

                case EventTypeEnum.eChildRefCopied:
                    {
                        ChildRefCopied _info = _event.Info.GetaChildRefCopied();

                        DefferedCategoryInformation.AttributeDescriptor attrDescr =
                            _CategoryInformation.AddObjectAttribute(_info.DestinationParentObjectCategory, _info.NewParentContainerPropertyTag);

                        modificationDescriptionEmitter.DescribeChildRefCopied(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue, attrDescr, _info.NewParentContainerPropertyTag);

                        eventInformation.FieldName = attrDescr.Value;
                        eventInformation.FieldValue = info.ObjectDisplayNameDefferedValue.Value;
                    }
                    break;

                case EventTypeEnum.eChildRefDeleted:
                    {
                        ChildRefDeleted _info = _event.Info.GetaChildRefDeleted();

                        DefferedCategoryInformation.AttributeDescriptor attrDescr =
                            _CategoryInformation.AddObjectAttribute(_info.ParentObjectCategory, _info.ContainerPropertyTag);

                        modificationDescriptionEmitter.DescribeChildRefDeleted(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue, attrDescr, _info.ContainerPropertyTag);

                        eventInformation.FieldName = attrDescr.Value;
                        eventInformation.FieldValue = info.ObjectDisplayNameDefferedValue.Value;
                    }
                    break;

                case EventTypeEnum.eChildRemoved:
                    {
                        ChildRemoved _info = _event.Info.GetaChildRemoved();

                        DefferedCategoryInformation.AttributeDescriptor attrDescr =
                            _CategoryInformation.AddObjectAttribute(_info.ParentObjectCategory, _info.ContainerPropertyTag);

                        modificationDescriptionEmitter.DescribeChildRemoved(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue, attrDescr, _info.ContainerPropertyTag);
                    }
                    break;

                case EventTypeEnum.eObjectModified:
                    {
                        DS.Events.ObjectModified _info = _event.Info.GetaObjectModified();

                        // Old values, new values and tags are indexed in parallel.
                        // OldAffectedPropertyValues and the result of GetProperties must each have
                        // at least propertyCount entries.
                        int propertyCount = _info.ObjectPropertyTags.Length;

						List<IDefferedStringValue> attrList = new List<IDefferedStringValue>(propertyCount);
						List<IDefferedStringValue> oldvalueList = new List<IDefferedStringValue>(propertyCount);
						List<IDefferedStringValue> newvalueList = new List<IDefferedStringValue>(propertyCount);

                        // Reads the current values, those after the change, for the same tags and
                        // in the same order.
                        var newvalue = _SessionHolder.ObjectDataManager.GetProperties(_info.ObjectId, _info.ObjectPropertyTags);

                        // Without old values no attribute is collected, so attrList stays empty
                        // and the method returns false below.
                        if (_info.OldAffectedPropertyValues != null)
						{
						    for (int i = 0; i < propertyCount; ++i)
						    {
						        // Skips modification time, size, the read marker and one more tag
						        // given by number. A change touching only these produces no entry.
						        // Example: with tags {ObjectModificationTime, T}, i = 0 is skipped
						        // and i = 1 adds T's descriptor with OldAffectedPropertyValues[1]
						        // and newvalue[1], so all three lists stay aligned with one entry
						        // each.
						        if (!(Converters.PropertyTag.Equals(_info.ObjectPropertyTags[i], PT.ObjectModificationTime) ||
                                    Converters.PropertyTag.Equals(_info.ObjectPropertyTags[i], PT.ObjectSize) ||
                                    Converters.PropertyTag.Equals(_info.ObjectPropertyTags[i], PT.ObjectReaded) ||
								    Converters.PropertyTag.Equals(_info.ObjectPropertyTags[i], Converters.PropertyTag.FromUInt32(2686987u))) )
								{
									DefferedCategoryInformation.AttributeDescriptor attrDescr =
                                    _CategoryInformation.AddObjectAttribute(_info.ObjectCategory, _info.ObjectPropertyTags[i]);

                                    attrList.Add(attrDescr);
                                    oldvalueList.Add( new DefferedFieldValueInformation(_info.OldAffectedPropertyValues[i], attrDescr) );
                                    newvalueList.Add( new DefferedFieldValueInformation(newvalue[i], attrDescr) );
								}
						    }
						}

						if (attrList.Count != 0)
						{
							string objectDisplayName = _SessionHolder.ObjectDataManager.GetObjectDisplayName(_info.ObjectCategory.GetValueCategory());

							// True only when ModificationInfo is ePropertiesSet. Every other
							// modification kind is described as a change to existing values.
							bool bIsNew = (_info.ModificationInfo == DS.Events.ObjectModificationInfo.ePropertiesSet);

                            // The delegated variant gets no new values. It names the object and
                            // its category through info instead of the category display name.
                            if (!modificationDelegatedToParent)
                            {
                                modificationDescriptionEmitter.DescribeObjectModified(out eventString, out eventDescription, bIsNew, attrList, newvalueList, oldvalueList, objectDisplayName);
                            }
                            else
                            {
                                modificationDescriptionEmitter.DescribeObjectModifiedDelegatedFromSubobject(out eventString, out eventDescription, bIsNew, attrList, oldvalueList, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue);
                            }

							// A description whose trimmed end is a colon means the emitter wrote a
							// heading with no items. Example: "Changed:\r\n" trims to "Changed:"
							// and is rejected. The event's timestamp, object, category and tags
							// are traced at information level, and no entry is made.
							if (eventDescription.TrimEnd(new char[] { ' ', '\r', '\n' }).EndsWith(":"))
							{
								StringBuilder bldr = new StringBuilder();
								bldr.AppendLine("Warning! Received ObjectModified event without valid modified tags:");
								bldr.Append("Time: ");
								// The timestamp is read as a Windows file time in UTC, the same
								// reading used for LastModificationTime below.
								bldr.AppendLine(DateTime.FromFileTimeUtc(_event.Timestamp).ToString("dd.MM.yyyy HH:mm:ss.ffff"));

								bldr.Append("ObjectId: ");
								bldr.AppendLine(Converters.OID.ToString(_info.ObjectId));

								bldr.Append("CategoryId: ");
								bldr.AppendLine(_info.ObjectCategory.Discriminator ? Converters.OID.ToString(_info.ObjectCategory.GetValueCategory()) : "<unspecified>");

								bldr.Append("Tags: ");
								bldr.Append(Converters.PropertyTag.ToString(" ", _info.ObjectPropertyTags));

								TraceSources.History.Instance.TraceInformation(bldr.ToString());

								return false;
							}
						}
						else
						{
							return false;
						}
                    }
                    break;

                case EventTypeEnum.eGroupChildUserAdded:
                    {
                        GroupChildUserAdded _info = _event.Info.GetaGroupChildUserAdded();
                        
                        modificationDescriptionEmitter.DescribeGroupChildUserAdded(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue);
                    }
                    break;

                case EventTypeEnum.eGroupChildUserRemoved:
                    {
                        GroupChildUserRemoved _info = _event.Info.GetaGroupChildUserRemoved();

                        modificationDescriptionEmitter.DescribeGroupChildUserRemoved(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue, info.CategoryDisplayNameDefferedValue);
                    }
                    break;

                case EventTypeEnum.eGroupChildGroupAdded:
                    {
                        GroupChildGroupAdded _info = _event.Info.GetaGroupChildGroupAdded();

                        modificationDescriptionEmitter.DescribeGroupChildGroupAdded(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue);
                    }
                    break;

                case EventTypeEnum.eGroupChildGroupRemoved:
                    {
                        GroupChildGroupRemoved _info = _event.Info.GetaGroupChildGroupRemoved();

                        modificationDescriptionEmitter.DescribeGroupChildGroupRemoved(out eventString, out eventDescription, info.ObjectDisplayNameDefferedValue);
                    }
                    break;

                default:
                    return false;
            }


            // Authors are set only after both switches succeed, so a rejected event leaves them
            // unset.
            eventInformation.AuthorOID = _event.AuthorInfo.AgentId;
            eventInformation.ActingAuthorOID = _event.ActingAuthorInfo.AgentId;

            // When no separate acting author is given, the acting author is the author, so both
            // placeholders and authorOIDSet always get a value.
            if (Converters.OID.IsEmptyOrUnspecified(eventInformation.ActingAuthorOID))
            {
                eventInformation.ActingAuthorOID = eventInformation.AuthorOID;
            }

            // EventString below contains {0} and {1} placeholders for the users, so literal braces
            // in the text must be doubled to survive a composite format call.
            eventString = eventString.Replace("{", "{{").Replace("}", "}}");     // need to escape { } braces
            // This runs after the braces are doubled. XML escaping only adds entities such as
            // "&lt;", and adds no braces, so the doubling stays intact. Example: "x<y" becomes
            // "x&lt;y".
            eventString = System.Security.SecurityElement.Escape(eventString);   // need to escape special symbols

            eventDescription = eventDescription.Replace("{", "{{").Replace("}", "}}");    // need to escape { } braces
            // Same order as for eventString: braces are doubled first, then XML special characters
            // are escaped.
            eventDescription = System.Security.SecurityElement.Escape(eventDescription);  // need to escape special symbols

            eventInformation.Timestamp = _event.Timestamp;

            // Time holds the raw numeric timestamp, not a formatted date. User and ActingUser are
            // format placeholders, not names, and each record ends with CRLF.
            eventInformation.EventString = "" +
                "<Event><Time>" + _event.Timestamp.ToString() + "</Time>" +
                "<User>{0}</User>" + "<ActingUser>{1}</ActingUser>" +
                "<Type>" + eventString + "</Type>" + "<Description>" + eventDescription + "</Description>" +
                "</Event>\r\n";

            // LastModificationTime is always added. Author and ActingAuthor are added only for
            // delegated creation.
            eventInformation.EntryProperties = new List<DS.ObjectProperty>(6);
            // Converts the file-time timestamp to a UTC DateTime for the entry's modification
            // time.
            eventInformation.EntryProperties.Add( Converters.Properties.ObjectPropertyBuilder.Create( DateTime.FromFileTimeUtc(_event.Timestamp), Schema.Entry.Attributes.LastModificationTime.Tag ) );

            if (creationDelegatedToChild)
            {
                eventInformation.EntryProperties.Add( Converters.Properties.ObjectPropertyBuilder.Create( eventInformation.AuthorOID, Schema.Entry.Attributes.Author.Tag ) );
                eventInformation.EntryProperties.Add( Converters.Properties.ObjectPropertyBuilder.Create( eventInformation.ActingAuthorOID, Schema.Entry.Attributes.ActingAuthor.Tag ) );
            }

            // External analyzers run after every built-in field is set, so they see the finished
            // EventString and EntryProperties. Each call has its own try, so one failure skips
            // only that analyzer.
            if (_ExternalEventAnalyzers != null && _ExternalEventAnalyzers.Length >= 0)
            {
                for (int i = 0; i < _ExternalEventAnalyzers.Length; i++)
                {
                    try
                    {
                        _ExternalEventAnalyzers[i].Analyze(_event, eventObject, eventObjectCategory, eventInformation);
                    }
                    catch { }
                }
            }

            // some providers add authorOIDs in transaction, so add
            authorOIDSet[eventInformation.AuthorOID] = null;
            // The dictionary serves as a set. Indexer assignment, unlike Add, raises no exception
            // for a key already present, including an acting author equal to the author.
            authorOIDSet[eventInformation.ActingAuthorOID] = null;
            
            // Reached only after every built-in field is filled and every external analyzer has
            // run.
            return true;
        }

		/// <summary>
		/// Takes parallel arrays of categories and tag-id groups, requests only the Format field,
		/// and reads just the first description of the first category. Returns null when that
		/// description is missing.
		/// </summary>
		private int? _FillAttributeFormat( DS.OID[] categoryOID, short[][] tagID )
		{
            var fields = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.Format;
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription[][] attributeDescriptions =
                _SessionHolder.CategoryManager.GetAttributeDescriptionFromPropertyIds(categoryOID, tagID, fields);

			// A null first entry means the schema has no description for the pair, which the
			// callers treat as "leave AttributeFormat unchanged".
			if (attributeDescriptions[0][0] == null)
			{
                return default(int?);
			}
			else
			{
                return attributeDescriptions[0][0].Format;
			}
		}

        #endregion
    }
}
