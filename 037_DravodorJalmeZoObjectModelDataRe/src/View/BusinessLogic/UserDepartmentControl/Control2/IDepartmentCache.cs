/*
 * Declares the NodeType kinds of tree node and two contracts. One exposes a users-and-departments
 * manager; the other exposes a user's name, ID, department ID and whether favorites are shown. It
 * also declares delegates for a clicked node and for a node whose check state changes, both
 * passing ObjectData.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2
{
   public enum NodeType
   {
      Unspecified,
      SearchResults,
      Favorites,
      Department,
      DepartmentDictionary,
      SpecialExecutorsDictionary,
      DepartmentHeadsDictionary,
      DistributionGroupEDMSDictionary,
      /// <summary>
      /// The members above are numbered implicitly 0 to 7, with DistributionGroupEDMSDictionary as
      /// 7. ContactFolder is therefore 10, and 8 and 9 have no name; code that stores or casts
      /// these numbers depends on this.
      /// </summary>
      ContactFolder = 10,
   }

   internal interface IDepartmentCache
   {
      IUsersAndDepartmentsManager2 UsersAndDepartmentsManager
      {get;}
   }

	interface IUserAndDepartment
	{
		string UserName { get; }
		DS.OID UserID { get; }
		bool DisplayFavorites { get; }
		DS.OID DepartmentID { get; }
	}

   /// <summary>
   /// Цель: Делегат обработчика события onBeforeItemChicked
   /// </summary>
   /// <param name="h">Идентификатор нажатого узла</param>
   public delegate void OnBeforeItemClickedEventHandler(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas.ObjectData h);

   /// <summary>
   /// Цель: Делегат обработчика события onItemCheckedEventHandler
   /// </summary>
   /// <param name="h">Идентификатор выбранного узла</param>
   public delegate void OnItemCheckedEventHandler(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas.ObjectData h, bool check);
}
