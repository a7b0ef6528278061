/*
 * Keeps one access-control group paired with each department by reacting to object container
 * notifications. When a department is created in the Departments or AllDepartments container, it
 * creates a group named from the Resources.GroupName format, marks it DenyRemove and links it
 * through LinkedGroup. When a group is removed from a LinkedGroup container and has no users, it
 * clears DenyRemove and deletes the group. When a department's display name changes, the linked
 * group's display name is rebuilt to match.
 */
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OrganizationEntities
{
    using DS;
    using DS.Events;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using String = System.String;
    using OID = DS.OID;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.TemplateLibrary;
    using System;
    using System.Collections.Generic;

    public class DepartmentController : IObjectContainerNotifierEx, System.IDisposable
    {
        /// <summary>
        /// Set once by the constructor; every handler reads object data and group management
        /// through it.
        /// </summary>
        private ISession _Session;
        /// <summary>
        /// Category id checked in OnRowsDeleted, so only removed objects of this category lead to
        /// group deletion.
        /// </summary>
        private OID _CategoryGroupOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048E4C11A0986949189425E2229E1CF377");
        public DepartmentController(ISession session)
        {
            _Session = session;
        }

        /// <summary>
        /// The arrays are parallel: index i of each describes event i. The loop is bounded by
        /// events.Length, so the other arrays must be at least that long, and each event runs in
        /// its own try block.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                try
                {

                    if (events[i].Info.Discriminator != DS.Events.EventTypeEnum.eChildCreated)
                    {
                        continue;
                    }

                    // Only departments created in one of these two containers get a group; any
                    // other child creation is skipped.
                    if (!containerTags[i].IsEquals(DepartmentDictionary.Attributes.Departments.Tag) &&
                        !containerTags[i].IsEquals(DepartmentDictionary.Attributes.AllDepartments.Tag))
                    {
                        continue;
                    }



                    if (!newObjectCategoryOIDs[i].IsEquals(Department.Category.OID))
                    {
                        continue;
                    }

                    // Example of the name clash rule: if the formatted name already exists, the
                    // department's OID text is appended; if that name exists too, the exception is
                    // caught below and no group is made for this department.
                    String strDepartmentName = _Session.ObjectDataManager.GetObjectDisplayName(newObjectOIDs[i]);
                    String strDepartmentGroupName = String.Format(Resources.GroupName, strDepartmentName);
                    // Group names are compared case-insensitively under the current culture, so
                    // "Sales" and "SALES" count as the same name.
                    var groupList = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                    var groups = this._Session.AccessControlManager.GroupManagment.GroupNames;
                    groupList.FillDictionary( groups);
                    if (groupList.ContainsKey(strDepartmentGroupName))
                    {
                        strDepartmentGroupName = strDepartmentGroupName + " " + newObjectOIDs[i].ToStringRepresentation();
                        if (groupList.ContainsKey(strDepartmentGroupName))
                        {
                            throw new ApplicationException(String.Format("Cannot create group with name '{0}', group exists", strDepartmentGroupName));
                        }

                    }


                    // create access group with department name
                    OID accGroupOID = _Session.AccessControlManager.GroupManagment.Create(strDepartmentGroupName, String.Empty);
                    // The DenyRemove flag set here is the one OnRowsDeleted clears before it
                    // deletes the group.
                    _Session.ObjectDataManager.SetProperties(accGroupOID, new ObjectProperty[] { ObjectPropertyBuilder.Create(true, DocumentsLibrary.Attributes.DenyRemove.Tag) });

                    // link group to department
                    _Session.ObjectDataManager.AddChild(newObjectOIDs[i], Department.Attributes.LinkedGroup.Tag, accGroupOID);
                }
                catch (System.Exception ex)
                {
                    // The error is traced and the loop goes on to the next event; steps already
                    // done for this event, such as creating the group, stay in effect.
                    TraceSources.Main.Instance.TraceError("OrganizationEntities.DepartmentController.OnRowsAdded:" + ex.ToString());
                }
            }

        }

        /// <summary>
        /// Handles removals, deleting a department's linked group once it is unlinked and empty.
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                try
                {
                    if (events[i].Info.Discriminator != DS.Events.EventTypeEnum.eChildRemoved)
                    {
                        continue;
                    }

                    // Only removals from a department's LinkedGroup container are handled.
                    if (!containerTags[i].IsEquals(Department.Attributes.LinkedGroup.Tag))
                    {
                        continue;
                    }
                    if (!objectCategoryOIDs[i].IsEquals(_CategoryGroupOID))
                    {
                        continue;
                    }

                    // A null or empty user list both count as no users; a group that still has
                    // users is left in place.
                    var children = _Session.AccessControlManager.GroupManagment.GetAllUsers(objectOIDs[i]);
                    if (children == null || children.Length == 0)
                    {

                        // The DenyRemove flag set at creation is cleared first, then the group
                        // itself is deleted.
                        _Session.ObjectDataManager.DeleteProperties(new OID[] { objectOIDs[i] }, new TPropertyTag[][] { new TPropertyTag[] { DocumentsLibrary.Attributes.DenyRemove.Tag } });
                        _Session.AccessControlManager.GroupManagment.Delete(objectOIDs[i]);
                    }

                }
                catch (System.Exception ex)
                {
                    TraceSources.Main.Instance.TraceError("OrganizationEntities.DepartmentController.OnRowsDeleted:" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Keeps a department's linked group name in step with the department's display name.
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            for (int i = 0; i < events.Length; i++)
            {
                try
                {
                    if (events[i].Info.Discriminator != DS.Events.EventTypeEnum.eObjectModified)
                    {
                        continue;
                    }
                                       
                    if (!objectCategoryOIDs[i].IsEquals(Department.Category.OID))
                    {
                        continue;
                    }

                    
                    bool bRenamed = false;
                    // Only a change to DisplayName counts; modifications to any other property
                    // leave the group alone.
                    for (int m = 0; m < modifiedTags[i].Length; m++)
                    {
                        if (modifiedTags[i][m].IsEquals(PropertyTags.DisplayName))
                        {
                            bRenamed = true;
                            break;
                        }
                    }
                    if (!bRenamed)
                        continue;

                    var props = _Session.ObjectDataManager.GetProperties(objectOIDs[i], new TPropertyTag[] { Department.Attributes.LinkedGroup.Tag });
                    // Goes on only when the first returned property carries the LinkedGroup tag,
                    // meaning the department has a linked group.
                    if (props == null || !props[0].PropertyTag.IsEquals(Department.Attributes.LinkedGroup.Tag))
                        continue;
                    String strName = _Session.ObjectDataManager.GetObjectDisplayName(objectOIDs[i]);
                    
                    // The name uses the same format as at creation, without the OID suffix that
                    // creation adds on a name clash.
                    String strGroupName = String.Format(Resources.GroupName, strName);
                    OID groupOID = props[0].Value.GetoidVal();
                    // The rename is written as the DisplayName property of the group object whose
                    // OID is held in LinkedGroup.
                    _Session.ObjectDataManager.SetProperties(groupOID, new ObjectProperty[] { ObjectPropertyBuilder.Create(strGroupName, PropertyTags.DisplayName)});

                }
                catch (System.Exception ex)
                {
                    TraceSources.Main.Instance.TraceError("OrganizationEntities.DepartmentController.OnRowsModified:" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// No resources are held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
