/*
 * Plain shapes serialized as tree nodes: a node holds a data part with title and icon and an attr
 * part, and their public fields and properties all become JSON keys.
 */
namespace JalmeZo.Web.Tree.Models.Tree
{
   public class JsTree
   {
      public JsTreeAttribute attr;
      public JsTreeData data;
      public string icon;
      public string state = "closed";
   }
   public class JsTreeData : IJsTreeData
   {
      public string attr;
      public string title 
      {
         get;
         set;
      }
      public string icon 
      {
         get;
         set;
      }
   }
   public class JsTreeAttribute : JsTreeAttributeCount
   {
      public string oid;
      public string tag;
      public string rel;
      public bool selected;
      public string additionalData;
      /// <summary>
      /// Mirrors oid, so the JSON carries the same value under both keys.
      /// </summary>
      public string id 
      {
         get
         {
            return this.oid;
         }
      }
   }
   public class JsTreeAttributeCount
   {
      public string nrc;
      public string cc;
   }
}
