/*
 * Narrows the form infos installed for the current object to at most one, chosen by a property
 * tag. The tag defaults to DefaultContainerContentsTag and is replaced by the entry for the
 * current object's Id in the predefined-objects map, if there is one. OnInstallFormInfos then
 * passes only the matching form info, or an empty array, to the base implementation.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    public class FormsSupportEx : FormsSupport
    {
        /// <summary>
        /// Stays null when the four-argument constructor is used, and then only
        /// DefaultContainerContentsTag decides.
        /// </summary>
        private readonly Dictionary<DS.OID, DS.TPropertyTag> _PredefinedObjectsToTags;

        public FormsSupportEx(ISelectionContext selectionContext, IViewSite viewSite, IObjectSite objectSite, Control formContainer)
            : base(selectionContext, viewSite, objectSite, formContainer)
        {
        }

        public FormsSupportEx(ISelectionContext selectionContext, IViewSite viewSite, IObjectSite objectSite, Control formContainer, Dictionary<DS.OID, DS.TPropertyTag> predinedObjectsToTags, DS.TPropertyTag defaultContainerContentsTag)
            : base(selectionContext, viewSite, objectSite, formContainer)
        {
            _PredefinedObjectsToTags = predinedObjectsToTags;
            DefaultContainerContentsTag = defaultContainerContentsTag;
        }

        public DS.TPropertyTag DefaultContainerContentsTag { get; set; }

        protected override void OnInstallFormInfos(ICategoryDescriptionHolder category, IFormInfo[] formInfos, FormContext context, IJalmeZoSession session)
        {
            DS.TPropertyTag specTag = DefaultContainerContentsTag;
            DS.TPropertyTag tag;
            // Looked up by the current object's Id; objects without an entry use the default tag.
            if( _PredefinedObjectsToTags != null 
                && _PredefinedObjectsToTags.TryGetValue(_CurrentObject.Id, out tag))
            {
                specTag = tag;
            }
            
            IFormInfo theOne = null;
            // Groups the infos by Priority. SortedDictionary enumerates keys in ascending
            // FormPriority order, and each list keeps the input order. The first match is
            // therefore the one with the lowest priority value and, among equal priorities, the
            // earliest in formInfos.
            SortedDictionary<FormPriority, List<IFormInfo>> fotmsInfoBasedOnPriority = new SortedDictionary<FormPriority, List<IFormInfo>>();
            foreach (IFormInfo info in formInfos)
            {
                List<IFormInfo> list;
                if (!fotmsInfoBasedOnPriority.TryGetValue(info.Priority, out list))
                {
                    fotmsInfoBasedOnPriority[info.Priority] = new List<IFormInfo>();
                }
                fotmsInfoBasedOnPriority[info.Priority].Add(info);
            }
            foreach (KeyValuePair<FormPriority, List<IFormInfo>> pair in fotmsInfoBasedOnPriority)
            {
                foreach (IFormInfo info in pair.Value)
                {
                    // An in-place container info matches when its container attribute carries the
                    // chosen tag. Any other info matches when one of the attribute names it lists
                    // for the current object's category resolves to an attribute with that tag;
                    // names the category lacks are skipped.
                    IInplaceContainerInfo cInfo = info as IInplaceContainerInfo;
                    if (cInfo != null)
                    {
                        if (cInfo.ContainerAttribute.Tag.IsEquals(specTag))
                        {
                            theOne = info;
                            // These breaks leave only the inner loops; the checks on theOne then
                            // leave the enclosing loops, so the search stops at the first match.
                            break;
                        }
                    }
                    else
                    {
                        string[] names = info.GetCategoryAttributeNames(_CurrentObject.Category.Name);
                        if ((names != null) && (names.Length != 0))
                        {
                            foreach (string attributeName in names)
                            {
                                IAttributeDescriptionHolder attr = _CurrentObject.Category[attributeName];
                                if ((attr != null) && attr.Tag.IsEquals(specTag))
                                {
                                    theOne = info;
                                    break;
                                }
                            }
                        }
                        if (theOne != null)
                        {
                            break;
                        }
                    }
                }
                if (theOne != null)
                {
                    break;
                }
            }
            // With no match the base implementation receives an empty array, so no form info from
            // this call is passed on.
            if (theOne == null)
            {
                formInfos = new IFormInfo[0];
            }
            else
            {
                formInfos = new IFormInfo[] { theOne };
            }
            base.OnInstallFormInfos(category, formInfos, context, session);
        }
    }
}
