/*
 * Extends the document-card controller for projectable documents, using the project state flags
 * read by a lazily created DocumentProjectStateHelper. After the base BeforeLoad and AfterSave, it
 * edits the tag lists stored in the document-card partial form's properties. In the
 * creating-project state it adds not-required and read-only tags. In any other state it adds the
 * registration number as required. After the base AfterLoad, for a new object in the creating
 * state, it fills the responsible executor, author, version tracking and status, then saves the
 * object holder. All work goes through _PartialFormModel, which the base class owns.
 */
using System;
using DS;
using System.Linq;
using System.Web;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.ObjectForm;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using System.Collections.Generic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject;
using ObjectOwnershipAttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using FileAttributeDescription = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;

namespace JalmeZo.Web.EDMS.Models.DocumentProject
{
    /// <summary>
    /// Обработчик формы "Обыбщие атрибуты"
    /// </summary>
    public class DocumentProjectPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        /// <summary>
        /// Created on first use by the DocumentProjectStateHelper property, and kept for the
        /// lifetime of this controller.
        /// </summary>
        private DocumentProjectStateHelper _DocumentProjectStateHelper;
        
        public DocumentProjectPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();
            // Runs after the base load so the base has already filled PartialProperties, which
            // this method reads and extends.
            _InitializeNotRequiredTags();
        }

        public override void AfterSave()
        {
            base.AfterSave();
            // Repeated after saving so the tag lists stay extended for the re-rendered form. Tags
            // are appended without a duplicate check, so a tag already present in the stored array
            // gets a second entry.
            _InitializeNotRequiredTags();
        }

        /// <summary>
        /// Tests whether the CreatingProject bit is set in the state flags. That choice decides
        /// which lists are extended: not-required and read-only when creating, required otherwise.
        /// </summary>
        private void _InitializeNotRequiredTags()
        {
            if ((DocumentProjectStateHelper.ProjectState & Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState.CreatingProject) != 0)
            {
                Dictionary<string, object> formProperties;
                // The lists live under the document-card form's key, the form this one overrides.
                // If that entry is absent, nothing is changed.
                if (!_PartialFormModel.PartialProperties.TryGetValue(DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo.FormUniqueName, out formProperties))
                {
                    return;
                }

                // Дополняем необязательные поля.
                List<string> requiredTagsList = new List<string>();
                object requiredTags;
                // Only a stored string[] is kept. A missing value or a value of any other type is
                // replaced by a list holding just the two added tags.
                if (formProperties.TryGetValue(DocumentCardHelper.NotRequiredTagsName, out requiredTags) && requiredTags is string[])
                {
                    string[] str = requiredTags as string[];
                    if (str.Length > 0)
                    {
                        requiredTagsList.AddRange(str);
                    }
                }
                requiredTagsList.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.PR_REGNUMBER.ToStringRepresentation());
                requiredTagsList.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION.ToStringRepresentation());
                // The merged array is written back under the same key, replacing the previous
                // value.
                formProperties[DocumentCardHelper.NotRequiredTagsName] = requiredTagsList.ToArray();

                // Дополняем поля только чтение.
                List<string> readonlyTagsList = new List<string>();
                object readonlyTags;
                if (formProperties.TryGetValue(DocumentCardHelper.ReadonlyTagsName, out readonlyTags) && readonlyTags is string[])
                {
                    string[] str = readonlyTags as string[];
                    if (str.Length > 0)
                    {
                        readonlyTagsList.AddRange(str);
                    }
                }
                readonlyTagsList.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR.ToStringRepresentation());

                // Массив полей только для чтения с учетом прав.
                List<string> readonlyTagsListMy = new List<string>();
                // Authors, including anyone editing a new object, get a filtered list. Everyone
                // else gets every read-only tag unchanged.
                if (CurrentUserIsAuthor) {
                    // A tag with no matching attribute in the object's category is dropped. For
                    // example, with [A, RESPONSIBLE_EXECUTOR], where only RESPONSIBLE_EXECUTOR is
                    // in the category and the Registers group may modify it, the result is empty.
                    for (int i = 0; i < readonlyTagsList.Count; i++)
                    {
                        foreach (var item in _PartialFormModel.ObjectHolder.Category.Attributes)
                        {
                            if (item.Tag.IsEquals(PropertyTag.FromString(readonlyTagsList[i])))
                            {
                                // Атрибуты, которые можно изменить (описано в категории группам пользователей)
                                var attrs = _PartialFormModel.ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[] { item });
                                // A tag stays read-only when its attribute has no description or
                                // when the Registers group may not modify it. If one tag matches
                                // several attributes, it is added once per matching attribute.
                                if (attrs == null || attrs.Length == 0 || attrs[0].CanModify(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers) == false)
                                {
                                    readonlyTagsListMy.Add(readonlyTagsList[i]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    readonlyTagsListMy.AddRange(readonlyTagsList);
                }
                formProperties[DocumentCardHelper.ReadonlyTagsName] = readonlyTagsListMy.ToArray();
            }
            else
            {
                // The non-creating branch also reads from the document-card form's entry and does
                // nothing if that entry is absent.
                Dictionary<string, object> formProperties;
                if (!this._PartialFormModel.PartialProperties.TryGetValue(JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo.FormUniqueName, out formProperties))
                {
                    return;
                }

                // Дополняем обязательные поля.
                List<string> requiredTagsList = new List<string>();
                object requiredTags;
                if (formProperties.TryGetValue(DocumentCardHelper.RequiredTagsName, out requiredTags) && requiredTags is string[])
                {
                    string[] str = requiredTags as string[];
                    if (str.Length > 0)
                    {
                        requiredTagsList.AddRange(str);
                    }
                }
                requiredTagsList.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_OutgoingLetter.PR_REGNUMBER.ToStringRepresentation());

                // Only the required list changes here. The not-required and read-only lists are
                // left as the base stored them.
                formProperties[DocumentCardHelper.RequiredTagsName] = requiredTagsList.ToArray();
            }
        }

        
        public override void AfterLoad()
        {
            base.AfterLoad();
            // Runs after the base AfterLoad, so values written into Properties here override what
            // the base loaded.
            this._SetProjectProperties();
        }

        /// <summary>
        /// Built once from the current object holder. Later changes to the holder's status are not
        /// re-read through this instance.
        /// </summary>
        private DocumentProjectStateHelper DocumentProjectStateHelper
        {
            get
            {
                if (_DocumentProjectStateHelper == null)
                {
                    _DocumentProjectStateHelper = new DocumentProjectStateHelper(_PartialFormModel.ObjectHolder);
                }
                return _DocumentProjectStateHelper;
            }
        }

        /// <summary>Является ли текущий пользователь автором объекта, например, документа.</summary>
        private bool CurrentUserIsAuthor
        {
            get
            {
                if (_PartialFormModel.ObjectHolder == null)
                    return false;
                // A new object always counts as the current user's. For an existing object, the
                // owner attribute must exist and equal the session's ActAsUserOID. With no object
                // holder, the result is false.
                return _PartialFormModel.IsNew || (_PartialFormModel.ObjectHolder[ObjectOwnershipAttributeDescription.ObjectOwnerOID].Exists && _PartialFormModel.ObjectHolder[ObjectOwnershipAttributeDescription.ObjectOwnerOID].OID.Equals(_PartialFormModel.ObjectHolder.Session.ActAsUserOID));
            }
        }

        private void _SetProjectProperties()
        {
            if ((DocumentProjectStateHelper.ProjectState & Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState.CreatingProject) != 0 && _PartialFormModel.IsNew)
            {
                // The form receives the values under these property names, while the object holder
                // receives them under attribute tags. The executor value in Properties and the
                // DocumentProjectAuthor attribute both get the acting user's OID.
                _PartialFormModel.Properties["EDMS_FIELD_RESPONSIBLE_EXECUTOR"] = _PartialFormModel.ObjectHolder.Session.ActAsUserOID;
                _PartialFormModel.Properties[FileAttributeDescription.TrackVersions.Name] = true;
                // The status is stored as the integer of the combined flag value.
                _PartialFormModel.Properties[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.ObjectWithStatus.Attributes.Status.Name] = (int)_DocumentProjectStateHelper.ProjectState;

                _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.DocumentProjectAuthor.Tag].OID = _PartialFormModel.ObjectHolder.Session.ActAsUserOID;
                _PartialFormModel.ObjectHolder[FileAttributeDescription.TrackVersions.Tag].BoolValue = true;
                _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.ObjectWithStatus.Attributes.Status.Tag].IntValue = (int)_DocumentProjectStateHelper.ProjectState;

                // The values are persisted immediately on load for a new project, before the user
                // submits the form.
                _PartialFormModel.ObjectHolder.SaveChanges();
            }
        }
        
    }

}
