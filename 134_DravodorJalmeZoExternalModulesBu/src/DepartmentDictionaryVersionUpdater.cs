/*
 * Upgrades the department dictionary folder step by step up to version 6, with the version kept
 * under the Version tag on that folder. Update runs one step per call, picked by the current
 * version, so each call advances one version. Version 2 fills each department's parent and
 * organization through a recursive walk. Version 3 copies department links onto employees, and
 * version 4 runs the version 2 walk again. Version 5 collects every nested department into
 * AllDepartments. Version 6 creates one access group per department and adds the department's
 * employees to it, which relies on the data written by steps 3 and 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using ObjectPropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
    class DepartmentDictionaryVersionUpdater : IVersionUpdaterCallback
    {
        /// <summary>
        /// Set once the version 2 walk has run on this instance, so versions 0 and 1 do not repeat
        /// it when both are met in one upgrade run.
        /// </summary>
        bool _Converted = false;

        public void Update(IVersionUpdaterContext versionUpdater)
        {
            // Versions 0 and 1 share one step; version 6 or higher matches no case and does
            // nothing.
            switch (versionUpdater.CurrentVersion)
            {
                case 0:
                case 1:
                    // вызывать только один раз
                    if (_Converted) return; _UpgradeTo2(versionUpdater); _Converted = true;
                    break;
                case 2: _UpgradeTo3(versionUpdater); break;
                case 3: _UpgradeTo4(versionUpdater); break;
                case 4: _UpgradeTo5(versionUpdater); break;
                case 5: _UpgradeTo6(versionUpdater); break;
            }
        }

        private void _UpgradeTo6(IVersionUpdaterContext versionUpdater)
        {
            TraceSources.Main.Instance.TraceInformation("Upgrading departments to version 6...");

            var session = versionUpdater.Session;


            var departments = session.ObjectDataManager.GetChildren(new[] { DepartmentDictionary.Folder.OID },
                                           new[] { DepartmentDictionary.Attributes.AllDepartments.Tag }, default(DS.TableRestriction));
            if (departments != null && departments.Length > 0)
            {
                // Existing group names are compared case-insensitively under the current culture,
                // and each group created below is added, so a later department cannot reuse a name
                // made earlier in this loop.
                var keys = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                string[] groupNames = session.AccessControlManager.GroupManagment.GroupNames;
                Dravodor.TemplateLibrary.Sets.FillDictionary(keys, groupNames);

                // The properties come back in the same order as departments, so props[id] belongs
                // to departments[id].
                var props = session.ObjectDataManager.GetProperties(departments, new [] { Department.Attributes.LinkedGroup.Tag });
                for (int id = 0; id < departments.Length; id++)
                {
                    var departmentProps = props[id];
                    // A department is processed only when the returned property does not carry the
                    // LinkedGroup tag, so one that already has a linked group is skipped and a
                    // rerun does not create a second group.
                    if (departmentProps != null && !departmentProps[0].PropertyTag.IsEquals(Department.Attributes.LinkedGroup.Tag))
                    {
                        string departmentName = session.ObjectDataManager.GetObjectDisplayName(departments[id]);
                        // The group name comes from the Resource.GroupName format with the
                        // department's display name.
                        string groupName = string.Format(Resource.GroupName, departmentName);
                        if (keys.ContainsKey(groupName))
                        {
                            // такая группа существует!!!
                            groupName += " " + departments[id].ToStringRepresentation();
                            if (keys.ContainsKey(groupName))
                                throw new ApplicationException(string.Format("Cannot create group with name '{0}', group exists", groupName));
                        }
                        var groupOid = session.AccessControlManager.GroupManagment.Create(groupName, "");
                        keys[groupName] = null;

                        // The new group gets DenyRemove set to true.
                        versionUpdater.Session.ObjectDataManager.SetProperties(groupOid, 
                            new[] {ObjectPropertyBuilder.Create(true, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes.DenyRemove.Tag)});


                        // Linking the group before the employee query means a failure below still
                        // leaves the group attached, and a rerun then skips this department.
                        session.ObjectDataManager.AddChild(departments[id], Department.Attributes.LinkedGroup.Tag, groupOid);

                        // This selects every user in the user dictionary whose Department
                        // attribute equals this department, which is the value step 3 wrote.
                        var restrPart = new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag, departments[id], DS.relopEQ.ConstVal);
                        var restriction = new TableRestrictionHelper(DS.resAND.ConstVal, new[] {restrPart});
                        
                        var oids = versionUpdater.Session.ObjectDataManager.GetChildren(new[]{HumanResources.UserDictionary.OID}, 
                            new [] {Folder.Attributes.Documents.Tag}, restriction);
                        if (oids != null && oids.Length > 0)
                        {
                            // Members are added only when at least one employee matches; an empty
                            // department still gets its group.
                            session.AccessControlManager.GroupManagment.AddActors(groupOid, oids);
                        }
                    }
                }
            }
            TraceSources.Main.Instance.TraceInformation("Upgrading departments to version 6 complete.");
        }

        private void _UpgradeTo5(IVersionUpdaterContext versionUpdater)
        {
            TraceSources.Main.Instance.TraceInformation("Upgrading departments to version 5...");

            // oneLevelOnly is false, so nested departments are read too; all of them are then added
            // to AllDepartments.
            var allDepartments = versionUpdater.Session.ObjectDataManager.GetChildren(new[] { DepartmentDictionary.Folder.OID },
                                           new[] { DepartmentDictionary.Attributes.Departments.Tag }, default(DS.TableRestriction), false);
            // With no departments there is nothing to add, and the final trace message is not
            // written.
            if (allDepartments == null || allDepartments.Length == 0)
                return;

            // Nested and top-level departments all land in the flat AllDepartments list, which
            // step 6 then reads without recursion.
            versionUpdater.Session.ObjectDataManager.AddChildren(DepartmentDictionary.Folder.OID, 
                DepartmentDictionary.Attributes.AllDepartments.Tag, allDepartments);

            TraceSources.Main.Instance.TraceInformation("Upgrading departments to version 5 complete.");
        }


        private void _UpgradeTo4(IVersionUpdaterContext versionUpdater)
        {
            // Делаем преобразования 
            _UpgradeTo2(versionUpdater);
        }

        private void _UpgradeTo3(IVersionUpdaterContext versionUpdater)
        {
            TraceSources.Main.Instance.TraceInformation(Resource.StartConvertingAsociatedUsers);

            // Reads every department under the folder, nested ones included, then copies each one's
            // LinkedEmployee back into that employee's Department attribute.
            var roots = versionUpdater.Session.ObjectDataManager.GetChildren(new[] {Schema.DepartmentDictionary.Folder.OID},
                                           new[] { Schema.DepartmentDictionary.Attributes.Departments.Tag }, default(DS.TableRestriction), false);
            // No departments means no employees to update; the closing trace message is then
            // skipped.
            if (roots == null || roots.Length == 0)
                return;

            var props = versionUpdater.Session.ObjectDataManager.GetProperties(roots, new[] {Department.Attributes.LinkedEmployee.Tag});

            // The holder gathers property changes per employee, and SetProperties writes them in
            // one go before the using block disposes it.
            using (var helper = new ApplicationServer.Utilities.ObjectPropertiesHolder(versionUpdater.Session))
            {
                for (int i = 0; i < props.Length; i++)
                {
                    // Rows whose returned tag type differs from LinkedEmployee, such as
                    // departments with no linked employee, are skipped.
                    if (props[i] != null && props[i][0].PropertyTag.Type == Department.Attributes.LinkedEmployee.Tag.Type)
                    {
                        var oid = props[i][0].Value.GetoidVal();
                        helper.AddProperties(oid, 
                                            new [] {ObjectPropertyBuilder.Create(roots[i], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag)});
                    }
                }
                helper.SetProperties();
            }


            TraceSources.Main.Instance.TraceInformation(Resource.FinishConvertingAsociatedUsers);
        }

        private void _UpgradeTo2(IVersionUpdaterContext versionUpdater)
        {
            // Visited OIDs are keyed with the OID comparer, so an OID reached twice is handled
            // only once and a cycle cannot recurse forever.
            var processedOIDs = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            _UpgradeDepartment(versionUpdater.Session, DepartmentDictionary.Folder.OID, processedOIDs);
        }

        /// <summary>
        /// Each level's children are written in one SetProperties call before recursion goes
        /// deeper. For folder F holding A, and A holding B, A gets Department = A because its
        /// source is the folder, and B gets Department = A, its parent.
        /// </summary>
        private void _UpgradeDepartment(ApplicationServer.ISession serverSessionHolder, OID sourceOID,
                                            Dictionary<OID, object> processedOIDs)
        {
            if (processedOIDs.ContainsKey(sourceOID))
                return;

            processedOIDs[sourceOID] = null;

            var departments = serverSessionHolder.ObjectDataManager.GetChildren(sourceOID, Department.Attributes.Departments.Tag);

            // Leaves have no children and end the recursion here.
            if (departments == null || departments.Length == 0)
                return;

            var departmentParentsAndOrgs = new List<ObjectProperty[]>();
            for (var i = 0; i < departments.Length; i++)
            {
                var properties = new ApplicationServer.Utilities.ObjectPropertyList();

                properties.Add(ObjectPropertyBuilder.Create(
                               (sourceOID.IsEquals(DepartmentDictionary.Folder.OID) ? departments[i] : sourceOID), 
                                    Department.Attributes.Department.Tag));

                // определяем значение organization
                // для этого поднимаемся по иерархии пока не дойдем до отдела с организацией
                OID organizationOID = BusinessLogic2.DepartmentDataUpdater.CalculateOrganization(
                                                            serverSessionHolder.ObjectDataManager, departments[i]);

                // When no organization is found up the hierarchy, the Organization property is
                // left unwritten.
                if (!organizationOID.IsEmptyOrUnspecified())
                {
                    // значение организации определено представим его в записи отдела
                    properties.Add(ObjectPropertyBuilder.Create(organizationOID, Department.Attributes.Organization.Tag));
                }

                departmentParentsAndOrgs.Add(properties.ToArray());
            }

            // проставляем значения parent-свойства и organization у всех подотделов
            serverSessionHolder.ObjectDataManager.SetProperties(departments, departmentParentsAndOrgs.ToArray());

            // переходим к обработке подпапок
            for (var i = 0; i < departments.Length; i++)
                _UpgradeDepartment(serverSessionHolder, departments[i], processedOIDs);
        }


        public OID ObjectOIDWithVersion
        {
            // The version number is read from and written to the department dictionary folder.
            get { return DepartmentDictionary.Folder.OID; }
        }

        public int FinalVersion
        {
            // Must match the last step in Update: version 5 upgrades to 6.
            get { return 6; }
        }

        public DS.TPropertyTag VersionTag
        {
            get { return ApplicationServer.VersionControl.Schema.PropertyTags.Version; }
        }

        public DS.TPropertyTag VersionOldTag
        {
            get { return default(DS.TPropertyTag); }
        }
    }
}
