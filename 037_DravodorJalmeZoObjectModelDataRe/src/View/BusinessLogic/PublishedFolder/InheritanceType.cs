/*
 * Internal three-valued enum with Undefined, Set and Remove members.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder
{
   internal enum InheritanceType
   {
      Undefined,
      Set,
      Remove
   }
}
