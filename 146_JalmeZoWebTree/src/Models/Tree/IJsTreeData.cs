/*
 * Supplies a title and icon that, when non-blank, override a node's defaults.
 */
namespace JalmeZo.Web.Tree.Models.Tree
{
   public interface IJsTreeData
   {
      string title { get; }
      string icon { get; }
   }
}
