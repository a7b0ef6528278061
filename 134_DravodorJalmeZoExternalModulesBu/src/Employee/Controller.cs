/*
 * Keeps department documents' ActingActors lists in step with the users linked to department
 * accounts. A row counts only when it sits in an ActingActors container, its object is a user
 * category (or inherits from one) and its parent is a department account. On an added row, the
 * user is added to every document under the department dictionary folder whose LinkedEmployee
 * equals the parent. On a deleted row, the user is removed from those documents, after that user's
 * session objects are deleted. OnRowsModified and Dispose do nothing.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Employee
{
  using System;
  using System.Collections.Generic;

  using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
  using Schema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
  using Roles = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
  using OD = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
  using BLSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

  /// <summary>
  ///  Managere un objet pour les événements sur le bl du client.
  /// </summary>
  class Controller : ApplicationServer.Utilities.Events.IObjectContainerNotifierEx, System.IDisposable
  {

    public Controller(ApplicationServer.Utilities.SessionHolder sessionHolder)
    {
      _SessionHolder = sessionHolder;
    }

    #region partie IEventManagerNotifier

    /// <summary>
    /// Called with one row per index. Each row is filtered, then used to find matching documents
    /// and add the new user to their ActingActors.
    /// </summary>
    public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
    {
      // All argument arrays are read with the same index i, so they are taken as parallel arrays.
      // The loop length comes from the category array alone.
      for (int i = 0; i < newObjectCategoryOIDs.Length; i++)
      {
        // Each row has its own try, so a failing row is logged and the loop goes on to the next
        // row instead of ending the whole batch.
        try
        {
          #region Проверки на добавление
          //Если мы получили сообщение об привязке_сотрудника_к_подразделению
          if (!Converters.PropertyTag.Equals(containerTags[i], Roles.Schema.PropertyTags.ActingActors))
            continue;

          // Only users, or objects whose category inherits from the user category, go further. Any
          // other object placed in ActingActors is ignored.
          if (!_SessionHolder.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(newObjectCategoryOIDs[i], Schema.Categories.CategoryUserOID))
            continue;

          // The parent must be a department account or inherit from it. Otherwise the link is not
          // mirrored into any documents.
          if (!_SessionHolder.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[i], BLSchema.DepartmentAccount.Category.OID))
            continue;
          #endregion

          #region Ищем файлы подразделения для добавления в список действующих\ответственных лиц
          // Matches documents whose LinkedEmployee property equals the parent's OID, so only
          // documents tied to the department account that got the user are found.
          var documentsQuestionsObjs = new Converters.Restrictions.PropertyRestrictionHelper(
                      BLSchema.Department.Attributes.LinkedEmployee.Tag,//Теговый номер связанного с подразделением объекта "Сотрудник"(связанного с учётной записью)
                      parentOIDs[i],//OID учётной записи, актуально для подразделения.
                      DS.relopEQ.ConstVal
          );

          var restrictionFolder = new Converters.Restrictions.TableRestrictionHelper(4, new Converters.Restrictions.IRestrictionHelper[] { documentsQuestionsObjs });

          // Searches the Documents container of the department dictionary folder with that
          // restriction. The result is the OIDs of the documents to update.
          var Dictionary = _SessionHolder.ObjectDataManager.GetChildren(
              new[] { BLSchema.DepartmentDictionary.Folder.OID },//Средство управления всеми подразделениями
              new[] { BLSchema.Folder.Attributes.Documents.Tag },//Теговый номер вложенного объекта "документ"
              (DS.TableRestriction)restrictionFolder);//Ограничения для использования.

          // When no document matches, nothing is changed for this row.
          if (Dictionary == null || Dictionary.Length == 0)
            continue;

          #endregion

          // The nested arrays hold one tag list, containing only ActingActors, and one value set,
          // containing only this row's user OID. They are applied to the found documents in a
          // single call.
          _SessionHolder.ObjectDataManager.AddChildren(Dictionary, new[] { new[] { Roles.Schema.PropertyTags.ActingActors } }, new DS.OID[][][] { new DS.OID[][] { new DS.OID[] { newObjectOIDs[i] } } });
        }
        catch (Exception e)
        {
          // The trace line names the class and method and carries the full exception text. The
          // row's update is then skipped.
          TraceSources.Main.Instance.TraceError($"{nameof(Employee)}.{nameof(Controller)}.{nameof(OnRowsAdded)}:{e.ToString()}");
        }
      }
    }

    /// <summary>
    /// Mirrors OnRowsAdded for removals, with one extra step: the removed user's session objects
    /// are deleted first.
    /// </summary>
    public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
    {
      for (int i = 0; i < objectCategoryOIDs.Length; i++)
      {
        try
        {
          #region Проверки на удаление
          //Если мы получили сообщение об привязке_сотрудника_к_подразделению
          if (!Converters.PropertyTag.Equals(containerTags[i], Roles.Schema.PropertyTags.ActingActors))
            continue;

          // The user check comes before the session cleanup, so sessions are only deleted for
          // removed rows whose object is a user.
          if (!_SessionHolder.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectCategoryOIDs[i], Schema.Categories.CategoryUserOID))
            continue;

          // Passes only the user of row i, so only that user's sessions are removed.
          _DeleteSessionObjects(new[] { objectOIDs[i] });//Удаляем лишние сессионные объекты сотрудника

          // This check comes after the session cleanup. Sessions are therefore deleted for a user
          // taken out of any ActingActors container, not only a department account's.
          if (!_SessionHolder.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[i], BLSchema.DepartmentAccount.Category.OID))
            continue;
          #endregion

          #region Ищем файлы подразделения для удаления из списка действующих\ответственных лиц
          var documentsQuestionsObjs = new Converters.Restrictions.PropertyRestrictionHelper(
                      BLSchema.Department.Attributes.LinkedEmployee.Tag,//Теговый номер связанного с подразделением объекта "Сотрудник"(связанного с учётной записью)
                      parentOIDs[i],//OID учётной записи, актуально для подразделения.
                      DS.relopEQ.ConstVal
          );

          var restrictionFolder = new Converters.Restrictions.TableRestrictionHelper(4, new Converters.Restrictions.IRestrictionHelper[] { documentsQuestionsObjs });


          var Dictionary = _SessionHolder.ObjectDataManager.GetChildren(
              new[] { BLSchema.DepartmentDictionary.Folder.OID },//Средство управления всеми подразделениями
              new[] { BLSchema.Folder.Attributes.Documents.Tag },//Теговый номер вложенного объекта "документ"
              (DS.TableRestriction)restrictionFolder);//Ограничения для использования
          if (Dictionary == null || Dictionary.Length == 0)
            continue;

          #endregion

          // Takes only this row's user OID out of the ActingActors of every document found.
          _SessionHolder.ObjectDataManager.RemoveChildren(Dictionary, new[] { new[] { Roles.Schema.PropertyTags.ActingActors } }, new DS.OID[][][] { new DS.OID[][] { new DS.OID[] { objectOIDs[i] } } });
        }

        catch (Exception e)
        {
          TraceSources.Main.Instance.TraceError($"{nameof(Employee)}.{nameof(Controller)}.{nameof(OnRowsDeleted)}:{e.ToString()}");
        }
      }
    }

    /// <summary>
    /// Удаление лишних сессионных объектов при удалении сотрудника.
    /// </summary>
    /// <param name="objectOIDs"></param>
    private void _DeleteSessionObjects(DS.OID[] objectOIDs)
    {
      //Необходимо получить имена сотрудников
      var actorNames = _SessionHolder.ObjectDataManager.GetObjectDisplayNames(objectOIDs);

      // actorNames is read with the same index as objectOIDs, so it is taken to be in the same
      // order. The names call sits outside the try. If it fails, the exception reaches
      // OnRowsDeleted's handler, and that row's document removal is skipped.
      for (int i = 0; i < objectOIDs.Length; i++)
      {
        try
        {
          // The session's display name must equal the user's display name.
          var restrictionSession = new Converters.Restrictions.PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, actorNames[i], DS.relopEQ.ConstVal);
          var restrictionSessionActor = new Converters.Restrictions.TableRestrictionHelper(4, new Converters.Restrictions.IRestrictionHelper[] { restrictionSession });

          // The property named by _UserTag must equal the user's OID, so sessions are also tied to
          // the user object itself.
          var restrictionSessionDeparment = new Converters.Restrictions.PropertyRestrictionHelper(_UserTag, objectOIDs[i], DS.relopEQ.ConstVal);
          var restrictionSessionDeparmentTable = new Converters.Restrictions.TableRestrictionHelper(4, new Converters.Restrictions.IRestrictionHelper[] { restrictionSessionDeparment });
          // Both table restrictions are wrapped into one restriction, which is passed to the
          // session search.
          var objres = new Converters.Restrictions.TableRestrictionHelper(0, new Converters.Restrictions.IRestrictionHelper[] { restrictionSessionActor, restrictionSessionDeparmentTable });


          // Looks in the UserSessions container of the user sessions dictionary.
          var res = _SessionHolder.ObjectDataManager.GetChildren(new[] { Schema.Objects.UserSessionsDictionary }, new[] { Schema.PropertyTags.UserSessions }, (DS.TableRestriction)objres, true, true);

          // A user with no matching sessions is skipped without error.
          if (res == null || res.Length == 0) continue;

          // Every session found for this user is deleted in one call.
          _SessionHolder.ObjectDataManager.DeleteObjects(res);
        }
        catch (Exception e)
        {
          TraceSources.Main.Instance.TraceError($"{nameof(Employee)}.{nameof(Controller)}.{nameof(_DeleteSessionObjects)}:{e.ToString()}");
        }
      }
    }

    /// <summary>
    /// Property changes are not handled by this controller.
    /// </summary>
    public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
    {
    }

    #endregion

    #region partie IDisposable
    /// <summary>
    /// Nothing is released here. The session holder is not disposed by this class.
    /// </summary>
    public void Dispose()
    {
    }
    #endregion
   
    /// <summary>
    /// Set once in the constructor. It gives access to the object data manager used for every
    /// search and update.
    /// </summary>
    private ApplicationServer.Utilities.SessionHolder _SessionHolder = null;
    /// <summary>
    /// Тег учетной записи деятельности пользователя.
    /// </summary>
    private DS.TPropertyTag _UserTag = Converters.PropertyTag.FromString("0x80000F00");
  }
}
