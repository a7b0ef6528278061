/*
 * Keeps folders, folder-reference properties and group memberships in step with a template applied
 * to a template owner. Folders are matched across template folders, their copies and department
 * folders by their UniqueName property rather than by OID, and folder-reference tags are looked up
 * in the owner's category under those same names. ValidateRequiredFolders copies missing required
 * folders under an entry point, repoints virtual-container filters to the copies and queues
 * references through AddFoldersReferences. The public-folder methods link or unlink folders under
 * a root and queue or delete references, and ValidateRoles moves the employee between groups.
 * Several methods add to caller-owned lists or dictionaries instead of writing properties
 * themselves.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
    using System;
    using System.Collections.Generic;

    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using String = System.String;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.TemplateLibrary;

    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

    internal class TemplateManager
    {
        /// <summary>
        /// Property type that marks a category tag as a folder reference. AddFoldersReferences and
        /// RemoveFoldersReferences keep only valid tags of this type, while
        /// RemovePublicFolderReferences does not filter by it.
        /// </summary>
        private const int FolderReferencePropertyType = 3840;

        private ISession _Session;
        /// <summary>
        /// Composite format string used when a template folder read by a copied virtual container
        /// has no UniqueName. Its {0} receives that folder's display name or, failing that, its OID
        /// as text.
        /// </summary>
        private string _ApplyTemplateErrorIfRequiredFolderHasNoUniqueName;

        public TemplateManager(ISession session, string applyTemplateErrorIfRequiredFolderHasNoUniqueName)
        {
            _Session = session;
            _ApplyTemplateErrorIfRequiredFolderHasNoUniqueName = applyTemplateErrorIfRequiredFolderHasNoUniqueName;
        }

        public void ValidateRequiredFolders(DS.OID templateOwnerOID, DS.OID templateOwnerCategoryOID, DS.OID entryPointOID, TemplateInformation template, Dictionary<DS.OID, object> existentFolderOIDs, List<DS.ObjectProperty> propertiesToSet)
        {
            // Union of the existent folders and the template's required folders, keyed with the
            // OID comparer so duplicates collapse. A required folder that is already existent is
            // sorted to the existent side below.
            Dictionary<DS.OID, object> folderMap = new Dictionary<DS.OID, object>(existentFolderOIDs, OID.EqualityComparer.Instance);
            Sets.FillDictionary(folderMap, template.RequiredFolders, null);

            DS.OID[] folderOIDs = Sets.GetKeyArray(folderMap);
            // UniqueName is the first requested tag, so index [0] of each result row is read; the
            // DisplayName also requested is not read in this loop.
            DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(folderOIDs, new DS.TPropertyTag[] { PropertyTags.UniqueName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
            Dictionary<string, DS.OID> existentFolderUniqueNames = new Dictionary<string, DS.OID>();
            Dictionary<string, DS.OID> templateFolderUniqueNames = new Dictionary<string, DS.OID>();
            for (int i = 0; i < properties.Length; i++)
            {
                DS.ObjectProperty[] oNamePropertyArray = properties[i];
                // Folders with no readable UniqueName are skipped entirely, so they are neither
                // copied nor counted as existent.
                if (oNamePropertyArray == null || oNamePropertyArray[0].Value.Discriminator == DS.ptError.ConstVal)
                    continue;
                string oFolderUniqueName = oNamePropertyArray[0].Value.GetwstrVal();

                // Each folder is sorted by origin. If two folders on the same side share a unique
                // name, the later one overwrites the earlier.
                if (existentFolderOIDs.ContainsKey(folderOIDs[i]) == true)
                {
                    existentFolderUniqueNames[oFolderUniqueName] = folderOIDs[i];
                }
                else
                    templateFolderUniqueNames[oFolderUniqueName] = folderOIDs[i];
            }

            List<DS.OID> requiredFolderRoots = new List<DS.OID>();
            // A template folder is copied only when no existent folder already has its unique
            // name. For example, template folders named A and B with an existent folder named B
            // yield just A's folder as a root to copy.
            foreach (KeyValuePair<string, DS.OID> templateFolderUniqueName in templateFolderUniqueNames)
            {
                if (existentFolderUniqueNames.ContainsKey(templateFolderUniqueName.Key) == false)
                {
                    requiredFolderRoots.Add(templateFolderUniqueName.Value);
                }
            }

            // With nothing to copy there is nothing to rewire or reference, so propertiesToSet is
            // left untouched.
            if (requiredFolderRoots.Count == 0)
                return;

            DS.OID[] requiredFolderRoots2 = requiredFolderRoots.ToArray();

            DS.OID[] requiredFolderRootsCopy = null;
            // First attempt copies under the template owner's identity, but only when the owner
            // resolves to a user with a specified OID and a login. Any exception is swallowed, so
            // the fallback copy below still runs.
            try
            {
                DS.OID[] templateOwnerOIDArray = { templateOwnerOID };
                UserInfo[] templateOwners = _Session.AccessControlManager.UserManagment.GetUserInfos(templateOwnerOIDArray);

                if (templateOwners != null && templateOwners.Length > 0 && templateOwners[0] != null && DS.OIDExtensions.IsEmptyOrUnspecified(templateOwners[0].UserOID) == false && templateOwners[0].Login != null)
                {
                    // Acting-as happens on a clone, so the manager's own session keeps its
                    // identity. EndActAs in the finally block runs before the clone is disposed.
                    using (ISession session = _Session.Clone())
                    {
                        session.AccessControlManager.RoleManager.BeginActAs(templateOwnerOID);
                        try
                        {
                            // Copies the roots together with their Folders children into
                            // entryPointOID. The single batch entry [0] holds the copies.
                            requiredFolderRootsCopy = session.ObjectDataManager.CopyObjects(new DS.OID[][] { requiredFolderRoots2 }, new DS.OID[] { entryPointOID }, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, null)[0];
                        }
                        finally
                        {
                            session.AccessControlManager.RoleManager.EndActAs();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Fallback when the owner path was skipped or threw: copy with the manager's own
            // session.
            if (requiredFolderRootsCopy == null)
                requiredFolderRootsCopy = _Session.ObjectDataManager.CopyObjects(new DS.OID[][] { requiredFolderRoots2 }, new DS.OID[] { entryPointOID }, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, null)[0];

            List<DS.OID> postCopyFolderList;//Containerele virtuale pot fi si in foldere
            {
                // The copied roots plus their subfolders form the set that is searched for virtual
                // containers and used to build the name-to-copy map.
                DS.OID[] children = _Session.ObjectDataManager.GetChildren(requiredFolderRootsCopy, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), false);
                postCopyFolderList = new List<DS.OID>(children);

                postCopyFolderList.AddRange(requiredFolderRootsCopy);
            }

            DS.OID[] postCopyFolders = postCopyFolderList.ToArray();
            // Virtual containers among the copied folders. Their filters may still point at the
            // original template folders.
            DS.OID[] virtualContainerOIDs = _Session.ObjectDataManager.GetChildren(postCopyFolders, new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterContainer }, new DS.TableRestriction());
            DS.ObjectProperty[][] postCopyFolderUniqueNameProperties = _Session.ObjectDataManager.GetProperties(postCopyFolders, new DS.TPropertyTag[] { PropertyTags.UniqueName });

            // Maps each copied folder's unique name to its copy OID. It drives both the filter
            // rewiring and the final folder references.
            Dictionary<string, DS.OID> postCopyFolderUniqueNames = new Dictionary<string, DS.OID>();
            for (int i = 0; i < postCopyFolderUniqueNameProperties.Length; i++)
            {
                DS.ObjectProperty[] oNamePropertyArray = postCopyFolderUniqueNameProperties[i];
                if (oNamePropertyArray == null || oNamePropertyArray[0].PropertyTag.Type == DS.ptError.ConstVal)
                    continue;

                postCopyFolderUniqueNames[oNamePropertyArray[0].Value.GetwstrVal()] = postCopyFolders[i];
            }

            if (virtualContainerOIDs.Length != 0)
            {
                FilterInfo[] filters = _Session.ObjectDataManager.VirtualContainersManager.GetFilterInfos(virtualContainerOIDs);
                // Set of every filter source OID. Values start null and later receive the source's
                // unique name.
                Dictionary<DS.OID, string> virtualContainerSourceOIDs = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);

                for (int i = 0; i < filters.Length; i++)
                {
                    FilterSource[] sources = filters[i].Sources;
                    if (sources != null)
                    {
                        for (int j = 0; j < sources.Length; j++)
                        {
                            virtualContainerSourceOIDs[sources[j].SourceOID] = null;
                        }
                    }
                }

                if (virtualContainerSourceOIDs.Count != 0)
                {
                    List<DS.OID> templateFolders = new List<DS.OID>(_Session.ObjectDataManager.GetChildren(requiredFolderRoots2, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), false));
                    templateFolders.AddRange(requiredFolderRoots2);
                    // Keeps only sources that are the original template roots or their subfolders,
                    // since only those have copies to repoint to.
                    Sets.IntersectInto(virtualContainerSourceOIDs, Sets.CreateDictionary(templateFolders, OID.EqualityComparer.Instance));

                    if (virtualContainerSourceOIDs.Count != 0)
                    {
                        DS.OID[] virtualContainerSourceOIDArray = Sets.GetKeyArray(virtualContainerSourceOIDs);
                        DS.ObjectProperty[][] oNames = _Session.ObjectDataManager.GetProperties(virtualContainerSourceOIDArray, new DS.TPropertyTag[] { PropertyTags.UniqueName });

                        for (int i = 0; i < oNames.Length; i++)
                        {
                            if (oNames[i] != null)
                            {
                                // A template source without a UniqueName cannot be matched to its
                                // copy, so the method throws. The message uses the source's
                                // display name, or its OID text when the display name is not a
                                // string8 value.
                                if (oNames[i][0].Value.Discriminator == DS.ptError.ConstVal)
                                {
                                    string virtualContainerSourceUniqueNameOrDisplayName = null;
                                    DS.ObjectProperty[] oDisplayNames = _Session.ObjectDataManager.GetProperties(virtualContainerSourceOIDArray[i], new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
                                    if (oDisplayNames != null)
                                    {
                                        if (oDisplayNames[0].Value.Discriminator == DS.ptString8.ConstVal)
                                            virtualContainerSourceUniqueNameOrDisplayName = oDisplayNames[0].Value.GetstrVal();
                                        else
                                            virtualContainerSourceUniqueNameOrDisplayName = OID.ToString(virtualContainerSourceOIDArray[i]);

                                        throw new InvalidOperationException(String.Format(_ApplyTemplateErrorIfRequiredFolderHasNoUniqueName, virtualContainerSourceUniqueNameOrDisplayName));
                                    }
                                }
                                else
                                {
                                    // Records the source's name so the rewrite loop can find the
                                    // copy with the same name.
                                    virtualContainerSourceOIDs[virtualContainerSourceOIDArray[i]] = oNames[i][0].Value.GetwstrVal();
                                }
                            }
                        }

                        // Rewrites each filter's sources from template folders to their copies. A
                        // filter is saved with one ChangeFilter call, and only when at least one
                        // of its sources changed.
                        for (int i = 0; i < filters.Length; i++)
                        {
                            FilterSource[] sources = filters[i].Sources;
                            if (sources == null)
                                continue;
                            bool modifiedFilter = false;
                            for (int j = 0; j < sources.Length; j++)
                            {
                                string uniqueName;

                                if (virtualContainerSourceOIDs.TryGetValue(sources[j].SourceOID, out uniqueName) == true)
                                {
                                    // The copy's OID is written straight into the FilterSource array
                                    // element, so the filter object itself is changed before
                                    // ChangeFilter saves it.
                                    DS.OID copiedOID;
                                    // Example: a source pointing at template folder T named Inbox
                                    // is repointed to the copy C that also has UniqueName Inbox.
                                    // If no copy has that name, the source is left as it was.
                                    if (postCopyFolderUniqueNames.TryGetValue(uniqueName, out copiedOID) == true)
                                    {
                                        sources[j].SourceOID = copiedOID;
                                        modifiedFilter = true;
                                    }
                                }
                            }

                            if (modifiedFilter == true)
                                _Session.ObjectDataManager.VirtualContainersManager.ChangeFilter(filters[i]);
                        }
                    }
                }
            }

            // Queues a reference property for each copied folder whose unique name matches a
            // folder-reference tag of the owner's category. The returned OID is just the input.
            templateOwnerCategoryOID = AddFoldersReferences(templateOwnerCategoryOID, propertiesToSet, postCopyFolderUniqueNames);
        }

        /// <summary>
        /// Deletes from sourceOID the entry-point property and, when a current template is given,
        /// every folder-reference property named after one of its public or required folders or
        /// their subfolders. With a null template or no folders, only the entry-point tag is
        /// deleted. All tags go in a single DeleteProperties call.
        /// </summary>
        public void RemoveAllFoldersReferences(TemplateInformation currentTemplate, DS.OID sourceOID, DS.OID categoryOID, DS.TPropertyTag tagEntryPoint)
        {
            Dictionary<DS.TPropertyTag, object> tagsToDelete = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
            tagsToDelete[tagEntryPoint] = null;

            List<DS.OID> folderList = new List<DS.OID>();
            if (currentTemplate != null)
            {
                if (currentTemplate.PublicFolders != null)
                {
                    folderList.AddRange(currentTemplate.PublicFolders);
                }
                if (currentTemplate.RequiredFolders != null)
                {
                    folderList.AddRange(currentTemplate.RequiredFolders);
                }

                if (folderList.Count != 0)
                {
                    DS.OID[] subfolders = _Session.ObjectDataManager.GetChildren(folderList.ToArray(), new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), false);

                    // Removes duplicates from the combined roots and subfolders before the name
                    // lookup.
                    Dictionary<DS.OID, object> folderMap = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                    Sets.FillDictionary(folderMap, folderList);
                    if (subfolders != null)
                        Sets.FillDictionary(folderMap, subfolders);

                    this.RemoveFoldersReferences(categoryOID, Sets.GetKeyArray(folderMap), tagsToDelete);
                }
            }

            _Session.ObjectDataManager.DeleteProperties(new DS.OID[] { sourceOID }, new DS.TPropertyTag[][] { Sets.GetKeyArray(tagsToDelete) });
        }

        /// <summary>
        /// Looks up the folders' unique names as tag names in the category and adds each valid
        /// folder-reference tag to tagsToDelete. It deletes nothing itself;
        /// RemoveAllFoldersReferences does the deleting.
        /// </summary>
        public void RemoveFoldersReferences(DS.OID templateOwnerCategoryOID, DS.OID[] foldersOIDs, Dictionary<DS.TPropertyTag, object> tagsToDelete)
        {
            DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(foldersOIDs, new DS.TPropertyTag[] { PropertyTags.UniqueName });
            Dictionary<string, object> folderUniqueNameMap = new Dictionary<string, object>();
            for (int i = 0; i < properties.Length; i++)
            {
                // A row counts only when its first property carries the UniqueName tag type; other
                // rows are skipped.
                if (properties[i] != null && properties[i][0].PropertyTag.Type == PropertyTags.UniqueName.Type)
                    folderUniqueNameMap[properties[i][0].Value.GetwstrVal()] = null;
            }

            // With no names there are no tags to add, so tagsToDelete stays as the caller passed
            // it.
            if (folderUniqueNameMap.Count == 0)
                return;

            DS.TPropertyTag[] antetTags = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(templateOwnerCategoryOID, Sets.GetKeyArray(folderUniqueNameMap), true);

            for (int i = 0; i < antetTags.Length; i++)
            {
                if (PropertyTag.IsValid(antetTags[i]) == true && antetTags[i].Type == FolderReferencePropertyType)
                {
                    tagsToDelete[antetTags[i]] = null;
                }
            }

        }

        /// <summary>
        /// Turns a unique-name-to-OID map into reference properties appended to propertiesToSet.
        /// Each property's value is the folder OID, stored under the category tag named after that
        /// folder.
        /// </summary>
        public DS.OID AddFoldersReferences(DS.OID templateOwnerCategoryOID, IList<DS.ObjectProperty> propertiesToSet, Dictionary<string/*folder unique name*/, DS.OID/*folder oid*/> foldersUniqueNames)
        {
            // An unspecified category or an empty map adds nothing and returns the category OID as
            // given.
            if (OID.IsUnspecified(templateOwnerCategoryOID) == false && foldersUniqueNames.Count != 0)
            {
                DS.OID[] folderOIDArray = new DS.OID[foldersUniqueNames.Count];
                string[] folderUniqueNameArray = new string[foldersUniqueNames.Count];

                // Both arrays are filled in one pass over the dictionary, so index i of each
                // describes the same folder.
                int i = 0;
                foreach (KeyValuePair<string, DS.OID> folderUniqueName in foldersUniqueNames)
                {
                    folderUniqueNameArray[i] = folderUniqueName.Key;
                    folderOIDArray[i] = folderUniqueName.Value;
                    ++i;
                }

                DS.TPropertyTag[] antetTags = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(templateOwnerCategoryOID, folderUniqueNameArray, true);
                // Tags are read by the same index as the names passed in, so tag i is paired with
                // folder OID i. Invalid tags and tags of another type are skipped.
                for (i = 0; i < antetTags.Length; ++i)
                {
                    if (PropertyTag.IsValid(antetTags[i]) == true && antetTags[i].Type == FolderReferencePropertyType)
                    {
                        propertiesToSet.Add(ObjectPropertyBuilder.Create(folderOIDArray[i], antetTags[i]));
                    }
                }
            }

            return templateOwnerCategoryOID;
        }

        /// <summary>
        /// Moves the employee out of groups that the old template or either template's optional
        /// roles granted but the new selection does not include, then into wanted groups the
        /// employee lacks. currentTemplate is dereferenced, so it must not be null.
        /// </summary>
        public void ValidateRoles(DS.OID employeeOID, TemplateInformation template, TemplateInformation currentTemplate, DS.OID[] optionalRoleOIDs)
        {
            IUserManagment userManagment = _Session.AccessControlManager.UserManagment;

            Dictionary<DS.OID, object> employeeRoleMap = null;
            // The employee's groups are read only when the current template has an OID; otherwise
            // employeeRoleMap stays null for the set operations below.
            if (OID.IsUnspecified(currentTemplate.OID) == false)
            {
                employeeRoleMap = Sets.CreateDictionary<DS.OID>(userManagment.GetUserGroups(employeeOID), OID.EqualityComparer.Instance);
            }

            Dictionary<DS.OID, object> templateRoleMap = Sets.CreateDictionary<DS.OID>(template.Roles, OID.EqualityComparer.Instance);
            // ActorsDictionaryOID is dropped from both role sets, so this method never adds or
            // removes it.
            templateRoleMap.Remove(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
            if (optionalRoleOIDs != null)
            {
                Sets.FillDictionary(templateRoleMap, optionalRoleOIDs, null);
            }

            // Roles the employee may lose: the current template's roles plus the optional roles of
            // both templates.
            Dictionary<DS.OID, object> currentTemplateRoleMap = Sets.CreateDictionary<DS.OID>(currentTemplate.Roles, OID.EqualityComparer.Instance);
            currentTemplateRoleMap.Remove(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
            Sets.FillDictionary(currentTemplateRoleMap, template.OptionalRoles, null);
            Sets.FillDictionary(currentTemplateRoleMap, currentTemplate.OptionalRoles, null);

            // Example: current roles {A,B}, optional roles {D}, new roles {B,C} with D chosen,
            // employee groups {A,B,X}. The removal set is {A,B,D} minus {B,C,D}, giving {A}. A is
            // kept in the set because the employee has it, so A is removed. X is untouched because
            // no template lists it.
            Sets.SubtractInto(currentTemplateRoleMap, templateRoleMap);
            Sets.IntersectInto(currentTemplateRoleMap, employeeRoleMap);

            if (currentTemplateRoleMap.Count != 0)
            {
                userManagment.RemoveFromGroups(employeeOID, Sets.GetKeyArray(currentTemplateRoleMap));
            }

            // Continuing the example, the add set is {B,C,D} minus {A,B,X}, giving {C,D}, so only
            // missing roles are added.
            Sets.SubtractInto(templateRoleMap, employeeRoleMap);
            if (templateRoleMap.Count != 0)
            {
                userManagment.AddToGroups(employeeOID, Sets.GetKeyArray(templateRoleMap));
            }
        }

        /// <summary>
        /// Unlinks public folders that the new template dropped and deletes the owner-category
        /// properties named after them or their subfolders from the template instance.
        /// </summary>
        public void RemovePublicFolderReferences(DS.OID templateInstanceOID, DS.OID templateOwnerCategoryOID, IList<DS.OID> oldTemplatePublicFolders, IList<DS.OID> newTemplatePublicFolders, Dictionary<DS.OID/*folderOID*/, object> existentFolders, DS.OID folderRoot)
        {
            // Folders to drop are those in the old public list, absent from the new one, and still
            // present in existentFolders.
            Dictionary<DS.OID/*folderOID*/, object> removedFolders = Sets.CreateDictionary<DS.OID>(oldTemplatePublicFolders, OID.EqualityComparer.Instance);
            Sets.SubtractInto(removedFolders, newTemplatePublicFolders);
            Sets.IntersectInto(removedFolders, existentFolders);

            if (0 < removedFolders.Count)
            {
                DS.OID[] removedFolderRoots = Sets.GetKeyArray(removedFolders);
                DS.OID[] removedFolderRootSubfolders = _Session.ObjectDataManager.GetChildren(removedFolderRoots, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), false);
                DS.OID[] removedFolders2 = null;

                Arrays.Merge(ref removedFolders2, removedFolderRoots);
                Arrays.Merge(ref removedFolders2, removedFolderRootSubfolders);

                DS.ObjectProperty[][] removedFolderProperties = _Session.ObjectDataManager.GetProperties(removedFolders2, new DS.TPropertyTag[] { PropertyTags.UniqueName });
                List<string> removedFolderUniqueNames = new List<string>();

                for (int i = 0; i < removedFolderProperties.Length; i++)
                {
                    if (removedFolderProperties[i] != null && removedFolderProperties[i][0].Value.Discriminator != DS.ptError.ConstVal)
                        removedFolderUniqueNames.Add(removedFolderProperties[i][0].Value.GetwstrVal());
                }

                if (removedFolderUniqueNames.Count != 0)
                {
                    // Looks up tags named after the removed folders in the owner category. Unlike
                    // the add path, every valid tag is deleted, whatever its type.
                    DS.TPropertyTag[][] antetProperties = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(new DS.OID[] { templateOwnerCategoryOID }, new string[][] { removedFolderUniqueNames.ToArray() }, true);

                    List<DS.TPropertyTag> tagToDeleteList = new List<DS.TPropertyTag>();
                    for (int i = 0; i < antetProperties[0].Length; i++)
                    {
                        if (PropertyTag.IsValid(antetProperties[0][i]) == true)
                            tagToDeleteList.Add(antetProperties[0][i]);
                    }

                    if (tagToDeleteList.Count != 0)
                        _Session.ObjectDataManager.DeleteProperties(new DS.OID[] { templateInstanceOID }, new DS.TPropertyTag[][] { tagToDeleteList.ToArray() });
                }

                // Only the removed roots are passed to RemoveChildren; the subfolders were used
                // only to collect tag names.
                _Session.ObjectDataManager.RemoveChildren(new DS.OID[] { folderRoot }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag } }, new DS.OID[][][] { new DS.OID[][] { removedFolderRoots } });
                // Updates the caller's existentFolders so that later calls see the removal.
                Sets.SubtractInto(existentFolders, removedFolders);
            }
        }

        /// <summary>
        /// Links public folders that are new to the template under folderRoot and queues folder
        /// references for them and their subfolders into propertiesToSet.
        /// </summary>
        public void AddPublicFolderReferences(DS.OID templateOwnerCategoryOID, IList<DS.OID> newTemplatePublicFolders, Dictionary<DS.OID/*folderOID*/, object> existentFolders, DS.OID folderRoot, IList<DS.ObjectProperty> propertiesToSet)
        {
            Dictionary<DS.OID/*folderOID*/, object> addedFolders = Sets.CreateDictionary<DS.OID>(newTemplatePublicFolders, OID.EqualityComparer.Instance);
            Sets.SubtractInto(addedFolders, existentFolders);

            if (0 < addedFolders.Count)
            {
                DS.OID[] addedFolderRoots = Sets.GetKeyArray(addedFolders);

                // The new roots become Folders children of folderRoot in one AddChildren call.
                _Session.ObjectDataManager.AddChildren(new DS.OID[] { folderRoot }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag } }, new DS.OID[][][] { new DS.OID[][] { addedFolderRoots } });

                foreach (KeyValuePair<DS.OID, object> addedFolder in addedFolders)
                {
                    // Records the added folders in the caller's existentFolders.
                    existentFolders[addedFolder.Key] = null;
                }

                DS.OID[] childrenFolders = _Session.ObjectDataManager.GetChildren(addedFolderRoots, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), false);
                DS.OID[] postCopyFolders = new DS.OID[0];

                Arrays.Merge(ref postCopyFolders, addedFolderRoots, OID.EqualityComparer.Instance);
                Arrays.Merge(ref postCopyFolders, childrenFolders, OID.EqualityComparer.Instance);

                DS.ObjectProperty[][] postCopyFolderUniqueNameProperties = _Session.ObjectDataManager.GetProperties(postCopyFolders, new DS.TPropertyTag[] { PropertyTags.UniqueName });
                Dictionary<string, DS.OID> postCopyFolderUniqueNames = new Dictionary<string, DS.OID>();

                // Rows without a readable UniqueName are skipped. A repeated name keeps the last
                // folder seen.
                for (int i = 0; i < postCopyFolderUniqueNameProperties.Length; i++)
                {
                    if (postCopyFolderUniqueNameProperties[i] != null && postCopyFolderUniqueNameProperties[i][0].Value.Discriminator != DS.ptError.ConstVal)
                        postCopyFolderUniqueNames[postCopyFolderUniqueNameProperties[i][0].Value.GetwstrVal()] = postCopyFolders[i];
                }

                AddFoldersReferences(templateOwnerCategoryOID, propertiesToSet, postCopyFolderUniqueNames);
            }
        }

        /// <summary>
        /// Copies display names from template public folders to the department folders that share
        /// their unique names, at the top level and one child level. Nothing happens when either
        /// input is null or empty or when no pair matches.
        /// </summary>
        public void UpdateDisplayNames(DS.OID[] newTemplatePublicFolders, DS.OID[] departmentFolderOIDs)
        {
            if (departmentFolderOIDs == null || departmentFolderOIDs.Length == 0)
                return;

            if (newTemplatePublicFolders == null || newTemplatePublicFolders.Length == 0)
                return;

            Dictionary<DS.OID/*public folder*/, DS.OID/*department folder*/> folderMap = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
            // First pass pairs each public folder with the department folder that has the same
            // unique name.
            _MapOIDsByUniqueNames(newTemplatePublicFolders, departmentFolderOIDs, folderMap);
            if (folderMap.Count == 0)
                return;

            // Both arrays are narrowed to the matched pairs. When every folder matched, the arrays
            // are kept as passed.
            if (folderMap.Count != newTemplatePublicFolders.Length)
                newTemplatePublicFolders = Sets.GetKeyArray(folderMap);

            if (folderMap.Count != departmentFolderOIDs.Length)
                departmentFolderOIDs = Sets.GetValueArray(folderMap);

            // Second pass pairs the subfolders of the matched folders by unique name into the same
            // map, so the map now holds both levels.
            newTemplatePublicFolders = _Session.ObjectDataManager.GetChildren(newTemplatePublicFolders, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), false);
            departmentFolderOIDs = _Session.ObjectDataManager.GetChildren(departmentFolderOIDs, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), false);
            _MapOIDsByUniqueNames(newTemplatePublicFolders, departmentFolderOIDs, folderMap);
            // Keys and values are read from the same map, so index i of the two arrays is meant to
            // form one pair.
            newTemplatePublicFolders = Sets.GetKeyArray(folderMap);
            departmentFolderOIDs = Sets.GetValueArray(folderMap);

            DS.ObjectProperty[][] publicProperties = _Session.ObjectDataManager.GetProperties(newTemplatePublicFolders, new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
            DS.ObjectProperty[][] departmentProperties = _Session.ObjectDataManager.GetProperties(departmentFolderOIDs, new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

            // A length mismatch leaves every display name unchanged.
            if (newTemplatePublicFolders.Length != departmentFolderOIDs.Length)
                return;

            List<DS.OID> displayNameChangedFolderOIDs = new List<DS.OID>();
            List<DS.ObjectProperty[]> displayNamePropertiesForChangedFolders = new List<DS.ObjectProperty[]>();
            for (int i = 0; i < newTemplatePublicFolders.Length; ++i)
            {
                // Pairs where either display name cannot be read are skipped.
                if (publicProperties[i][0].Value.Discriminator == DS.ptError.ConstVal)
                    continue;
                string publicDisplayName = publicProperties[i][0].Value.GetstrVal();

                if (departmentProperties[i][0].Value.Discriminator == DS.ptError.ConstVal)
                    continue;
                string departmentDisplayName = departmentProperties[i][0].Value.GetstrVal();

                // CompareTo is a culture-sensitive comparison. When the names differ, the
                // department folder is given the public folder's display name, and all changes are
                // written in one SetProperties call.
                if (publicDisplayName.CompareTo(departmentDisplayName) != 0)
                {
                    displayNameChangedFolderOIDs.Add(departmentFolderOIDs[i]);

                    List<DS.ObjectProperty> dnPropertyList = new List<DS.ObjectProperty>();
                    dnPropertyList.Add(ObjectPropertyBuilder.Create(publicDisplayName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
                    displayNamePropertiesForChangedFolders.Add(dnPropertyList.ToArray());
                }
            }

            if (0 < displayNameChangedFolderOIDs.Count)
                _Session.ObjectDataManager.SetProperties(displayNameChangedFolderOIDs.ToArray(), displayNamePropertiesForChangedFolders.ToArray());
        }

        /// <summary>
        /// Fills map with key-to-value pairs whose folders share a UniqueName, using one
        /// GetProperties call for both arrays. Example: keys [P1,P2] named a and b, and values [D1]
        /// named b. D1's row is at index 2 (0 plus 2 keys), its name finds P2, so map[P2] = D1.
        /// </summary>
        private void _MapOIDsByUniqueNames(DS.OID[] keys, DS.OID[] values, Dictionary<DS.OID, DS.OID> map)
        {
            DS.OID[] keyAndValues = new DS.OID[keys.Length + values.Length];
            Array.Copy(keys, keyAndValues, keys.Length);
            Array.Copy(values, 0, keyAndValues, keys.Length, values.Length);

            DS.ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(keyAndValues, new DS.TPropertyTag[] { PropertyTags.UniqueName });

            // A key whose name cannot be read is not indexed. A later key with a repeated name
            // overwrites the earlier one.
            Dictionary<string, DS.OID> uniqueNames = new Dictionary<string, DS.OID>(keys.Length);
            for (int i = 0; i < keys.Length; ++i)
            {
                if (props[i][0].Value.Discriminator != DS.ptError.ConstVal)
                    uniqueNames[props[i][0].Value.GetwstrVal()] = keys[i];
            }

            if (uniqueNames.Count == 0)
                return;

            for (int i = 0; i < values.Length; ++i)
            {
                // Value rows follow the key rows in props, so they are offset by keys.Length.
                int ival = i + keys.Length;
                DS.OID oid;

                if (props[ival][0].Value.Discriminator != DS.ptError.ConstVal
                    && uniqueNames.TryGetValue(props[ival][0].Value.GetwstrVal(), out oid) == true)
                {
                    // If several values share a key's name, the last one wins.
                    map[oid] = values[i];
                }
            }
        }
    }
}
