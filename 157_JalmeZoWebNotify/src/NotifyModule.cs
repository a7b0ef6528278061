using System;
using System.Collections.Generic;

using JalmeZo.Web.Modules;

namespace JalmeZo.Web.Notify
{
  /// <summary>
  /// Модуль оповещений
  /// </summary>
  public class NotifyModule : BaseModule
  {
    /// <summary>
    /// Возвращает заголовок модуля
    /// </summary>
    public override String Title { get { return "NotifyModule"; } }

    /// <summary>
    /// Возвращает текущую версию модуля
    /// </summary>
    public override Version Version { get { return new Version(1, 0, 0, 0); } }

    /// <summary>
    /// Подключение пользовательских скриптов к странице.
    /// </summary>
    /// <param name="scriptLists">Набор скриптов</param>
    public override void RegisterScript(IList<String> scriptLists)
    {
      // The manager script is listed before the connection script; the base class then appends its
      // own entries after these.
      _AddToList(scriptLists, "Scripts.notify-item-manager.js");
      _AddToList(scriptLists, "Scripts.signalR-connection.js");
      base.RegisterScript(scriptLists);
    }

    /// <summary>
    /// Вывод контента на страницу.
    /// </summary>
    /// <param name="contentLists">Набор контента</param>
    public override void RegisterAdditionalContent(IList<String> contentLists)
    {
      // Adds no content of its own; the override only passes through to the base list.
      base.RegisterAdditionalContent(contentLists);
    }

    /// <summary>
    /// Подключение пользовательских стилей к странице.
    /// </summary>
    /// <param name="styleLists">Набор стилей</param>
    public override void RegisterStyle(IList<String> styleLists)
    {
      base.RegisterStyle(styleLists);
    }

  }
}
