/*
 * Reacts to server notifications about children added to or removed from containers, keeping user
 * folders in step with membership of the human resources department, and also starts deployment of
 * the module's schema. Both handlers keep the notification indexes whose event is a user added to
 * or removed from that department and narrow them to objects of the user category. They then read
 * each user's entry-point folders and issue one batched AddChildren or RemoveChildren2 call that
 * links or unlinks the user dictionary under each folder's Folders property. Errors are traced and
 * not rethrown. OnRowsModified does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources
{
    /// <summary>
    /// Keeps user folders linked with the human resources department
    /// and deploys the human resources module.
    /// </summary>
    public class Controller : IObjectContainerNotifierEx, IDisposable
    {
        /// <summary>
        /// Session.
        /// </summary>
        private SessionHolder _SessionHolder;

        /// <summary>
        /// The session holder is stored as given, without a null check; every handler reaches the
        /// category and object managers through it.
        /// </summary>
        public Controller(SessionHolder sessionHolder)
        {
            _SessionHolder = sessionHolder;
        }

        /// <summary>
        /// Deploys the human resources module.
        /// </summary>
        /// <param name="serverSessionHolder">Server session holder.</param>
        public static void DeploySchema(SessionHolder serverSessionHolder)
        {
            // The using block disposes the deployer as soon as Deploy returns or throws, which
            // drops its session and trace references.
            using (Deployer deployer = new Deployer(serverSessionHolder, Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance))
            {
                deployer.Deploy();
            }
        }

        /// <summary>
        /// The function triggers consequences related to the creation of
        /// new objects on the server.
        /// </summary>
        /// <param name="parentOIDs">Parent object IDs.</param>
        /// <param name="parentCategoryOIDs">Parent object category IDs.</param>
        /// <param name="containerTags">Container tags.</param>
        /// <param name="newObjectOIDs">New child object IDs.</param>
        /// <param name="newObjectCategoryOIDs">New child object category IDs.</param>
        /// <param name="events">Event bags.</param>
        public void OnRowsAdded(
            OID[] parentOIDs,
            OID[] parentCategoryOIDs,
            DS.TPropertyTag[] containerTags,
            OID[] newObjectOIDs,
            OID[] newObjectCategoryOIDs,
            DS.Events._Event[] events)
        {
            try
            {
                System.Collections.Generic.List<int> indexes = null;

                // The parentOIDs, newObjectOIDs, newObjectCategoryOIDs and events arrays are
                // parallel: index i of each describes the same notification, so events and the
                // category array must be at least as long as parentOIDs.
                for (int i = 0; i < parentOIDs.Length; i++)
                {
                    if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eGroupChildUserAdded &&
                        parentOIDs[i].IsEquals(HumanResourcesDepartment.OID) == true)
                    {
                        if (indexes == null)
                        {
                            indexes = new System.Collections.Generic.List<int>();
                        }

                        indexes.Add(i);
                    }
                }

                // No user joined the department in this batch, so nothing is read from the server.
                if (indexes == null)
                {
                    return;
                }

                System.Collections.Generic.List<OID> folderOIDs = null;
                System.Collections.Generic.List<TPropertyTag[]> containerTagsList = null;
                System.Collections.Generic.List<OID[][]> objectAndCategoryOIDsList = null;

                for (int i = 0; i < indexes.Count; i++)
                {
                    // Only objects whose category is the user category or inherits from it are
                    // linked; other children joining the department are ignored.
                    if (_SessionHolder.CategoryManager.IsOrInheritedFrom(newObjectCategoryOIDs[indexes[i]], ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID) == true)
                    {
                        ObjectProperty[] properties = _SessionHolder.ObjectDataManager.GetProperties(newObjectOIDs[indexes[i]], new TPropertyTag[] {
                        ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint,
                        ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint
                    });

                        if (properties != null)
                        {
                            OID folderOID = ApplicationServer.Converters.OID.Empty;

                            // Index 0 holds UserEntryPoint and index 1 holds
                            // UserPrivateEntryPoint, matching the requested tag order; an error
                            // discriminator means the property has no value. The public entry
                            // point wins: a user with both gets only the UserEntryPoint folder,
                            // and a user with only a private entry point gets that folder.
                            if (properties[0].Value.Discriminator != DS.ptError.ConstVal)
                            {
                                folderOID = properties[0].Value.GetoidVal();
                            }
                            else
                                if (properties[1].Value.Discriminator != DS.ptError.ConstVal)
                                {
                                    folderOID = properties[1].Value.GetoidVal();
                                }

                            // A user with neither property leaves folderOID empty and adds no
                            // entry, so the three lists below always grow together and stay
                            // aligned by position.
                            if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(folderOID) == false)
                            {
                                if (folderOIDs == null)
                                {
                                    folderOIDs = new System.Collections.Generic.List<OID>();
                                }

                                folderOIDs.Add(folderOID);

                                if (containerTagsList == null)
                                {
                                    containerTagsList = new System.Collections.Generic.List<TPropertyTag[]>();
                                }

                                containerTagsList.Add(new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag });

                                if (objectAndCategoryOIDsList == null)
                                {
                                    objectAndCategoryOIDsList = new System.Collections.Generic.List<OID[][]>();
                                }

                                // Each folder gets one child, the user dictionary object, under
                                // its Folders container tag; the nested array holds one OID array
                                // per tag.
                                objectAndCategoryOIDsList.Add(new OID[][] { new OID[] { UserDictionary.OID } });
                            }
                        }
                    }
                }

                // Every matching user may have lacked a folder, which leaves the lists null;
                // AddChildren is then skipped.
                if (folderOIDs == null || containerTagsList == null || objectAndCategoryOIDsList == null)
                {
                    return;
                }

                // One server call covers every collected folder at once.
                _SessionHolder.ObjectDataManager.AddChildren(folderOIDs.ToArray(), containerTagsList.ToArray(), objectAndCategoryOIDsList.ToArray());
            }
            catch (Exception ex)
            {
                // The full exception text is traced and the error is not rethrown, so the
                // notification caller never sees the failure.
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceError("HumanResources.Controller.OnRowsAdded: " + ex.ToString());
            }
        }

        /// <summary>
        /// The function performs operations typing a foundation on the
        /// deleted objects.
        /// </summary>
        /// <param name="parentOIDs">Parent object IDs.</param>
        /// <param name="parentCategoryOIDs">Parent object category IDs.</param>
        /// <param name="containerTags">Container tags.</param>
        /// <param name="objectOIDs">Child object IDs.</param>
        /// <param name="objectCategoryOIDs">Child object category IDs.</param>
        /// <param name="events">Event bags.</param>
        public void OnRowsDeleted(
            OID[] parentOIDs,
            OID[] parentCategoryOIDs,
            DS.TPropertyTag[] containerTags,
            OID[] objectOIDs,
            OID[] objectCategoryOIDs,
            DS.Events._Event[] events)
        {
            try
            {
                System.Collections.Generic.List<int> indexes = null;

                for (int i = 0; i < parentOIDs.Length; i++)
                {
                    // Mirrors OnRowsAdded, matching users removed from the human resources
                    // department.
                    if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eGroupChildUserRemoved &&
                        parentOIDs[i].IsEquals(HumanResourcesDepartment.OID) == true)
                    {
                        if (indexes == null)
                        {
                            indexes = new System.Collections.Generic.List<int>();
                        }

                        indexes.Add(i);
                    }
                }

                if (indexes == null)
                {
                    return;
                }

                System.Collections.Generic.List<OID> folderOIDs = null;
                System.Collections.Generic.List<OID[]> objectAndCategoryOIDsList = null;

                for (int i = 0; i < indexes.Count; i++)
                {
                    if (_SessionHolder.CategoryManager.IsOrInheritedFrom(objectCategoryOIDs[indexes[i]], ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID) == true)
                    {
                        ObjectProperty[] properties = _SessionHolder.ObjectDataManager.GetProperties(objectOIDs[indexes[i]], new TPropertyTag[] {
                        ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint,
                        ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint
                    });

                        if (properties != null)
                        {
                            // Unlike the add path, every readable property is collected. A user
                            // with both an entry point and a private entry point therefore has the
                            // user dictionary removed from both folders, producing two entries.
                            for (int j = 0; j < properties.Length; j++)
                            {
                                if (properties[j].Value.Discriminator != DS.ptError.ConstVal)
                                {
                                    if (folderOIDs == null)
                                    {
                                        folderOIDs = new System.Collections.Generic.List<OID>();
                                    }

                                    folderOIDs.Add(properties[j].Value.GetoidVal());

                                    if (objectAndCategoryOIDsList == null)
                                    {
                                        objectAndCategoryOIDsList = new System.Collections.Generic.List<OID[]>();
                                    }

                                    // Kept in step with folderOIDs: there is one single-element
                                    // OID array per folder, so position k of both lists describes
                                    // the same removal.
                                    objectAndCategoryOIDsList.Add(new OID[] { UserDictionary.OID });
                                }
                            }
                        }
                    }
                }

                if (folderOIDs == null || objectAndCategoryOIDsList == null)
                {
                    return;
                }

                // All removals use the one Folders tag, so this call takes a single tag instead of
                // the per-folder tag arrays passed to AddChildren.
                _SessionHolder.ObjectDataManager.RemoveChildren2(
                    folderOIDs.ToArray(),
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag,
                    objectAndCategoryOIDsList.ToArray());
            }
            catch (Exception ex)
            {
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceError("HumanResources.Controller.OnRowsDeleted: " + ex.ToString());
            }
        }

        /// <summary>
        /// The function triggers consequences associated with changes to
        /// existing objects on the server.
        /// </summary>
        /// <param name="objectOIDs">Changed object IDs.</param>
        /// <param name="objectCategoryOIDs">Changed object category IDs.</param>
        /// <param name="modifiedTags">Modified property tag arrays.</param>
        /// <param name="events">Event bags.</param>
        public void OnRowsModified(
            OID[] objectOIDs,
            OID[] objectCategoryOIDs,
            DS.TPropertyTag[][] modifiedTags,
            DS.Events._Event[] events)
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Handlers that still find matching events after this fail inside their try blocks and
        /// only trace the error.
        /// </summary>
        public void Dispose()
        {
            _SessionHolder = null;
        }

        #endregion
    }
}
