/*
 * Holds the settings of one tree view and builds its root nodes. Object identifiers, tags and
 * lists are kept as text, which is what gets serialized, while the ScriptIgnore properties parse
 * or format that text on every access. LoadData must run before RootJsonData is read: it resolves
 * the root OIDs, asks the session for display names, categories and optionally child counts,
 * builds one JsTree per root, sorts them by title and stores the JSON. The URLs, opened and
 * selected objects and menu flag are only stored here.
 */
using DS;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using OID = DS.OID;
using DSExtensions = DS.OIDExtensions;

namespace JalmeZo.Web.Tree.Models.Tree
{
   public class TreeSettings
   {
      public string ObjectOIDText 
      { 
         get; 
         set; 
      }
      /// <summary>
      /// A blank text yields OID.Unspecified instead of being parsed; the setter stores the string
      /// representation.
      /// </summary>
      [ScriptIgnore]
      public OID ObjectOID
      {
         get
         {
            if (string.IsNullOrWhiteSpace(this.ObjectOIDText))
            {
               return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(this.ObjectOIDText);
         }
         set
         {
            this.ObjectOIDText = DSExtensions.ToStringRepresentation(value);
         }
      }

      public string[] ObjectOIDsText
      {
         get;
         set;
      }
      /// <summary>
      /// Parsed from ObjectOIDsText through ToOIDs each time it is read; LoadData falls back to
      /// ObjectOID when this is empty.
      /// </summary>
      [ScriptIgnore]
      public OID[] ObjectOIDs
      {
         get
         {
            return this.ObjectOIDsText.ToOIDs();
         }
         set
         {
            this.ObjectOIDsText = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value);
         }
      }
      public string HierarchyTagText 
      { 
         get; 
         set; 
      }
      /// <summary>
      /// A blank text yields PropertyTag.Empty, which makes LoadData skip the child count query.
      /// </summary>
      [ScriptIgnore]
      public TPropertyTag HierarchyTag
      {
         get
         {
            if (string.IsNullOrWhiteSpace(this.HierarchyTagText))
            {
               return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty;
            }
            return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(this.HierarchyTagText);
         }
         set
         {
            this.HierarchyTagText = DS.TPropertyTagExtensions.ToStringRepresentation(value);
         }
      }

