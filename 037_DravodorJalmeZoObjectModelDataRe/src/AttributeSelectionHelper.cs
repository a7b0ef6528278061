/*
 * Lets the user pick objects for an attribute in a modal browser dialog and returns their OIDs, or
 * null when nothing is picked. The tree is rooted either at the attribute's dictionary object or
 * at the session root, and that starting node is expanded. The selection is restricted to one
 * category, and multi-select follows whether the attribute's tag is multivalued. Every path that
 * returns after the tree is filled clears it first, and the finally block disposes the dictionary
 * object opened here.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
    internal class AttributeSelectionHelper
    {
        internal static OID[] SelectObjectsAccordingAttribute(ISelectionHelper selectionHelper, IAttributeDescriptionHolder attribute, string browserWindowCaption, ICategoryDescriptionHolder categoryToSelect, params OID[] selectedOIDs)
        {
            OID containedObjectOID = attribute.AttributeDescription.DictionaryOID;
            // An empty or unspecified dictionary OID leaves the holder null. That picks the
            // session-root branch below and skips disposal in the finally block.
            IObjectHolder containedObjectHolder = containedObjectOID.IsEmptyOrUnspecified() ? null : attribute.Session.OpenObject(containedObjectOID);
            try
            {
                if (containedObjectHolder != null)
                {
                    containedObjectHolder.SetRoot();
                    selectionHelper.BrowserForm.ObjectsTree.AppendRootObject(containedObjectHolder, null);
                    selectionHelper.BrowserForm.ObjectsTree.ExpandedLocationStrings = new string[] { GetLocationString(containedObjectHolder) };
                }
                else
                {
                    selectionHelper.BrowserForm.ObjectsTree.AppendRoot(attribute.Session, null);
                    selectionHelper.BrowserForm.ObjectsTree.ExpandedLocationStrings = new string[] { GetLocationString(attribute.Session.RootObject) };
                }

                // Preselection is applied only for a non-empty list, so a null or empty array
                // keeps whatever the helper already holds.
                if ((selectedOIDs != null) && (selectedOIDs.Length != 0))
                    selectionHelper.SelectedOIDs = selectedOIDs;
                selectionHelper.BrowserForm.Text = browserWindowCaption;
                selectionHelper.BrowserForm.FormIcon = Properties.Resources.IconSearchForDocument;
                // The category falls back in order: the argument, then the attribute's contained
                // category, then the first category found for the system object name. If that
                // lookup yields nothing, the tree is cleared and null is returned without showing
                // the dialog.
                if (categoryToSelect == null)
                    categoryToSelect = attribute.ContainedCategory;
                if (categoryToSelect == null)
                {
                    ICategoryDescriptionHolder[] categories = attribute.Session.CategoriesManager.FindCategories("JalmeZo.System.Object");
                    if ((categories == null) || (categories.Length == 0) || (categories[0] == null))
                    {
                        selectionHelper.BrowserForm.ObjectsTree.Clear();
                        return null;
                    }
                    categoryToSelect = categories[0];
                }
                selectionHelper.SetSelectionRestrictCategory(categoryToSelect, true);
                if (attribute == null)
                    selectionHelper.MultiSelect = false;
                else
                    selectionHelper.MultiSelect = PropertyTag.IsMultivalue(attribute.Tag.Type);
                selectionHelper.BrowserForm.ShowModal();
                // A cancelled dialog gives null, and the tree is cleared.
                if (!selectionHelper.SelectionOccured)
                {
                    selectionHelper.BrowserForm.ObjectsTree.Clear();
                    return null;
                }
                // The result is copied out before the tree is cleared, and that array is what the
                // caller receives.
                OID[] resOIDs = selectionHelper.SelectedOIDs;
                selectionHelper.BrowserForm.ObjectsTree.Clear();
                return resOIDs;
            }
            finally
            {
                if (containedObjectHolder != null)
                    containedObjectHolder.Dispose();
            }
        }

        /// <summary>
        /// Builds the location string, detected across all containers, that names the tree node to
        /// expand.
        /// </summary>
        private static string GetLocationString(IObjectHolder objectHolder)
        {
            return objectHolder.GetLocationString(LocationStringDetection.DetectByAllContainers);
        }
    }

}
