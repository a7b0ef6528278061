/*
 * Applies a template to an owner object. It creates the owner's entry-point folder, copies
 * required folders into it, links public folders under a folder root, and adjusts a user's group
 * membership. Folder references are resolved through unique names: each folder's UniqueName is
 * looked up as a property tag in the owner's category, and matching tags either get a property
 * pointing at the folder added to a caller-supplied list, or are queued for deletion. Callers own
 * that list and the existent-folder dictionaries, which several methods change in place, so the
 * collected properties must be written by the caller afterwards. All server calls use the session
 * given at construction, except the required-folder copy, which first tries a cloned session
 * acting as the template owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.BusinessLogic;


namespace Dravodor.JalmeZo.BusinessLogic.BusinessLogic2
{
  /// <summary>
  /// Holds the session plus the tags and message texts used by every operation. Methods keep no
  /// state between calls beyond these fields; everything else travels through parameters.
  /// </summary>
  class TemplateManager
  {
    /// <summary>
    /// Describes a template by its OID and four OID arrays. Any array may be null when it was never
    /// set, so readers must check before use.
    /// </summary>
    public class TemplateInformation
    {
      public DS.OID OID;
      public DS.OID[] PublicFolders;
      public DS.OID[] RequiredFolders;
      public DS.OID[] Roles;
      public DS.OID[] OptionalRoles;

      /// <summary>
      /// An instance built this way has the unspecified object OID and all four arrays null.
      /// ValidateRoles treats an unspecified OID as "no current template" and skips loading the
      /// user's groups.
      /// </summary>
      public TemplateInformation()
      {
        OID = JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
      }

      public TemplateInformation(DS.OID templateOID, DS.OID[] publicFolders, DS.OID[] requiredFolders, DS.OID[] roles, DS.OID[] optionalRoles)
      {
        OID = templateOID;
        PublicFolders = publicFolders;
        RequiredFolders = requiredFolders;
        Roles = roles;
        OptionalRoles = optionalRoles;
      }

      /// <summary>
      /// Expects the properties in a fixed order: public folders, required folders, roles, optional
      /// roles. The first two are mandatory and become empty arrays when they hold an error value.
      /// Roles and optional roles are read only when present and typed as multivalue object;
      /// otherwise they stay null.
      /// </summary>
      public TemplateInformation(DS.OID templateOID, DS.ObjectProperty[] properties)
      {
        OID = templateOID;
        PublicFolders = GetOIDsValue(properties[0]);
        RequiredFolders = GetOIDsValue(properties[1]); 
        if (properties.Length > 2 && properties[2].PropertyTag.Type == DS.TPropertyTag.PropertyType.chrtpMULTIVALUE_OBJECT)
        {
          Roles = GetOIDsValue(properties[2]);
        }
        if (properties.Length > 3 && properties[3].PropertyTag.Type == DS.TPropertyTag.PropertyType.chrtpMULTIVALUE_OBJECT)
        {
          OptionalRoles = GetOIDsValue(properties[3]);
        }
      }

      /// <summary>
      /// Narrows PublicFolders to the OIDs that are also in the given selection, compared by OID
      /// value. For example, {A,B,C} merged with {B,C,D} leaves {B,C}.
      /// </summary>
      internal void MergeSelectedPublicFolders(DS.OID[] publicFolderOIDs)
      {
        PublicFolders = Sets.Intersect(PublicFolders, publicFolderOIDs, JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance).ToArray();
      }
    }

    /// <summary>
    /// Every read, copy and ACL change runs through this session. Only the required-folder copy
    /// uses a clone of it.
    /// </summary>
    ISession _Session;
    /// <summary>
    /// Property of a template that may point at a folder to copy as the new entry point. When it
    /// holds an error value, an empty folder is created instead.
    /// </summary>
    DS.TPropertyTag _TemplateDefaultEntryPointFolderTag;
    /// <summary>
    /// Property read from the common objects that gives the parent under which entry points are
    /// created.
    /// </summary>
    DS.TPropertyTag _TagToGetEntryPointRootOID;
    /// <summary>
    /// Display name used whenever the supplied display-name property holds an error value, both for
    /// entry points and for auxiliary folders.
    /// </summary>
    string _UnnamedOwnerEntryPointDisplayName;
    /// <summary>
    /// Message thrown when the common objects carry no entry-point root.
    /// </summary>
    string _ErrorIfEntryPointRootNotSpecified;
    /// <summary>
    /// Format string with one placeholder, filled with the display name or OID of a filter source
    /// that has no unique name.
    /// </summary>
    string _ApplyTemplateErrorIfRequiredFolderHasNoUniqueName;

    public TemplateManager(JalmeZo.ApplicationServer.ISession session, DS.TPropertyTag tagToGetEntryPointRootOID, DS.TPropertyTag templateDefaultEntryPointFolderTag, 
                           string unnamedOwnerEntryPointDisplayName, string errorIfEntryPointRootNotSpecified,
                           string applyTemplateErrorIfRequiredFolderHasNoUniqueName)
    {
      _Session = session;
      _TagToGetEntryPointRootOID = tagToGetEntryPointRootOID;
      _TemplateDefaultEntryPointFolderTag = templateDefaultEntryPointFolderTag;
      _UnnamedOwnerEntryPointDisplayName = unnamedOwnerEntryPointDisplayName;
      _ErrorIfEntryPointRootNotSpecified = errorIfEntryPointRootNotSpecified;
      _ApplyTemplateErrorIfRequiredFolderHasNoUniqueName = applyTemplateErrorIfRequiredFolderHasNoUniqueName;
    }

    /// <summary>
    /// Copies the template's required folders into the entry point unless a folder with the same
    /// unique name is already there. It then repoints virtual-container filters in the copies from
    /// the template folders to the copied ones, and appends reference properties for every copied
    /// folder to propertiesToSet. The existentFolderOIDs keys are taken as the folders already
    /// present.
    /// </summary>
    public void ValidateRequiredFolders(
                                        DS.OID templateOwnerOID,
                                        DS.OID templateOwnerCategoryOID,
                                        DS.OID entryPointOID, 
                                        TemplateInformation template, 
                                        Dictionary <DS.OID, object> existentFolderOIDs, 
                                        List<DS.ObjectProperty> propertiesToSet)
    {
      // The union of existing folders and required folders is built in a new dictionary, so the
      // caller's dictionary is not changed. Duplicates collapse by OID value.
      Dictionary<DS.OID,object> templateFoldersDictionary = new Dictionary<DS.OID,object>(existentFolderOIDs, OID.EqualityComparer.Instance);
      Sets.FillDictionary(templateFoldersDictionary, template.RequiredFolders, null);
      DS.OID[] templateRequiredTemplatesArray = Sets.GetKeyArray(templateFoldersDictionary);
      // Column 0 of each row is UniqueName and column 1 is DisplayName. Rows line up with
      // templateRequiredTemplatesArray by index.
      DS.ObjectProperty[][] templateFolders = _Session.ObjectDataManager.GetProperties(templateRequiredTemplatesArray, JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);

      // Both maps are keyed by unique name, so two folders sharing a name keep only the last one
      // seen.
      var refOIDs = new Dictionary<string,DS.OID>();
      var copyOIDs = new Dictionary<string,DS.OID>();
      for (int i = 0; i < templateFolders.Length; ++i)
      {
        var duPropRow = templateFolders[i];
        // Folders that are missing, or that have no unique name, are ignored: they can neither be
        // matched nor referenced.
        if (duPropRow != null && duPropRow[0].Value.Discriminator != DS.TPropertyTag.PropertyType.chrtpERROR)
        {
          string uniqueName = duPropRow[0].Value.GetwstrVal();
          // An already present folder counts as a reference. Any other required folder is a copy
          // candidate.
          if (existentFolderOIDs.ContainsKey(templateRequiredTemplatesArray[i]))
          {
            refOIDs[uniqueName] = templateRequiredTemplatesArray[i];
          }
          else
          {
            copyOIDs[uniqueName] = templateRequiredTemplatesArray[i];
          }
        }
      }

      // Prepara uma lista de pastas obrigatórias que não existem ainda na pasta de zona (entrypoint)
      List<DS.OID> folder2CopyOIDList = new List<DS.OID>();
      // A candidate is dropped when an existing folder has the same unique name. For example,
      // existing "Docs" plus required "Docs" and "Mail" leaves only "Mail" to copy.
      foreach (var pair in copyOIDs)
      {
        if (!refOIDs.ContainsKey(pair.Key))
        {
          folder2CopyOIDList.Add(pair.Value);
        }
      }

      // Se não existem pastas para copiar, retorna
      if (folder2CopyOIDList.Count == 0)
      {
        return;
      }

      // Copia as pastas da lista de pastas para copiar (folder2CopyOIDList) para a zona (entrypoint), utilizando a identidade do proprietário do modelo.
      // Caso não seja possível atribuir a identidade do proprietário do modelo, esta operação é efetuada por diretamente por System.
      DS.OID[] folder2CopyOIDs = folder2CopyOIDList.ToArray();
      // Stays null until one of the two copy attempts succeeds. The null check below decides
      // whether to fall back.
      DS.OID[] copyFolderOIDs = null;
      {
        try
        {
          // Acting as the owner is only tried when the owner resolves to a user with a non-empty
          // user OID and a login. Otherwise the fallback copy runs under the main session.
          var ownerUserInfo = _Session.AccessControlManager.UserManagment.GetUserInfos(new DS.OID[] { templateOwnerOID });
          if (ownerUserInfo != null && ownerUserInfo.Length > 0 && ownerUserInfo[0] != null && !DS.OIDExtensions.IsEmptyOrUnspecified(ownerUserInfo[0].UserOID) && ownerUserInfo[0].Login != null)
          {
            // The clone confines the act-as identity to this copy and is disposed afterwards, so
            // the main session keeps its own identity.
            using (var session = _Session.Clone())
            {
              // BeginActAs and EndActAs are paired by the finally block, so the clone drops the
              // identity even when the copy throws.
              session.AccessControlManager.RoleManager.BeginActAs(templateOwnerOID);
              try
              {
                copyFolderOIDs = session.ObjectDataManager.CopyObjects(new DS.OID[][] { folder2CopyOIDs }, new DS.OID[] { entryPointOID }, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag })[0];
              }
              finally
              {
                session.AccessControlManager.RoleManager.EndActAs();
              }
            }            
          }
        }
        catch(Exception)
        {
        }

        // Any exception from the owner attempt is swallowed above, so reaching here with null
        // means that attempt failed or was skipped. The copy is then redone with the main session,
        // and failures there propagate.
        if (copyFolderOIDs == null) // caso anterior tenha falhado    
        {
          copyFolderOIDs = _Session.ObjectDataManager.CopyObjects(new DS.OID[][] { folder2CopyOIDs }, new DS.OID[] { entryPointOID }, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag })[0];
        }

        // Obtém pastas filhas em todos os níveis a partir das pastas copiadas
        DS.OID[] childrenFolderOIDs = _Session.ObjectDataManager.GetChildren(copyFolderOIDs, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false, true);
        // The copies themselves are appended after their descendants, so the unique-name map
        // covers the whole copied tree.
        var childFolderOIDList = new List<DS.OID>(childrenFolderOIDs);
        childFolderOIDList.AddRange(copyFolderOIDs);
        DS.OID[] childFolderOIDs = childFolderOIDList.ToArray();

        // Obtém todos os virtual containers filhos em todos os níveis a partir das pastas copiadas
        DS.OID[] virtualContainerOIDs = _Session.ObjectDataManager.GetChildren(childFolderOIDs, new DS.TPropertyTag[] { JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterContainer }, default(DS.TableRestriction), true, true);

        // Associa o nome único de cada pasta copiada à sua OID
        DS.ObjectProperty[][] childFolderProps = _Session.ObjectDataManager.GetProperties(childFolderOIDs, JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
        var copiedOIDs = new Dictionary<string, DS.OID>();
        for (int i = 0; i < childFolderProps.Length; ++i)
        {
          if (childFolderProps[i] != null && childFolderProps[i][0].PropertyTag.Type != DS.TPropertyTag.PropertyType.chrtpERROR)
          {
            copiedOIDs[childFolderProps[i][0].Value.GetwstrVal()] = childFolderOIDs[i];
          }
        }

        // Filters only need remapping when the copied tree contains virtual containers.
        if (virtualContainerOIDs.Length != 0)
        {
          // Obtém os filtros dos virtual containers
          FilterInfo[] virtualContainerFilters = _Session.ObjectDataManager.VirtualContainersManager.GetFilterInfos(virtualContainerOIDs);

          // Prepara uma coleção de fontes que serão utilizados nos filtros
          var oldSources = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);
          // Collects the distinct source OIDs of all filters. The string values are filled in
          // later with each source's unique name.
          for (int i = 0; i < virtualContainerFilters.Length; ++i)
          {
            FilterSource[] sourceArray = virtualContainerFilters[i].Sources;
            if (sourceArray != null)
            {
              for (int j = 0; j < sourceArray.Length; ++j)
              {
                // Null is a placeholder. Only sources that survive the intersection below get a
                // unique name.
                oldSources[sourceArray[j].SourceOID] = null;
              }
            }
          }
          
          // Se a coleção de fontes que será utilizado nos fitros está preenchida com pastas
          if (oldSources.Count != 0)
          {
            // Lista que guarda as OIDs das pastas a copiar e das suas pastas filhas em todos os níveis
            childrenFolderOIDs = _Session.ObjectDataManager.GetChildren(folder2CopyOIDs, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false, true);
            // Here the descendants of the original template folders are gathered, not of the
            // copies. The intersection then keeps only sources that point inside the template
            // tree, which are the ones whose copies exist.
            childFolderOIDList = new List<DS.OID>(childrenFolderOIDs);
            childFolderOIDList.AddRange(folder2CopyOIDs);

            // Mantém na coleção de fontes apenas as pastas a copiar e as suas pastas filhas
            Sets.IntersectInto(oldSources, Sets.CreateDictionary(childFolderOIDList, OID.EqualityComparer.Instance));

            // Caso a coleção de fontes não esteja vazia
            if (oldSources.Count != 0)
            {
              // Converte as fontes em OIDs numa matriz
              DS.OID[] oldSourceOIDArray = Sets.GetKeyArray(oldSources);

              // Verfica se estas fontes possuem o campo uniqueName
              DS.ObjectProperty[][] props1 = _Session.ObjectDataManager.GetProperties(oldSourceOIDArray, JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
              // Each kept source must have a unique name, since that is the only link between an
              // original folder and its copy. A source without one aborts the whole operation with
              // an error naming it.
              for (int i = 0; i < props1.Length; ++i)
              {
                if (props1[i] != null)
                {
                  // Caso as fontes não possuam o campo uniquedName (fonte não é uma pasta)
                  // gera uma exceção a indicar que a fonte deve possuir o campo uniquedName e como tal não pode ser utilizado como fonte
                  if (props1[i][0].Value.Discriminator == DS.TPropertyTag.PropertyType.chrtpERROR)
                  {
                    String name = null;
                    DS.ObjectProperty[] props2 = _Session.ObjectDataManager.GetProperties(oldSourceOIDArray[i], Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                    // When the display-name row is missing, no exception is thrown and the source
                    // stays unmapped. When the display name is not a narrow string, the OID text
                    // is used instead.
                    if (props2 != null)
                    {
                      if (props2[0].Value.Discriminator == DS.TPropertyTag.PropertyType.chrtpSTR_A)
                      {
                        name = props2[0].Value.GetstrVal();
                      }
                      else
                      {
                        name = OID.ToString(oldSourceOIDArray[i]);
                      }

                      throw new InvalidOperationException(string.Format(_ApplyTemplateErrorIfRequiredFolderHasNoUniqueName, name));
                    }
                  }
                  else
                  {
                    // Records the source's unique name so the filter loop can find the copied
                    // folder with that name.
                    oldSources[oldSourceOIDArray[i]] = props1[i][0].Value.GetwstrVal();
                  }
                }
              }

              // Substitui as fontes pelas pastas copiadas equivalentes
              for (int i = 0; i < virtualContainerFilters.Length; ++i)
              {
                // SourceOID is assigned on the array returned by the filter infos. The changed
                // filter is then sent back whole through ChangeFilter.
                var filterSources = virtualContainerFilters[i].Sources;
                bool changeFilter = false;
                for (int j = 0; filterSources != null && j < filterSources.Length; ++j)
                {
                  string uniqueName;
                  if (oldSources.TryGetValue(filterSources[j].SourceOID, out uniqueName))
                  {
                    DS.OID copiedOID;
                    // A source whose unique name has no copy keeps its original OID. Only filters
                    // with at least one replaced source are saved.
                    if (copiedOIDs.TryGetValue(uniqueName, out copiedOID))
                    {
                      filterSources[j].SourceOID = copiedOID;
                      changeFilter = true;
                    }
                  }
                }

                if (changeFilter)
                {
                  _Session.ObjectDataManager.VirtualContainersManager.ChangeFilter(virtualContainerFilters[i]);
                }
              }
            }
          }
        }

        // Reference properties are added for the copied folders only. Folders that were already
        // present were matched by name and are not re-added here.
        AddFoldersReferences(templateOwnerCategoryOID, propertiesToSet, copiedOIDs);
      }
    }

    /// <summary>
    /// Deletes the entry-point property from sourceOID, together with the per-folder reference
    /// properties for every public and required folder of currentTemplate and their descendants.
    /// With a null template, only the entry-point property is deleted.
    /// </summary>
    public void RemoveAllFoldersReferences(TemplateInformation currentTemplate, DS.OID sourceOID, DS.OID categoryOID, DS.TPropertyTag tagEntryPoint)
    {
      Dictionary<DS.TPropertyTag, object> tags = new Dictionary<DS.TPropertyTag,object>(PropertyTag.EqualityComparer.Instance);
      // The tag set uses value equality, so tags added again by RemoveFoldersReferences are not
      // duplicated.
      tags[tagEntryPoint] = null; // Remove entry point infomation, so, this object no longer will be a middle for a specific template application
      if (currentTemplate != null)
      {
        List<DS.OID> folders2Delete = new List<DS.OID>();

        if(currentTemplate.PublicFolders != null)
        {
          folders2Delete.AddRange(currentTemplate.PublicFolders);
        }
        if (currentTemplate.RequiredFolders != null)
        {
          folders2Delete.AddRange(currentTemplate.RequiredFolders);
        }
        if (folders2Delete.Count != 0)
        {
          // The descendants of all listed folders are fetched in a single call and merged into one
          // set, so a folder reached twice is handled once.
          DS.OID[] childrenOIs = _Session.ObjectDataManager.GetChildren(folders2Delete.ToArray(), new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag}, default(DS.TableRestriction), false, true);
          var folderCollection = new Dictionary<DS.OID,object>(OID.EqualityComparer.Instance);
          Sets.FillDictionary(folderCollection, folders2Delete);
          if (childrenOIs != null)
          {
            Sets.FillDictionary(folderCollection, childrenOIs);
          }
          RemoveFoldersReferences(categoryOID, Sets.GetKeyArray(folderCollection), tags);
        }
      }

      // A single delete call covers the entry-point tag plus every tag collected from the
      // category.
      _Session.ObjectDataManager.DeleteProperties(new DS.OID[] { sourceOID }, new DS.TPropertyTag[][] { Sets.GetKeyArray(tags) });
    }

    /// <summary>
    /// Adds to tagsToDelete the owner-category tags whose names equal the unique names of the given
    /// folders, but only valid object-typed ones. The caller's dictionary is changed in place, and
    /// nothing is deleted here.
    /// </summary>
    public void RemoveFoldersReferences(DS.OID templateOwnerCategoryOID, DS.OID[] foldersOIDs, Dictionary<DS.TPropertyTag,object> tagsToDelete)
    {
      DS.ObjectProperty[][] props1 = _Session.ObjectDataManager.GetProperties(foldersOIDs, JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
      var uniqueNames = new Dictionary<string, object>();    
      for (int i = 0; i < props1.Length; ++i)
      {
        // A row counts only when its tag type matches the UniqueName type, which rules out error
        // rows.
        if (props1[i] != null && props1[i][0].PropertyTag.Type == JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName.Type)
        {
          uniqueNames[props1[i][0].Value.GetwstrVal()] = null;
        }
      }
      if (uniqueNames.Count == 0)
      {
        return;
      }

      // The trailing true is passed the same way in every GetPropertyTags call in this class.
      // Names with no tag in the category give invalid tags, which the check below skips.
      DS.TPropertyTag[] tagsArray = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(templateOwnerCategoryOID, Sets.GetKeyArray(uniqueNames), true);
      for(int i = 0; i < tagsArray.Length; ++i)
      {
        if (PropertyTag.IsValid(tagsArray[i]) && tagsArray[i].Type == DS.TPropertyTag.PropertyType.chrtpOBJECT)
        {
          tagsToDelete[tagsArray[i]] = null;
        }
      }
    }

    /// <summary>
    /// Appends one object property per folder to propertiesToSet, using the category tag named
    /// after the folder's unique name and pointing at the folder OID. Nothing is added when the
    /// category is unspecified or the map is empty. The category OID is returned unchanged.
    /// </summary>
    public DS.OID AddFoldersReferences(DS.OID templateOwnerCategoryOID, IList<DS.ObjectProperty> propertiesToSet, Dictionary <string,DS.OID> foldersUniqueNames)
    {
      if(!templateOwnerCategoryOID.IsUnspecified() && foldersUniqueNames.Count != 0)
      {          
        // Keys and values are copied in the same single pass, so index j pairs each name with its
        // folder. The tag at index i is assumed to belong to uniqueNames[i].
        DS.OID[] foldersOIDs = new DS.OID[foldersUniqueNames.Count];
        var uniqueNames = new string[foldersUniqueNames.Count];        
        int j = 0;
        foreach(var pair in foldersUniqueNames)
        {
          uniqueNames[j] = pair.Key;
          foldersOIDs[j] = pair.Value;
          j += 1;
        }
        // For example, with names ["Docs","Mail"], a category tag for "Docs" only, and an
        // object-typed tag, only Docs gets a property.
        DS.TPropertyTag[] tagsArray = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(templateOwnerCategoryOID, uniqueNames, true);
        for (int i = 0; i < tagsArray.Length; ++i)
        {
          if (PropertyTag.IsValid(tagsArray[i]) && tagsArray[i].Type == DS.TPropertyTag.PropertyType.chrtpOBJECT)
          {
            propertiesToSet.Add(Properties.ObjectPropertyBuilder.Create(foldersOIDs[i], tagsArray[i]));
          }
        }
      }
      // The return value carries no new information. It is the argument passed back.
      return templateOwnerCategoryOID;
    }

    /// <summary>
    /// Falls back to the configured unnamed display name when the property holds an error value. It
    /// then delegates to the string overload.
    /// </summary>
    public DS.OID CreateEntryPoint(DS.OID ownerOID, DS.OID templateOID, DS.ObjectProperty displayNameProperty, bool setAccessRights)
    {
      string displayName;      
      if (displayNameProperty.Value.Discriminator == DS.TPropertyTag.PropertyType.chrtpERROR)
      {
        displayName = _UnnamedOwnerEntryPointDisplayName;
      }
      else
      {
        displayName = displayNameProperty.Value.GetstrVal();
      }
      return CreateEntryPoint(ownerOID, templateOID, displayName, setAccessRights);
    }

    /// <summary>
    /// Creates the owner's entry-point folder under the root named by the common objects. Returns
    /// the new folder's OID.
    /// </summary>
    public DS.OID CreateEntryPoint(DS.OID ownerOID, DS.OID templateOID, string displayName, bool setAccessRights)
    {
      // Both reads are done in one batched call: row 0 is the entry-point root from the common
      // objects, and row 1 is the template's default entry-point folder.
      DS.ObjectProperty[][] props1 = _Session.ObjectDataManager.GetProperties(
        new DS.OID[] { JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.CommonObjectsOID, templateOID },
        new DS.TPropertyTag[][] { new DS.TPropertyTag[] { _TagToGetEntryPointRootOID }, new DS.TPropertyTag[] { _TemplateDefaultEntryPointFolderTag } });
      // A missing common-objects row and a missing root property raise different exceptions, so
      // callers can tell them apart.
      if (props1[0] == null)
      {
        throw new DS.ObjectNotExist();
      }
      if (props1[0][0].Value.Discriminator == DS.TPropertyTag.PropertyType.chrtpERROR)
      {
        throw new ApplicationException(_ErrorIfEntryPointRootNotSpecified);
      }

      DS.OID entryPointOID;
      {
        // Without a default folder on the template, an empty folder is created with the given
        // display name and the folder category.
        if (props1[1][0].Value.Discriminator == DS.TPropertyTag.PropertyType.chrtpERROR)
        {
          entryPointOID = _Session.ObjectDataManager.CreateObject(props1[0][0].Value.GetoidVal(), Folder.Attributes.Folders.Tag,
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(displayName, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Folder.Category.OID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
        }
        else
        {
          // The template's default folder is copied under the root, and the first result of the
          // first group is the new entry point. The copy is then renamed, so its display name
          // matches the empty-folder case.
          entryPointOID = _Session.ObjectDataManager.CopyObjects(
            new DS.OID[][] { new DS.OID[]{ props1[1][0].Value.GetoidVal() } }, new DS.OID[]{ props1[0][0].Value.GetoidVal() },  
            new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag })[0][0];

          _Session.ObjectDataManager.SetProperties(entryPointOID,
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(displayName, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
        }
      }
      // When requested, the owner gets all seven listed permissions on the entry point.
      if (setAccessRights)
      {
        ACL acl = new ACL 
        { 
          Modify = PermissionState.Allowed, 
          ChangeOwner = PermissionState.Allowed, 
          CreateChildren = PermissionState.Allowed, 
          Delete = PermissionState.Allowed,
          DeleteChildren = PermissionState.Allowed, 
          Read = PermissionState.Allowed,
          ModifyAccessRights = PermissionState.Allowed
        };

                                                                                                  // The field mask lists the same seven fields that
                                                                                                  // the ACL initializer sets.
                                                                                                  const ACL.Fields ACLFieldFlags = ACL.Fields.Modify |
                                                                                                                                 ACL.Fields.ChangeOwner |
                                                                                                                                 ACL.Fields.CreateChildren |
                                                                                                                                 ACL.Fields.Delete |
                                                                                                                                 ACL.Fields.DeleteChildren |
                                                                                                                                 ACL.Fields.ModifyAccessRights |
                                                                                                                                 ACL.Fields.Read;

        _Session.ObjectDataManager.AccessControlManager.SetACL(entryPointOID, ownerOID, acl, ACLFieldFlags);
      }
      return entryPointOID;
    }

    /// <summary>
    /// Creates a folder under the auxiliary-folder root kept in the service dictionaries. Its
    /// display name is the owner's display name inserted into the AuxilaryFolderFormat resource.
    /// </summary>
    public DS.OID CreateAuxilaryFolder(DS.ObjectProperty displayNameProperty)
    {
      // Only the first property of the result is used. Its error value means the root was never
      // configured, and an exception is thrown before anything is created.
      var auxilaryFolderRoot = _Session.ObjectDataManager.GetProperties(JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
        JalmeZo.ExternalModules.BusinessLogic.Schema.DictionaryOfServiceDictionaries.Attributes.AuxilaryFolderRoot.Tag)[0];
      if (auxilaryFolderRoot.Value.Discriminator == DS.TPropertyTag.PropertyType.chrtpERROR)
      {
        throw new ApplicationException(JalmeZo.ExternalModules.BusinessLogic.Resource.EmployeeManagementEmployeesAuxilaryFoldersRootNotFound);
      }

      string displayName;
      if (displayNameProperty.Value.Discriminator == DS.TPropertyTag.PropertyType.chrtpERROR)
      {
        displayName = _UnnamedOwnerEntryPointDisplayName;
      }
      else
      {
        displayName = displayNameProperty.Value.GetstrVal();
      }
      // The folder receives the formatted display name and the folder category. Its OID is
      // returned to the caller.
      var auxilaryFolder = _Session.ObjectDataManager.CreateObject(auxilaryFolderRoot.Value.GetoidVal(), Folder.Attributes.Folders.Tag,
         Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(string.Format(JalmeZo.ExternalModules.BusinessLogic.Resource.AuxilaryFolderFormat, displayName), 
          Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
         Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Folder.Category.OID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
      return auxilaryFolder;
    }

    /// <summary>
    /// Moves the employee's group membership from currentTemplate to template. currentTemplate must
    /// not be null, because its OID is read first.
    /// </summary>
    public void ValidateRoles(DS.OID employeeOID, TemplateInformation template, TemplateInformation currentTemplate, DS.OID[] optionalRoleOIDs)
    {
      Dictionary<DS.OID, object> groups = null;
      // The employee's groups are loaded only when a current template exists. They drive both
      // which roles are removed and which are skipped on add.
      if (!currentTemplate.OID.IsUnspecified())
      {
        groups = Sets.CreateDictionary(_Session.AccessControlManager.UserManagment.GetUserGroups(employeeOID), OID.EqualityComparer.Instance);
      }
      // The roles to add are the template's roles without the actors dictionary, plus the optional
      // roles the caller selected.
      Dictionary<DS.OID, object> rolesToAdd = Sets.CreateDictionary(template.Roles, OID.EqualityComparer.Instance);
      rolesToAdd.Remove(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
      if (optionalRoleOIDs != null)
      {
        Sets.FillDictionary(rolesToAdd, optionalRoleOIDs);
      }       
      // Candidates for removal are the current roles without the actors dictionary, plus the
      // optional roles of both templates. The roles about to be added are then subtracted, and
      // only groups the employee is actually in are kept.
      Dictionary<DS.OID, object> rolesToRemove = Sets.CreateDictionary(currentTemplate.Roles, OID.EqualityComparer.Instance); 
      rolesToRemove.Remove(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
      Sets.FillDictionary(rolesToRemove, template.OptionalRoles);
      Sets.FillDictionary(rolesToRemove, currentTemplate.OptionalRoles);
      // For example, current roles {A,B}, new roles {B,C}, selected optional {D}, new optional
      // {D,E}, and groups {A,B,E}. The add set is {B,C,D}, the removal set becomes {A,E}, and
      // after subtracting the groups the added roles are {C,D}.
      Sets.SubtractInto(rolesToRemove, rolesToAdd);
      Sets.IntersectInto(rolesToRemove, groups);
      if (rolesToRemove.Count != 0)
      {
        _Session.AccessControlManager.UserManagment.RemoveFromGroups(employeeOID, Sets.GetKeyArray(rolesToRemove));
      }
      // Groups the employee already has are not added again.
      Sets.SubtractInto(rolesToAdd, groups);
      if(rolesToAdd.Count != 0)
      {
        _Session.AccessControlManager.UserManagment.AddToGroups(employeeOID, Sets.GetKeyArray(rolesToAdd));
      }   
    }

    /// <summary>
    /// Unlinks the public folders that were in the old template but are not in the new one and are
    /// currently linked. It deletes the owner-category reference properties of those folders and
    /// their descendants from the template instance.
    /// </summary>
    public void RemovePublicFolderReferences(DS.OID templateInstanceOID, 
                                             DS.OID templateOwnerCategoryOID, 
                                             IList<DS.OID> oldTemplatePublicFolders, 
                                             IList<DS.OID> newTemplatePublicFolders,
                                             Dictionary<DS.OID, object> existentFolders, 
                                             DS.OID folderRoot)
    {
      // For example, old {A,B}, new {B,C} and existent {A,B} leave {A} to unlink.
      Dictionary<DS.OID, object> foldersToLinkRemove = Sets.CreateDictionary(oldTemplatePublicFolders, OID.EqualityComparer.Instance);
      Sets.SubtractInto(foldersToLinkRemove, newTemplatePublicFolders);
      Sets.IntersectInto(foldersToLinkRemove, existentFolders);
      if (foldersToLinkRemove.Count != 0)
      {
        DS.OID[] foldersToLinkRemoveArray = Sets.GetKeyArray(foldersToLinkRemove);
        // The descendants are included only for the unique-name lookup. Only the top-level folders
        // are removed from folderRoot below.
        DS.OID[] childrenOIDs = _Session.ObjectDataManager.GetChildren(foldersToLinkRemoveArray, new DS.TPropertyTag[]{Folder.Attributes.Folders.Tag}, default(DS.TableRestriction), false, true);
        DS.OID[] oidArray = null;
        Arrays.Merge(ref oidArray, foldersToLinkRemoveArray);
        Arrays.Merge(ref oidArray, childrenOIDs);
        DS.ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(oidArray, JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
        var uniqueNames = new List<string>();
        for (int i = 0; i < props.Length; ++i)
        {
          if (props[i] != null && props[i][0].Value.Discriminator != DS.TPropertyTag.PropertyType.chrtpERROR)
          {
            uniqueNames.Add(props[i][0].Value.GetwstrVal());
          }
        }
        if (uniqueNames.Count != 0)
        {
          // The batched form is used with one category and one name list, so row 0 holds the tags.
          // Every valid tag is deleted, whatever its type.
          DS.TPropertyTag[][] tagsArray = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(new DS.OID[] { templateOwnerCategoryOID }, new string[][] { uniqueNames.ToArray() }, true);
          var tags2DeleteList = new List<DS.TPropertyTag>();
          for (int i = 0; i < tagsArray[0].Length; ++i)
          {
            if (PropertyTag.IsValid(tagsArray[0][i]))
            {
              tags2DeleteList.Add(tagsArray[0][i]);
            }
          }
          if (tags2DeleteList.Count != 0)
          {
            _Session.ObjectDataManager.DeleteProperties(new DS.OID[] { templateInstanceOID }, new DS.TPropertyTag[][] { tags2DeleteList.ToArray() });
          }
        }
        // Unlinks the folders from the folder root's Folders property.
        _Session.ObjectDataManager.RemoveChildren(new DS.OID[] { folderRoot }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag } }, new DS.OID[][][] { new DS.OID[][] { foldersToLinkRemoveArray } });
        // The caller's existentFolders is updated so it keeps matching the links under folderRoot.
        Sets.SubtractInto(existentFolders, foldersToLinkRemove);        
      }
    }

    /// <summary>
    /// Links the new template's public folders that are not yet linked under folderRoot and records
    /// them in existentFolders. It appends reference properties for them and their descendants to
    /// propertiesToSet, which the caller must write.
    /// </summary>
    public void AddPublicFolderReferences(DS.OID templateOwnerCategoryOID, 
                                          IList<DS.OID> newTemplatePublicFolders, 
                                          Dictionary <DS.OID, object> existentFolders, 
                                          DS.OID folderRoot,
                                          IList<DS.ObjectProperty> propertiesToSet)
    {
      // Only folders missing from existentFolders are linked. Already linked folders get no new
      // properties here.
      Dictionary<DS.OID, object> foldersToLinkAdd = Sets.CreateDictionary(newTemplatePublicFolders, OID.EqualityComparer.Instance);
      Sets.SubtractInto(foldersToLinkAdd, existentFolders);
      if (foldersToLinkAdd.Count != 0)
      {
        DS.OID[] foldersToLinkAddArray = Sets.GetKeyArray(foldersToLinkAdd);
        // existentFolders is updated right after linking, so a later call with the same folders
        // links nothing.
        _Session.ObjectDataManager.AddChildren(new DS.OID[] { folderRoot }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag } }, new DS.OID[][][] { new DS.OID[][] { foldersToLinkAddArray } });
        foreach(var found in foldersToLinkAdd)
        {
          existentFolders[found.Key] = null;
        }      
        DS.OID[] childrenOIDs = _Session.ObjectDataManager.GetChildren(foldersToLinkAddArray, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false, true);
        DS.OID[] oidArray = new DS.OID[0];
        // Merging passes the OID comparer and starts from an empty array. The props rows below
        // line up with oidArray by index.
        Arrays.Merge(ref oidArray, foldersToLinkAddArray, OID.EqualityComparer.Instance);
        Arrays.Merge(ref oidArray, childrenOIDs, OID.EqualityComparer.Instance);
        DS.ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(oidArray, JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
        var newPublicFolders = new Dictionary<string, DS.OID>();
        for (int i = 0; i < props.Length; ++i)
        {
          if (props[i] != null && props[i][0].Value.Discriminator != DS.TPropertyTag.PropertyType.chrtpERROR)
          {
            newPublicFolders[props[i][0].Value.GetwstrVal()] = oidArray[i];
          }
        }
        // When two folders in the tree share a unique name, the one read last wins in
        // newPublicFolders.
        AddFoldersReferences(templateOwnerCategoryOID, propertiesToSet, newPublicFolders);
      }
    }
    
    /// <summary>
    /// Returns the multivalue OID array, or an empty array when the property holds an error value,
    /// so callers can iterate without a null check.
    /// </summary>
    public static DS.OID[] GetOIDsValue(DS.ObjectProperty property)
    {
      if (property.Value.Discriminator != DS.TPropertyTag.PropertyType.chrtpERROR)    
      {        
        return property.Value.GetMVoidVal();
      }
      return new DS.OID[0];
    }
  }
}
