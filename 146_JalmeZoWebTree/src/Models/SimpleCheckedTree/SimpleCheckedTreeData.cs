/*
 * Shapes a checkable tree for the browser: ToJson serializes only the root nodes, and each node
 * builds its data and attr objects on every read from its hidden Title, Id, Tag, Checked and
 * ImageUrl values, with children nesting recursively.
 */
namespace JalmeZo.Web.Tree.Models.SimpleCheckedTree
{
   using System;
   using System.Web.Script.Serialization;

   public class SimpleCheckedTreeData
   {
      public string ID { get; set; }

      public SimpleCheckedTreeNode[] Roots { get; set; }

      /// <summary>
      /// With no roots the result is the script text new Array() rather than a JSON array;
      /// otherwise only Roots is serialized, not ID.
      /// </summary>
      public string ToJson()
      {
         if (this.Roots == null || this.Roots.Length == 0)
            return "new Array()";

         JavaScriptSerializer serializer = new JavaScriptSerializer();

         return serializer.Serialize(this.Roots);
      }
   }
   public class SimpleCheckedTreeNode
   {
      public string CategoryName { get; set; }
      public int AttributeFormat { get; set; }

      public object data
      {
         get
         {
            return new
            {
               title = this.Title,
               icon = this.ImageUrl
            };
         }
      }
      public object attr
      {
         get
         {
            // Checked decides rel, so a checked node carries jstree-checked and an unchecked one
            // jstree-unchecked.
            return new
            {
               id = this.Id,
               rel = (this.Checked ? "jstree-checked" : "jstree-unchecked"),
               tag = Tag,
               format = AttributeFormat,
               categoryName = this.CategoryName
            };
         }
      }
      /// <summary>
      /// ScriptIgnore keeps these out of the JSON; they reach the client only through data and
      /// attr.
      /// </summary>
      [ScriptIgnore]
      public string Title { get; set; }

      [ScriptIgnore]
      public string Id { get; set; }

      [ScriptIgnore]
      public string Tag { get; set; }

      [ScriptIgnore]
      public bool Checked { get; set; }

      [ScriptIgnore]
      public string ImageUrl { get; set; }

      public SimpleCheckedTreeNode[] children { get; set; }
   }
}
