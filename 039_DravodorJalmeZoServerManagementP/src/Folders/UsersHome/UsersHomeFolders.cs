/*
 * Lists the home folders of employee users. It walks every known user, skipping null entries and
 * the administrator. For each user it reads the entry point and the card category in one request
 * and keeps the user only when that category is or inherits the Employee category. The entry point
 * OID is taken as the home folder. Any exception while reading a user skips just that user, so the
 * result can silently omit users.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.UsersHome
{
  /// <summary>Папки домашних каталогов пользователей</summary>
  internal class UsersHomeFolders
  {
    /// <summary>Конструктор</summary>
    /// <param name="obj">Менеджер объектов базы данных</param>
    /// <param name="userManagment">Управление пользователями</param>
    public UsersHomeFolders(IObjectDataManager obj, IUserManagment userManagment)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");
      if (userManagment == null)
        throw new ArgumentNullException("userManagment");
      _Obj = obj;
      _UserManagment = userManagment;
    }

    /// <summary>Возвращает домашние папки пользователей</summary>
    public UserHome[] GetUsersHomeFolders()
    {
      var ret = new List<UserHome>();
      foreach (var uinfo in _UserManagment.UserInfos)
      {
        // The administrator account is never included, regardless of its card.
        if (uinfo == null ||uinfo.UserOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
          continue;

        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager catMan = _Obj.CategoriesManager;

        try
        {
          // Точка входа пользователя и категория его карточки
          ObjectProperty[] res = _Obj.GetProperties(uinfo.UserOID, 
            new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID });
          // Results are positional in request order, with res[0] the entry point and res[1] the
          // category; the tag checks below confirm each slot before its value is used.
          if (res == null || res.Length == 0)
            continue;
          if (!res[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint))
            continue;
          if (!res[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
            continue;

          // Идентификатор категории карточки сотрудника
          OID cardCatOID = res[1].Value.GetoidVal();

          // Проверка на то, относится ли эта категория к категории сотрудника
          if (!catMan.IsOrInheritedFrom(cardCatOID, Employee.Category.OID))
            continue;

          // Домашняя папка
          OID homeFolderOID = res[0].Value.GetoidVal();

          // The user's FullName becomes the display name, and the entry point becomes
          // HomeFolderID.
          var aucUser = new UserHome(uinfo.UserOID, uinfo.FullName, homeFolderOID);
          ret.Add(aucUser);
        }
        catch (Exception)
        {
        }
      }

      // Returns an empty array, not null, when no user qualifies.
      return ret.ToArray();
    }

    #region private

    private IObjectDataManager _Obj;
    private IUserManagment _UserManagment;

    #endregion
  }
}
