/*
 * Turns one form holder and a render mode into the values a page needs to load it: either a body
 * URL and a toolbar URL, or, for a controller-backed container, a controller name, an action name
 * and a container model. _Initialize computes these in the constructor and again whenever
 * RenderMode is set, so a form can be switched between modes after creation. Name, FormUniqueName
 * and Icon read straight through to the holder's form info.
 */
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.View
{
  /// <summary>
  /// Контейнер с информацией для загрузки плагинов и представлений для страниц
  /// </summary>
  public class RenderFormInfo
  {
    private readonly FormInfoHolder _FormInfoHolder;

    private RenderMode _RenderMode;

    private readonly PartialFormModel _PartialFormModel;

    /// <summary>Конструктор</summary>
    public RenderFormInfo(FormInfoHolder formInfoHolder, RenderMode renderMode, PartialFormModel partialFormModel)
    {
      _FormInfoHolder = formInfoHolder;
      _RenderMode = renderMode;
      _PartialFormModel = partialFormModel;

      // Runs after all three fields are assigned because _Initialize reads each of them.
      _Initialize();
    }

    /// <summary>Режим работы формы</summary>
    public RenderMode RenderMode
    {
      get { return _RenderMode; }
      set
      {
        _RenderMode = value;
        _Initialize();
      }
    }

    /// <summary>Проверить наличие информации</summary>
    private void _Initialize()
    {
      // The four strings are cleared first so a mode change leaves no URL from the previous mode;
      // a null holder, a non-partial form or a document card stops here with them empty.
      Url = string.Empty;
      ToolBarUrl = string.Empty;
      ControllerName = string.Empty;
      ActionName = string.Empty;

      if (_FormInfoHolder == null)
      {
        return;
      }
      if (!(_FormInfoHolder.FormInfo is IPartialFormInfo item))
      {
        return;
      }
      if (item is IPartialDocumentCardInfo)
      {
        return;
      }
      if ((item is IPartialContainerInfo itemContainer))
      {
        if (!(itemContainer is IControllerFormInfo itemController))
        {
          return;
        }
        // This path reads _PartialFormModel.EditMode, so a container form needs a non-null model.
        // ShowInLoad is true only when both the form info and its holder ask for it.
        Model = new PartialContainerModel { ObjectModel = _PartialFormModel, ContainerTag = itemContainer.ContainerTag, EditMode = _PartialFormModel.EditMode, RenderMode = _RenderMode };
        ControllerName = itemController.ControllerName;
        ActionName = itemController.ActionName;
        ShowInLoad = itemController.ShowInLoad && _FormInfoHolder.ShowInLoad;
        return;
      }
      if (!(item is IToolBarInfo itemToolBar01))
      {
        itemToolBar01 = null;
      }
      // Example: in ToolbarOnly mode a toolbar form gets its own ToolBarUrl while a plain form
      // falls back to its body URL; BodyOnToolbar puts the body URL into the toolbar slot; All
      // fills both, leaving ToolBarUrl empty for a plain form.
      switch (_RenderMode)
      {
        case RenderMode.ToolbarOnly:
          ToolBarUrl = itemToolBar01 == null ? item.URL : itemToolBar01.ToolBarUrl;
          break;
        case RenderMode.BodyOnToolbar:
          ToolBarUrl = item.URL;
          break;
        case RenderMode.BodyOnly:
          Url = item.URL;
          break;
        case RenderMode.All:
          ToolBarUrl = itemToolBar01 == null ? string.Empty : itemToolBar01.ToolBarUrl;
          Url = item.URL;
          break;
      }
      Model = _PartialFormModel;
    }

    /// <summary>Url панели инструментов для формы</summary>
    public string ToolBarUrl { get; private set; }

    /// <summary>Модель формы</summary>
    public object Model { get; private set; }

    /// <summary>Имя формы</summary>
    public string Name
    {
      get { return _FormInfoHolder.FormInfo.Name; }
    }

    /// <summary>Уникальное имя формы</summary>
    public string FormUniqueName
    {
      get { return _FormInfoHolder.FormInfo.UniqueName; }
    }

    /// <summary>Имя иконки формы</summary>
    public string Icon
    {
      get { return _FormInfoHolder.FormInfo.Icon; }
    }

    /// <summary>Holder of information about partial form</summary>
    public FormInfoHolder FormInfoHolder
    {
      get { return _FormInfoHolder; }
    }

    /// <summary>Url для загрузки представления страницы</summary>
    public string Url { get; private set; }

    /// <summary>Имя MVC контроллера</summary>
    public string ControllerName { get; private set; }

    /// <summary>Имя MVC действия</summary>
    public string ActionName { get; private set; }

    /// <summary>
    /// Tells that the form controller must be show in the body <see cref="RenderMode.BodyOnly"/>
    /// for the first container.
    /// </summary>
    public bool ShowInLoad { get; set; }
  }
}
