/*
 * Deploys the organization-entities module into the object store in two public steps that share
 * the managers taken from one session holder. DeployScheme imports embedded XML schema,
 * virtual-dictionary categories and two user views with their localized resources. It then adjusts
 * access control on the extended users view and runs a data fix that gives an Active state to
 * employees that have none, guarded by a marker property so it runs to completion once.
 * DeployObjects drives a single data validator through several add-then-Validate passes to create
 * the service dictionaries, employee states and genders. Between those passes it binds category
 * attributes to their dictionaries, moves existing state objects to fixed OIDs and imports
 * virtual-dictionary and template objects.
 */
using System;
using System.Collections.Generic;

using System.Reflection;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities
{
	/// <summary>
	/// Holds no state beyond the session holder and the managers read from it in the constructor,
	/// so DeployScheme and DeployObjects can be called on one instance without resetting anything.
	/// </summary>
	internal class Deployer
	{
      /// <summary>
      /// Source of every manager used here; DeployScheme and its helpers reach the object data
      /// manager through this field, while DeployObjects uses the cached _ObjectDataManager.
      /// </summary>
      SessionHolder _SSH;
      IObjectDataManager _ObjectDataManager;
      /// <summary>
      /// Used only by _SetDictionaryOIDToAttributes to read and change attribute descriptions.
      /// </summary>
      ApplicationServer.ObjectDataManagment.Categories.IManager _CategoryManager;
      ApplicationServer.ObjectDataManagment.Categories.IDeployer _CategoryDeployer;
      /// <summary>
      /// Reads the object data manager, category manager and category deployer from the holder once
      /// and keeps them in fields.
      /// </summary>
      public Deployer(SessionHolder serverSessionHolder)
      {

         _SSH = serverSessionHolder;
         _ObjectDataManager = _SSH.ObjectDataManager;
         _CategoryManager = _SSH.CategoryManager;
         _CategoryDeployer = _SSH.CategoryDeployer;
      }

      /// <summary>
      /// Opens the named manifest resource of this assembly and, when resourcesFileName is not
      /// null, a resource manager over the named resource set in the same assembly. isCategories
      /// chooses the target: true sends the stream to the categories deployer's Import, false to
      /// the XML object deployer's LocalizableImport. Both the stream and the resource manager are
      /// disposed when the import returns or throws.
      /// </summary>
      void _ImportXMLData(string xmlFileName, string resourcesFileName, bool isCategories)
      {
         // A null resourcesFileName yields a null resourceManager; a using statement over null is
         // legal in C# and simply skips Dispose at the end.
         using (var xmlStream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFileName)))            
         using (var resourceManager = resourcesFileName == null ? null : new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager(resourcesFileName, Assembly.GetExecutingAssembly()))
         {
            // The same stream and resource manager go to either importer, so the XML must be in
            // the format that the chosen importer expects.
            if (isCategories)
               _SSH.ObjectDataManager.CategoriesManager.Deployer.Import(xmlStream, resourceManager, false);
            else
               _SSH.ObjectDataManager.XmlObjectDeployer.LocalizableImport(xmlStream, resourceManager);
         }
      }

      /// <summary>
      /// Runs four imports in a fixed order, the two category imports first and the two view-object
      /// imports after them, then the access-control step and the employee status fix. An exception
      /// from any import ends the method before the later steps run.
      /// </summary>
      public void DeployScheme()
      {
         //Import of classes
         _ImportXMLData(
         "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Schema.xml",
          "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Schema",
          true);

         // Import of virtual dictionary categories
         _ImportXMLData(
         "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.EmployeesVirtualDictionaryCategories.xml",
          "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.EmployeesVirtualDictionary",
          true);         

         // Importing Users view  
         _ImportXMLData(
         "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Objects.Users view.xml",
          "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Objects.Users view",
          false);

         
         // Importing Users view (extended) 
         _ImportXMLData(
         "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Objects.Users view (extended).xml",
          "Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Objects.Users view (extended)",
          false);

         // adding accessrights
         DS.OID UserViewExtendedOID = ApplicationServer.Converters.OID.FromString("000000048FA7C1E11E564FCA97304C93DEA70E3F");
         // The access-control step is skipped entirely when this view object is not present in the
         // store.
         if (_SSH.ObjectDataManager.GetExistance(UserViewExtendedOID))
         {
            // Only the ACL of the actors dictionary on this view is read, so ACLs[0] is that
            // actor's entry. A null or empty result skips the rights change below, and
            // _FixEmptyEmployeeStatus is still called on this run.
            var ACLs = _SSH.ObjectDataManager.AccessControlManager.GetEffectiveACLs(UserViewExtendedOID, new DS.OID[] { ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID });
            if (ACLs != null && ACLs.Length > 0)
            {
            // Because && short-circuits, ChangeInheritance with Reset runs only when the actors
            // dictionary has Read allowed on the view and the view currently inherits its ACL;
            // RemoveActor then runs only if ChangeInheritance returns true.
            if (ACLs[0].Read == PermissionState.Allowed && _SSH.ObjectDataManager.AccessControlManager.GetInheritance(UserViewExtendedOID) &&
               _SSH.ObjectDataManager.AccessControlManager.ChangeInheritance(UserViewExtendedOID,    InheritanceModificationFlags.Reset      ))
            {
               // An exception from RemoveActor does not leave DeployScheme, so the status fix
               // below still runs.
               try
               {
                  _SSH.ObjectDataManager.AccessControlManager.RemoveActor(UserViewExtendedOID,  ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
               }
               catch (Exception)
               {
               }
            }
            }
         } // UserViewExtendedOID 
         // Called whether or not the access-control branch ran.
         _FixEmptyEmployeeStatus();
      }


      /// <summary>
      /// Queries the actors dictionary for employees that have no State value, sets State to Active
      /// on them in batches, and then writes a marker property on the user dictionary. Every
      /// exception is caught and logged as a warning, so DeployScheme never fails here; the marker
      /// is written last, so an interrupted run leaves it unset and the fix is attempted again on
      /// the next call.
      /// </summary>
      void _FixEmptyEmployeeStatus()
      {
         try
         {
            // Tag of the marker property; finding it on the user dictionary means an earlier run
            // completed.
            DS.TPropertyTag propertyTag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x80440003);
            // Проверяем, обнавлялся ли уже скрипт
            var employeeDictOfStatusesPropertyValues = _SSH.ObjectDataManager.GetProperties(UserDictionary.OID, new DS.TPropertyTag[] { propertyTag });
               // A null answer from GetProperties ends the fix without changing employees and
               // without writing the marker.
               if (employeeDictOfStatusesPropertyValues == null)
                  return;
            // The first returned property is compared by tag, so only a value that carries the
            // marker tag itself counts as already done.
            if (employeeDictOfStatusesPropertyValues.Length > 0 && DS.TPropertyTagExtensions.IsEquals(employeeDictOfStatusesPropertyValues[0].PropertyTag, propertyTag))
               return;

            // Restriction over the employee State attribute's existence; the two wrappers below
            // negate it, so it matches objects with no State value.
            var existEmployeeStatusHelper = new ApplicationServer.Converters.Restrictions.ExistRestrictionHelper(Schema.Employee.Attributes.State.Tag);
            var employeeStatusTableHelper = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(8, existEmployeeStatusHelper);
            var notEmployeeStatusHelper = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resNOT.ConstVal, employeeStatusTableHelper);


            // Matches objects whose category OID equals the Employee category.
            var employeeCategoryHelper = new ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Schema.Employee.Category.OID, DS.relopEQ.ConstVal);
            var employeeCategoryTableHelper = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(4, employeeCategoryHelper);
            // AND of the category match and the negated State existence: employees without a
            // state.
            var restrictionTableHelper = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, employeeCategoryTableHelper, notEmployeeStatusHelper);
            // Children of the actors dictionary under the UserContainer tag that pass the
            // restriction; these are the employees to fix.
            var transferEmployeeStatusProperty = _SSH.ObjectDataManager.GetChildren(new DS.OID[] { ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
                                          new DS.TPropertyTag[] { ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer },
                                          (DS.TableRestriction)restrictionTableHelper);

            if (transferEmployeeStatusProperty != null && transferEmployeeStatusProperty.Length > 0)
            {
               // Batches are flushed once they exceed 50, so each holds 51 OIDs. With 120
               // employees the loop flushes 51 and 51, and the last 18 go out after the loop.
               List<DS.OID> tasks = new List<DS.OID>();
               foreach (var employee in transferEmployeeStatusProperty)
               {
                  tasks.Add(employee);
                  if (tasks.Count > 50)
                  {
                     _FixEmptyStatus(tasks.ToArray());
                     tasks.Clear();
                  }
               }
               // Sends the remainder that did not reach a full batch.
               if (tasks.Count > 0)
                  _FixEmptyStatus(tasks.ToArray());
            }

            // The marker is written even when the query found no employees, so later runs skip the
            // query.
            DS.ObjectProperty transferEmployeesStatusPropertyValue = ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(1, propertyTag);
            _SSH.ObjectDataManager.SetProperties(UserDictionary.OID, new DS.ObjectProperty[] { transferEmployeesStatusPropertyValue });

         }
         catch (Exception ex)
         {
            // Logged as a warning only; when the exception comes before SetProperties above, the
            // marker stays unset.
            TraceSources.Main.Instance.TraceWarning("_FixEmptyEmployeeStatus failed: {0}", ex.ToString());
         }
      } // _FixEmptyEmployeeStatus


      /// <summary>
      /// Builds one property array per employee, each holding a single State property set to the
      /// Active state OID, and passes OIDs and arrays together to SetProperties, so array i belongs
      /// to employees[i]. Null or empty input returns without calling the store.
      /// </summary>
      void _FixEmptyStatus(DS.OID[] employees)
      {
         if (employees == null || employees.Length == 0) 
            return;
         List<DS.ObjectProperty[]> propertyValue = new List<DS.ObjectProperty[]>();
         // One entry per employee keeps the two arrays the same length and order.
         for (int i = 0; i < employees.Length; i++)
         {
            propertyValue.Add(new DS.ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Schema.EmployeeState.States.Active.OID, Schema.Employee.Attributes.State.Tag) });
         }
         _SSH.ObjectDataManager.SetProperties(employees, propertyValue.ToArray());
         TraceSources.Main.Instance.TraceInformation("_FixEmptyStatus for {0} employees done", employees.Length);
      }

      /// <summary>
      /// Uses a single validator for every pass: each group of objects is added and then Validate
      /// is called before the next group is added. Category matching is set to Equality and
      /// property validation to Always before anything is queued, and the validator is disposed
      /// when the method ends or throws.
      /// </summary>
      public void DeployObjects()
      {
         using (var validator = _ObjectDataManager.CreateDataValidator())
         {
            validator.CategoryValidationMode = CategoryValidationMode.Equality;
            validator.PropertiesValidationMode = PropertiesValidationMode.Always;

            IXmlObjectDeployer catDeployer = _ObjectDataManager.XmlObjectDeployer;

            // The four arrays from here to additionalProperties are parallel, so index i across
            // all of them describes one dictionary; they must keep the same length and order. For
            // example, index 5 pairs the document types dictionary with its category, the
            // DocumentTypes name and an Empty tag.
            DS.OID[] dictionaryOIDs = {Schema.Objects.EmployeeStateDictionaryOID,
                                       Schema.Objects.EmployeePositionDictionaryOID,
                                       Schema.Objects.EmployeeTemplateDictionaryOID,
                                       Schema.DepartmentDictionary.Folder.OID,
                                       Schema.Objects.DepartmentTemplateDictionaryOID,
                                       Schema.Objects.DocumentTypesDictionaryOID,
                                       Schema.GenderDictionary.Object.OID
                                       };

            DS.OID[] parentOIDs = {Schema.EmployeeStateDictionary.Category.OID,
                                    Schema.EmployeePositionDictionary.Category.OID,
                                    Schema.EmployeeTemplateDictionary.Category.OID,
                                    Schema.DepartmentDictionary.Category.OID,
                                    Schema.DepartmentTemplateDictionary.Category.OID,
                                    Schema.DocumentTypeDictionary.Category.OID,
                                    Schema.GenderDictionary.Category.OID
                                    };
            String[] names = {Resource.EmployeeStateDictionaryName,
                              Resource.EmployeePositionDictionaryName,
                              Resource.EmployeeTemplateDictionaryName,
                              Resource.DepartmentDictionaryName,
                              Resource.DepartmentTemplateDictionaryName,
                              Resource.DocumentTypes,
                              Resource.GenderDictionaryName
 				};

            // An Empty tag means that dictionary is created but not referenced by a property on
            // the service dictionaries object; here that applies to document types and genders.
            DS.TPropertyTag[] additionalProperties = {Schema.PropertyTags.EmployeeStateDictionary,
                                                      Schema.PropertyTags.EmployeePositionDictionary,
                                                      Schema.PropertyTags.EmployeeTemplateDictionary,
                                                      Schema.PropertyTags.DepartmentDictionary,
                                                      Schema.PropertyTags.DepartmentTemplateDictionary,
                                                      ApplicationServer.Converters.PropertyTag.Empty,
                                                      ApplicationServer.Converters.PropertyTag.Empty
 };


            // Collects a reference property for each dictionary that has a non-empty tag, five of
            // the seven; these become properties of the service dictionaries object in the second
            // pass.
            List<DS.ObjectProperty> dictionaryServicePropertyValues = new List<DS.ObjectProperty>(dictionaryOIDs.Length);

            for (int i = 0; i < dictionaryOIDs.Length; i++)
            {
               // Queues each dictionary under the service dictionaries object with the matching
               // entry of parentOIDs and its localized display name.
               validator.AddValidatableObjects(new ObjectData(ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
                                                              ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
                                                              dictionaryOIDs[i],
                                                              parentOIDs[i],
                                                              new DS.ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(names[i], ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) }));
               // For a non-empty tag, the property value is the dictionary's own OID, so the
               // service dictionaries object points at each dictionary by tag.
               if (!ApplicationServer.Converters.PropertyTag.IsEmpty(additionalProperties[i]))
                  dictionaryServicePropertyValues.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(dictionaryOIDs[i], additionalProperties[i]));
            }

            // First pass: the seven dictionaries are validated before the object that refers to
            // them is queued.
            validator.Validate();

            // Second pass: the service dictionaries object under the root, carrying the reference
            // properties collected above, and a document types filter inside the document type
            // dictionary with its localized name.
            validator.AddValidatableObjects(new ObjectData(ApplicationServer.ObjectDataManagment.Schema.Objects.RootObjectOID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy, ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID, Schema.DictionaryOfServiceDictionaries.Category.OID,
                  dictionaryServicePropertyValues.ToArray()),
            new ObjectData(Schema.DocumentTypeDictionary.Object.OID, ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterContainer, Schema.Objects.DocumentTypesDictionaryFilterOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.Categories.CategoryVirtualContainerFilterOID,
                                         new DS.ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Resource.DocumentTypesFilterName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) }));

            validator.Validate();

			#region AuxilaryFolderRoot
            // Дополнительная папка корневая в сервисном объекте
            try
            {
               // Reads AuxilaryFolderRoot from the service dictionaries object and sets it to the
               // users' auxiliary folders storage only when the returned tag does not match. An
               // exception from this block is logged as an error and deployment continues; this
               // includes indexing [0] of a null result, which throws in C#.
               if (!ApplicationServer.Converters.PropertyTag.Equals(_ObjectDataManager.GetProperties(ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID, 
                                                                    new DS.TPropertyTag[] { Schema.PropertyTags.AuxilaryFolderRoot })[0].PropertyTag, 
                                                                    Schema.PropertyTags.AuxilaryFolderRoot))
               {
                  DS.ObjectProperty auxilaryFolderRootProperty = ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(ApplicationServer.ObjectDataManagment.Schema.Objects.UsersAuxilaryFoldersStorageOID, Schema.PropertyTags.AuxilaryFolderRoot);
                  _ObjectDataManager.SetProperties(ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID, new DS.ObjectProperty[] { auxilaryFolderRootProperty });

                  TraceSources.Main.Instance.TraceInformation("Auxilary folders root in Service dictionary validated");
               }

            }
            catch(Exception ex)
            {
               // Logged only; the steps after this region still run.
               TraceSources.Main.Instance.TraceError("Unable to set Auxilary folders root in Service dictionary:{0}", ex.ToString());
            }
            #endregion
            //Установка OID-ов справочников на атрибуты категорий
            _SetDictionaryOIDToAttributes(
                  new DS.OID[] { Schema.Human.Attributes.Gender.OID,
                                 Schema.Employee.Attributes.Position.OID,
                                 Schema.Employee.Attributes.State.OID,
                                 Schema.Employee.Attributes.Department.OID,
                                 Schema.Employee.Attributes.Template.OID,
                                 Schema.EmployeeTemplateDictionary.Attributes.DefaultTemplate.OID,
                                 Schema.Department.Attributes.Template.OID,
                                 Schema.DepartmentTemplateDictionary.Attributes.DefaultTemplate.OID,
                                 Schema.DictionaryOfServiceDictionaries.Attributes.EmployeeStateDictionary.OID,
                                 Schema.DictionaryOfServiceDictionaries.Attributes.EmployeePositionDictionary.OID,
                                 Schema.DictionaryOfServiceDictionaries.Attributes.EmployeeTemplateDictionary.OID,
                                 Schema.DictionaryOfServiceDictionaries.Attributes.DepartmentDictionary.OID,
                                 Schema.DictionaryOfServiceDictionaries.Attributes.DepartmentTemplateDictionary.OID,
                                 Schema.DictionaryOfServiceDictionaries.Attributes.AuxilaryFolderRoot.OID
                                 },
                  new DS.OID[] { Schema.GenderDictionary.Object.OID,
                                 Schema.Objects.EmployeePositionDictionaryOID,
                                 Schema.Objects.EmployeeStateDictionaryOID,
                                 Schema.DepartmentDictionary.Folder.OID,
                                 Schema.Objects.EmployeeTemplateDictionaryOID,
                                 Schema.Objects.EmployeeTemplateDictionaryOID,
                                 Schema.Objects.DepartmentTemplateDictionaryOID,
                                 Schema.Objects.DepartmentTemplateDictionaryOID,
                                 ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
                                 ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
                                 ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
                                 ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
                                 ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
                                 ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID });

            //Удаление объектов статуса Перемещение если таковые есть
            if (_ObjectDataManager.GetExistance(Schema.EmployeeState.States.Moved.OID))
               _ObjectDataManager.DeleteObjects(new DS.OID[] { Schema.EmployeeState.States.Moved.OID, Schema.EmployeeState.States.OnBusinessTrip.OID, Schema.EmployeeState.States.OnLeave.OID, Schema.EmployeeState.States.Sick.OID });


            // The three arrays from here to employeeStatusDisplayName are parallel: the fixed OID,
            // the unique name and the localized display name of the Absent, Active and Fired
            // states.
            DS.OID[] employeeStatusOIDs = { Schema.EmployeeState.States.Absent.OID, Schema.EmployeeState.States.Active.OID, Schema.EmployeeState.States.Fired.OID };
            string[] employeeStatusUniqueNames = { "Absent", "Active", "Fired" };

            string[] employeeStatusDisplayName = { Resource.EmployeeStateAbsent, Resource.EmployeeStateActive, Resource.EmployeeStateFired };
            //Получение OID-ов объектов статусов сотрудников
            ApplicationServer.Converters.Restrictions.TableRestrictionHelper employeeStatusRestrictionHelper =
               new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resOR.ConstVal, employeeStatusUniqueNames.Length);

            // OR of one UniqueName equality per name, so the query matches any of the three
            // states.
            for (int index = 0; index < employeeStatusUniqueNames.Length; index++)
               employeeStatusRestrictionHelper.Add(new ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, employeeStatusUniqueNames[index], DS.relopEQ.ConstVal));

            // State objects already present in the state dictionary whose unique name is Absent,
            // Active or Fired.
            DS.OID[] employeeStatus = _ObjectDataManager.GetChildren(new DS.OID[] { Schema.Objects.EmployeeStateDictionaryOID },
                                                      new DS.TPropertyTag[] { Schema.Folder.Attributes.Documents.Tag },
                                                      employeeStatusRestrictionHelper.GetTableRestriction());

            if (employeeStatus.Length > 0)
            {
               // Set of the fixed state OIDs; objects already stored under one of them need no
               // change.
               Dictionary<DS.OID, Object> knownStatusOIDs = Sets.CreateDictionary(employeeStatusOIDs, ApplicationServer.Converters.OID.EqualityComparer.Instance);
               // Maps each unique name to its fixed OID, e.g. "Fired" to the Fired state OID.
               Dictionary<string, DS.OID> newEmployeeStatus = Sets.CreateDictionary(employeeStatusUniqueNames, employeeStatusOIDs);
               List<DS.OID> temp = new List<DS.OID>();
               for (int i = 0; i < employeeStatus.Length; i++)
               {
                  // Only state objects stored under some other OID are collected for moving.
                  if (!knownStatusOIDs.ContainsKey(employeeStatus[i]))
                  {
                     temp.Add(employeeStatus[i]);
                  }
               }
               if (temp.Count != 0)
               {
                  // Unique names of the collected objects, read in the order of temp, so row i
                  // belongs to temp[i].
                  DS.ObjectProperty[][] uniqueNameProperties = _ObjectDataManager.GetProperties(temp.ToArray(),
                                                                          new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });
                  Dictionary<DS.OID, DS.OID> oidReplacements = new Dictionary<DS.OID, DS.OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                  for (int i = 0; i < uniqueNameProperties.Length; i++)
                  {
                     // Looks up the fixed OID by the object's unique name; e.g. an object named
                     // "Active" under a different OID maps to the Active state OID. The query
                     // above only returns the three known names, so the lookup finds a key.
                     DS.OID newEmployeeStatusOID = newEmployeeStatus[uniqueNameProperties[i][0].Value.GetwstrVal()];
                     oidReplacements[temp[i]] = newEmployeeStatusOID;
                  }
                  // ChangeOIDs receives the old OIDs and their fixed replacements, both taken from
                  // oidReplacements.
                  DS.OID[] oldOIDs = Sets.GetKeyArray(oidReplacements);
                  _ObjectDataManager.ChangeOIDs(oldOIDs,
                                                 Sets.GetValueArray(oidReplacements));
               }
            }

            // Добавление объектов статуса сотрудника
            for (int index = 0; index < employeeStatusOIDs.Length; index++)
               validator.AddValidatableObjects(new ObjectData(Schema.Objects.EmployeeStateDictionaryOID, Schema.Folder.Attributes.Documents.Tag, employeeStatusOIDs[index], Schema.EmployeeState.Category.OID,
                                                              new DS.ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(employeeStatusDisplayName[index], ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                                                               ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(employeeStatusUniqueNames[index],  ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName)
                           }));
            // Queues the three states at their fixed OIDs with display and unique names; after the
            // move above, existing states already sit at these OIDs.
            validator.Validate();

            // Модификация объектов пола
            validator.AddValidatableObjects(new ObjectData(Schema.GenderDictionary.Object.OID, Schema.GenderDictionary.Attributes.Genders.Tag, Schema.Gender.Male.OID, Schema.Gender.Category.OID,
                                                              new DS.ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Resource.Male, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) }), 
                                            new ObjectData(Schema.GenderDictionary.Object.OID, Schema.GenderDictionary.Attributes.Genders.Tag, Schema.Gender.Female.OID, Schema.Gender.Category.OID,
                                                              new DS.ObjectProperty[] { ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Resource.Female, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) }));
            // Separate pass for the Male and Female objects in the gender dictionary with
            // localized display names.
            validator.Validate();

            // Создание виртуальных справочников
            using (var stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.EmployeesVirtualDictionaryObjects.xml")))
            using (var resourceManager = new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.EmployeesVirtualDictionary", typeof(Deployer).Assembly))
            {
               // Imports the virtual dictionary objects with the same resource set that
               // DeployScheme uses for the virtual-dictionary categories.
               catDeployer.LocalizableImport(stream, resourceManager);
            } // using

            // Создание объектов "Департамент" и "Сотрудник
            using (var stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Templates.Department.Objects.xml")))
            using (var resourceManager = new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Templates.Resources", typeof(Deployer).Assembly))
            {
               // Department template objects; they share the Templates.Resources resource set with
               // the employee import below.
               catDeployer.LocalizableImport(stream, resourceManager);
            } // using

            using (var stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Templates.Employee.Objects.xml")))
            using (var resourceManager = new Dravodor.JalmeZo.ApplicationServer.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities.Templates.Resources", typeof(Deployer).Assembly))
            {
               // Employee template objects, imported last inside the validator's scope.
               catDeployer.LocalizableImport(stream, resourceManager);
            } // using
            
         } // validator
      } // DeployObjects

      /// <summary>
      /// Returns the category OID at index 0, the display name at index 1 and the additional
      /// properties copied from index 2 on. For example, one additional property gives an array of
      /// length 3 with that property at index 2.
      /// </summary>
      private DS.ObjectProperty[] _CreateProperties(string name, DS.OID categoryOID, params DS.ObjectProperty[] additionalProperties)
      {
         DS.ObjectProperty[] result = new DS.ObjectProperty[2 + additionalProperties.Length];

         result[0] = ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(categoryOID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
         result[1] = ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(name, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);

         if (additionalProperties.Length > 0)
            Array.Copy(additionalProperties, 0, result, 2, additionalProperties.Length);

         return result;
      }
      /// <summary>
      /// Supplies the unique name as the single additional property, so it lands at index 2.
      /// </summary>
      private DS.ObjectProperty[] _CreateProperties(string uniqueName, string name, DS.OID categoryOID)
      {
         return _CreateProperties(name, categoryOID, ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(uniqueName, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName));
      }

      /// <summary>
      /// Binds attributeOIDs[i] to dictionaryOIDs[i], so both arrays must have the same length and
      /// order. Descriptions are read with DictionaryOID, ContainedCategoryOID and
      /// ParentCategoryOID, and the loop indexes them by the same i in request order. Each changed
      /// attribute is written back with the same three fields, so the two fields it does not change
      /// keep the values just read.
      /// </summary>
      private void _SetDictionaryOIDToAttributes(DS.OID[] attributeOIDs, DS.OID[] dictionaryOIDs)
      {
         ApplicationServer.ObjectDataManagment.Categories.AttributeDescription[] attributeDescrs = _CategoryManager.GetAttributeDescriptions(attributeOIDs, ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.DictionaryOID
                                                                                                                    | ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.ContainedCategoryOID
                                                                                                                    | ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.ParentCategoryOID);

         for (int i = 0; i < attributeOIDs.Length; i++)
         {
            // Attributes already bound to the expected dictionary are left untouched, so repeated
            // deployments change only those that differ.
            if (!ApplicationServer.Converters.OID.Equals(attributeDescrs[i].DictionaryOID, dictionaryOIDs[i]))
            {
               attributeDescrs[i].DictionaryOID = dictionaryOIDs[i];
               _CategoryManager.ChangeAttribute(attributeDescrs[i], ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.DictionaryOID
                                                                  | ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.ContainedCategoryOID
                                                                  | ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.ParentCategoryOID);
            }
         }
      }
	}
}