      public string PrefixID 
      { 
         get; 
         set; 
      }
      public object[] AdditionalData 
      { 
         get; 
         set; 
      }
      /// <summary>
      /// Url turns the category image paths into content URLs. Each call overwrites RootJsonData
      /// and sets IconSize to 16 if it was 0.
      /// </summary>
      public void LoadData(IJalmeZoSession jalmeZoSession, UrlHelper Url)
      {
         List<JsTree> list = new List<JsTree>();

         OID[] targetOIDs = ObjectOIDs;
         // With no list, the single ObjectOID becomes the root, even when it is Unspecified.
         if(targetOIDs.Length == 0)
         {
            targetOIDs = new OID[] { ObjectOID };
         }
         string[] displayNames = jalmeZoSession.GetObjectsDisplayNames(targetOIDs);
         OID[] categoryOIDs = jalmeZoSession.CategoriesManager.GetObjectsCategoryOIDs(targetOIDs);

         // One zero per root, so every node stays childless unless counts are fetched.
         int[] childreCounters = (from item in targetOIDs select 0).ToArray();

         if (!this.HierarchyTag.IsEmpty())
         {
            // The same hierarchy tag is repeated once per OID so the child count call gets arrays
            // parallel to targetOIDs.
            TPropertyTag[] tags = (from item in targetOIDs select HierarchyTag).ToArray();
            childreCounters = jalmeZoSession.ObjectDataManager.GetChildrenCount(targetOIDs, tags, true);
         }

         // AdditionalData is used only when it pairs one entry with each root: with three roots
         // and two entries it is ignored for all of them.
         var hasAdditionalData = AdditionalData != null && AdditionalData.Length == targetOIDs.Length;

         JavaScriptSerializer serjso = new JavaScriptSerializer();

         if (IconSize == 0)
            IconSize = 16;
         Size iconSize = new System.Drawing.Size(IconSize, IconSize);


         for (int index = 0; index < targetOIDs.Length; index++)
         {
            // Display name and category icon are defaults that a non-blank title or icon from an
            // IJsTreeData entry replaces; entries of other types keep the defaults but are still
            // serialized.
            if (hasAdditionalData)
            {
               var title = displayNames[index];
               var icon = ImageManagerHelper.GetCategoryImageURL(
                  jalmeZoSession,
                  categoryOIDs[index],
                  IconManager.IconTypes.CategoryObject, iconSize);

               IJsTreeData jsondata = AdditionalData[index] as IJsTreeData;
               if (jsondata != null)
               {
                  if (!string.IsNullOrWhiteSpace(jsondata.title))
                     title = jsondata.title;
                  if (!string.IsNullOrWhiteSpace(jsondata.icon))
                     icon = jsondata.icon;
               }

               // The icon goes on the node itself and data.icon stays empty; state is closed only
               // when the child count is non-zero, so a count of 4 gives closed and 0 gives an
               // empty string. additionalData holds the entry as a JSON string nested inside the
               // node's JSON.
               JsTree jsonNode = new JsTree
               {
                  data = new JsTreeData
                  {
                     title = title,
                     icon = string.Empty,
                  },
                  state = (childreCounters[index] == 0 ? string.Empty : "closed"),
                  attr = new JsTreeAttribute
                  {
                     oid = OIDExtensions.ToStringRepresentation(targetOIDs[index]),
                     additionalData = serjso.Serialize(AdditionalData[index]),
                  },
                  icon = Url.Content(icon)
               };
               list.Add(jsonNode);
            }
            else
            {
               // Same node shape without additionalData, always using the display name and
               // category icon.
               JsTree jsonNode = new JsTree
               {
                  data = new JsTreeData
                  {
                     title = displayNames[index],
                     icon = string.Empty,
                  },
                  state = (childreCounters[index] == 0 ? string.Empty : "closed"),
                  attr = new JsTreeAttribute
                  {
                     oid = OIDExtensions.ToStringRepresentation(targetOIDs[index])
                  },
                  icon = Url.Content(ImageManagerHelper.GetCategoryImageURL(
                     jalmeZoSession,
                     categoryOIDs[index],
                     IconManager.IconTypes.CategoryObject, iconSize))
               };
               list.Add(jsonNode);
            }
         }


         // Roots are ordered by their final title, so an overridden title decides the position.
         var sorted = list.OrderBy(item => item.data.title).ToList();

         this.RootJsonData = serjso.Serialize(sorted.ToArray());
      }
      /// <summary>
      /// PrefixID plus _TreeView, so left gives left_TreeView and a null prefix gives just
      /// _TreeView.
      /// </summary>
      [ScriptIgnore]
      public string TreeID
      {
         get
         {
            return PrefixID + "_TreeView";
         }
      }
      public string CustomCreateNodeUrl 
      { 
         get; 
         set; 
      }
      public string CustomGetChlidrenUrl 
      { 
         get; 
         set; 
      }
      /// <summary>
      /// Set by LoadData or a derived class; null until then.
      /// </summary>
      [ScriptIgnore]
      public string RootJsonData
      {
         get;
         protected set;
      }
      public string OpenedObjectOIDText 
      { 
         get; 
         set; 
      }
      /// <summary>
      /// Parsed like ObjectOID: blank text gives OID.Unspecified.
      /// </summary>
      [ScriptIgnore]
      public OID OpenedObjectOID
      {
         get
         {
            if (string.IsNullOrWhiteSpace(this.OpenedObjectOIDText))
            {
               return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(this.OpenedObjectOIDText);
         }
         set
         {
            this.OpenedObjectOIDText = DSExtensions.ToStringRepresentation(value);
         }
      }


      public string[] OpenedObjectOIDsText
      {
         get;
         set;
      }
      /// <summary>
      /// The setter turns null or empty input into an empty string array and otherwise formats each
      /// OID in order.
      /// </summary>
      [ScriptIgnore]
      public OID[] OpenedObjectOIDs
      {
         get
         {
            return this.OpenedObjectOIDsText.ToOIDs();
         }
         set
         {
            if (value == null || value.Length == 0)
            {
               OpenedObjectOIDsText = new string[]{};
               return;
            }

            List<string> values = new List<string>();
            foreach (OID oid in value)
            {
               values.Add(DSExtensions.ToStringRepresentation(oid));
            }
            OpenedObjectOIDsText = values.ToArray();
         }
      }

      /// <summary>
      /// Backed by SelectedObjectOIDText; blank text gives OID.Unspecified.
      /// </summary>
      [ScriptIgnore]
      public OID SelectedObjectOID
      {
         get
         {
            if (string.IsNullOrWhiteSpace(this.SelectedObjectOIDText))
            {
               return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(this.SelectedObjectOIDText);
         }
         set
         {
            this.SelectedObjectOIDText = DSExtensions.ToStringRepresentation(value);
         }
      }
      public string SelectedObjectOIDText 
      { 
         get; 
         set; 
      }
      public bool DisableMenu 
      { 
         get; 
         set; 
      }
      /// <summary>
      /// Edge length of the square icon size; LoadData replaces 0 with 16.
      /// </summary>
      public int IconSize 
      { 
         get; 
         set; 
      }
   }
}
