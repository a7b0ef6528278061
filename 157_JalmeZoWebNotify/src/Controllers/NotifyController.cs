using System;
using System.Web.Mvc;
using JalmeZo.Web.Notify.Models.NotifyObject;

namespace JalmeZo.Web.Notify.Controllers
{
  /// <summary>
  /// Контроллер для обработки нотификаций с клиента
  /// </summary>
  public class NotifyController : BaseNotifyController
  {
    /// <summary>
    /// Подписка на нотификацию с клиента
    /// </summary>
    /// <param name="notifyObjectInfo">Описание объекта на который подписываемся</param>
    /// <returns></returns>
    [HttpPost]
    public ActionResult SubscribeEvents(NotifyObjectInfo[] notifyObjectInfo)
    {
      // Errors are returned to the page as JSON instead of propagating out of the action.
      try
      {
        var notifyObjectManager = NotifyObjectManager;
        // Returning false tells the page that no session manager is available, rather than that
        // the subscription failed.
        if (notifyObjectManager == null)
          return JsonResult(false, JsonRequestBehavior.DenyGet);

        // A null or empty array from model binding is accepted and still answers true.
        notifyObjectManager.AddSubscriber(notifyObjectInfo);
        return JsonResult(true, JsonRequestBehavior.DenyGet);
      }
      catch (Exception ex)
      {
        return JsonError(ex, JsonRequestBehavior.DenyGet);
      }
    }

    /// <summary>
    /// Переподписка по описанию объекта с клиента
    /// </summary>
    /// <param name="notifyObjectInfo">Описание объекта для переподписки</param>
    /// <returns></returns>
    [HttpPost]
    public ActionResult ResubscribeEvents(NotifyObjectInfo[] notifyObjectInfo)
    {
      try
      {
        var notifyObjectManager = NotifyObjectManager;
        if (notifyObjectManager == null)
          return JsonResult(false, JsonRequestBehavior.DenyGet);

        // Replaces each listed connection's subscriptions per object with exactly the entries
        // sent.
        notifyObjectManager.ResubscribeEvents(notifyObjectInfo);
        return JsonResult(true, JsonRequestBehavior.DenyGet);
      }
      catch (Exception ex)
      {
        return JsonError(ex, JsonRequestBehavior.DenyGet);
      }
    }

    /// <summary>
    /// Запрос на удаление объекта-подписчика
    /// </summary>
    /// <param name="notifyObjectInfo">Описание объекта для удаления</param>
    /// <returns></returns>
    [HttpPost]
    public ActionResult UnsubscribeEvents(NotifyObjectInfo[] notifyObjectInfo)
    {
      try
      {
        var notifyObjectManager = NotifyObjectManager;
        if (notifyObjectManager == null)
          return JsonResult(false, JsonRequestBehavior.DenyGet);

        // Objects that are left with no subscribers are disposed and removed from the session.
        notifyObjectManager.RemoveSubscriber(notifyObjectInfo);
        return JsonResult(true, JsonRequestBehavior.DenyGet);
      }
      catch (Exception ex)
      {
        return JsonError(ex, JsonRequestBehavior.DenyGet);
      }
    }
  }
}
