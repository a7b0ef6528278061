/*
 * Sorts the visible forms of a page model into top, middle and bottom lists of forms and of
 * actions, each entry a RenderFormInfo whose render mode depends on the form's kind. Initialize
 * must be called before the lists are read, and it can be run again because sorting clears all six
 * lists first. After the lists are filled, the first form's toolbar moves into the top actions,
 * the first form may be flagged to show its container on load, and each action list is ordered by
 * position index. The public properties return array copies, so callers cannot change the lists.
 */
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using System.Collections.Generic;
using System.Linq;

namespace JalmeZo.Web.View
{
  /// <summary>Page view manager</summary>
  public class ViewManager
  {
    private readonly PartialFormModel _PartialFormModel;
    private readonly List<RenderFormInfo> _TopForms = new List<RenderFormInfo>();
    private readonly List<RenderFormInfo> _MiddleForms = new List<RenderFormInfo>();
    private readonly List<RenderFormInfo> _BottomForms = new List<RenderFormInfo>();
    private readonly List<RenderFormInfo> _TopActions = new List<RenderFormInfo>();
    private readonly List<RenderFormInfo> _MiddleActions = new List<RenderFormInfo>();
    private readonly List<RenderFormInfo> _BottomActions = new List<RenderFormInfo>();

    public ViewManager(PartialFormModel partialFormModel)
    {
      _PartialFormModel = partialFormModel;
    }

    public void Initialize()
    {
      // Without a model or session nothing is sorted and every list stays as it was, empty on a
      // fresh instance.
      if (_PartialFormModel == null || _PartialFormModel.JalmeZoSession == null)
      {
        return;
      }
      IEnumerable<FormInfoHolder> forms = _PartialFormModel.FormInfosHolders.Where(item => item.Visible);

      // If any visible holder is the object-properties form or the form-not-found form and the
      // acting user is not in the administrators group, the whole page shrinks to a single
      // form-not-found holder.
      if (forms.Count(item => item.IsName("JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo")
          || item.IsName(FormManager.FormNotFound.UniqueName)) > 0
          && !IsAdministatorCurrentUser)
      {
        forms = new[] { new FormInfoHolder { FormInfo = FormManager.FormNotFound } };
      }

      _SortAndInitialize(forms.ToArray());
    }

    private void _SortAndInitialize(FormInfoHolder[] formInfoHolders)
    {
      _TopForms.Clear();
      _MiddleForms.Clear();
      _BottomForms.Clear();
      _TopActions.Clear();
      _MiddleActions.Clear();
      _BottomActions.Clear();

      foreach (FormInfoHolder item in formInfoHolders)
      {
        // Document cards are skipped here; RenderFormInfo would leave them empty anyway.
        if (item.IsPartialDocumentCardInfo)
        {
          continue;
        }

        if (!item.IsPartialActionInfo && item.IsPartialFormInfo)
        {
          // A plain form with toolbar info renders both parts in All mode; without it, only its
          // body.
          var renderFormInfo = new RenderFormInfo(item, item.IsToolBarInfo ? RenderMode.All : RenderMode.BodyOnly, _PartialFormModel);
          _AddFormInfoToPage(renderFormInfo, item);
        }
        else if (item.IsPartialActionInfo)
        {
          // An action's body goes into the toolbar slot of its own position list, and an action
          // with toolbar info also gets a ToolbarOnly entry in the top actions.
          var renderFormInfo = new RenderFormInfo(item, RenderMode.BodyOnToolbar, _PartialFormModel);
          _AddActionInfoToPage(item.Position, renderFormInfo, item);

          if ((item).IsToolBarInfo)
          {
            var renderFormInfo_01 = new RenderFormInfo(item, RenderMode.ToolbarOnly, _PartialFormModel);
            _AddActionInfoToPage(PositionEnum.Top, renderFormInfo_01, item);
          }
        }
      }
      // Order matters: the toolbar move adds to _TopActions, so it precedes sorting, and it can
      // reset RenderMode, which re-runs initialization and recomputes ShowInLoad for containers,
      // so the show-on-load flag is set after it.
      _MoveFirstFormToolBarUp();
      _SetShowFirstContainer();
      _SortActions();
    }

    private void _SortActions()
    {
      _SortActions(_TopActions);
      _SortActions(_MiddleActions);
      _SortActions(_BottomActions);
    }

    private void _SortActions(List<RenderFormInfo> actions)
    {
      if (actions.Count == 0)
      {
        return;
      }

      // Entries are grouped by PositionIndex in ascending key order and keep their insertion order
      // within a group, with 0 used when the holder or form info is missing. Example: indices 5,
      // 0, 5, -1 come out as -1, 0, then the two 5s in their original order.
      SortedDictionary<int, List<RenderFormInfo>> sortHelper = new SortedDictionary<int, List<RenderFormInfo>>();

      foreach (RenderFormInfo renderFormInfo in actions)
      {
        int positionIndex = 0;
        if (renderFormInfo.FormInfoHolder != null
          && renderFormInfo.FormInfoHolder.FormInfo != null)
        {
          positionIndex = renderFormInfo.FormInfoHolder.FormInfo.PositionIndex;
        }

        List<RenderFormInfo> items;
        if (!sortHelper.TryGetValue(positionIndex, out items))
        {
          items = new List<RenderFormInfo>();
          sortHelper[positionIndex] = items;
        }
        items.Add(renderFormInfo);
      }

      // weave
      var weavedList = new List<RenderFormInfo>();

      foreach (KeyValuePair<int, List<RenderFormInfo>> keyItem in sortHelper)
      {
        if (keyItem.Value.Count == 0)
        {
          continue;
        }

        weavedList.AddRange(keyItem.Value);
      }

      actions.Clear();
      if (weavedList.Count != 0) actions.AddRange(weavedList);
    }

    private void _AddActionInfoToPage(PositionEnum position, RenderFormInfo renderFormInfo, FormInfoHolder formInfoHolder)
    {
      // Positions map to the top, middle and bottom lists in the same way as for forms; a value
      // outside these cases is added to no list.
      switch (position)
      {
        case PositionEnum.Top:
        case PositionEnum.Before:
        case PositionEnum.TopLeft:
        case PositionEnum.TopRight:
        case PositionEnum.TopWide:
          _TopActions.Add(renderFormInfo);
          break;
        case PositionEnum.Center:
        case PositionEnum.Right:
        case PositionEnum.Left:
        case PositionEnum.Page:
        case PositionEnum.Content:
        case PositionEnum.DocumentCard:
        case PositionEnum.NotSelected:
          _MiddleActions.Add(renderFormInfo);
          break;
        case PositionEnum.Bottom:
        case PositionEnum.BottomCenter:
        case PositionEnum.Hide:
          _BottomActions.Add(renderFormInfo);
          break;
      }
    }

    private void _AddFormInfoToPage(RenderFormInfo renderFormInfo, FormInfoHolder formInfoHolder)
    {
      switch (formInfoHolder.Position)
      {
        case PositionEnum.Top:
        case PositionEnum.Before:
        case PositionEnum.TopLeft:
        case PositionEnum.TopRight:
        case PositionEnum.TopWide:
          _TopForms.Add(renderFormInfo);
          break;
        case PositionEnum.Center:
        case PositionEnum.Right:
        case PositionEnum.Left:
        case PositionEnum.Page:
        case PositionEnum.Content:
        case PositionEnum.DocumentCard:
        case PositionEnum.NotSelected:
          _MiddleForms.Add(renderFormInfo);
          break;
        case PositionEnum.Bottom:
        case PositionEnum.BottomCenter:
        case PositionEnum.Hide:
          _BottomForms.Add(renderFormInfo);
          break;
      }
    }

    private void _MoveFirstFormToolBarUp()
    {
      if (_MoveFirstFormToolBarUp(_TopForms))
      {
        return;
      }
      if (_MoveFirstFormToolBarUp(_MiddleForms))
      {
        return;
      }
      _MoveFirstFormToolBarUp(_BottomForms);
    }

    /// <summary>
    /// Only the first form of the list is examined, and any non-empty list returns true, so the
    /// caller stops at the first list that has forms. A toolbar form there switches to BodyOnly and
    /// a ToolbarOnly copy joins the top actions.
    /// </summary>
    private bool _MoveFirstFormToolBarUp(List<RenderFormInfo> renderFormInfos)
    {
      foreach (RenderFormInfo renderFormInfo in renderFormInfos)
      {
        if (renderFormInfo.FormInfoHolder.IsToolBarInfo)
        {
          renderFormInfo.RenderMode = RenderMode.BodyOnly;
          _TopActions.Add(new RenderFormInfo(renderFormInfo.FormInfoHolder, RenderMode.ToolbarOnly, _PartialFormModel));
        }
        return true;
      }
      return false;
    }

    private void _SetShowFirstContainer()
    {
      if (_SetShowFirstContainer(_TopForms))
      {
        return;
      }
      if (_SetShowFirstContainer(_MiddleForms))
      {
        return;
      }
      _SetShowFirstContainer(_BottomForms);
    }

    /// <summary>
    /// Likewise only the first form counts; it is flagged to show on load only when it has a
    /// controller name, which RenderFormInfo sets just for controller-backed containers.
    /// </summary>
    private bool _SetShowFirstContainer(List<RenderFormInfo> renderFormInfos)
    {
      foreach (RenderFormInfo renderFormInfo in renderFormInfos)
      {
        if (!string.IsNullOrWhiteSpace(renderFormInfo.ControllerName))
        {
          renderFormInfo.ShowInLoad = true;
          return true;
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// True when the acting user belongs to the administrators group; false without a model or
    /// session.
    /// </summary>
    private bool IsAdministatorCurrentUser
    {
      get
      {
        if (_PartialFormModel == null || _PartialFormModel.JalmeZoSession == null)
        {
          return false;
        }

        return _PartialFormModel.JalmeZoSession.AccessControlManager.UserManagment
          .IsUserInGroup(_PartialFormModel.JalmeZoSession.ActAsUserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID);
      }
    }

    public RenderFormInfo[] TopForms { get { return _TopForms.ToArray(); } }

    public RenderFormInfo[] MiddleForms { get { return _MiddleForms.ToArray(); } }

    public RenderFormInfo[] BottomForms { get { return _BottomForms.ToArray(); } }

    public RenderFormInfo[] TopActions { get { return _TopActions.ToArray(); } }

    public RenderFormInfo[] MiddleActions { get { return _MiddleActions.ToArray(); } }

    public RenderFormInfo[] BottomActions { get { return _BottomActions.ToArray(); } }

    public bool ActionsExist { get { return (_BottomActions.Count > 0 || _MiddleActions.Count > 0 || _TopActions.Count > 0); } }
  }
}
