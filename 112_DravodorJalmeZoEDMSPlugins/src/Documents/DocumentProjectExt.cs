/*
 * Adds a "create new version" toolbar command for objects of the projecting category in object
 * browser and window form views. InstallCommands records each view context once and, on the first
 * successful call, builds the action and puts its button on the main tool strip. UpdateCommands
 * then shows and enables the action only for a single selected saved object that passes the
 * version-tracking and modify-permission checks, and remembers that object as the target.
 * Performing the action opens the version-creation dialog for the target. Shutdown unhooks and
 * disposes the action and removes its button, and ProjectState works out the target's project
 * state once and caches it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema;
using Dravodor.JalmeZo.Versioning.Plugin.Documents.Forms.NewVersionDialog;
using Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog;
using DocumentProjectState = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState;
using IDocumentProjectManagement2 = Dravodor.JalmeZo.ExternalModules.EDMS.IDocumentProjectManagement2;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
  public class DocumentProjectExt : ICommandsExtension, IDisposable
  {

    #region Управление расширением

    /// <summary>
    /// Returns false and installs nothing outside the object browser and window form, or when there
    /// is no main tool strip; otherwise it returns true. The site is resolved again on every call,
    /// either from the context form itself or from a default window form's inplace container,
    /// before the per-context check.
    /// </summary>
    public bool InstallCommands (ViewContext viewContext, IViewSite viewSite, 
                  ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
    {
      if ((viewContext != ViewContext.ObjectBrowser && viewContext != ViewContext.WindowForm) ||
           toolStripProvider.MainToolStrip == null)
        return false;

      IInplaceFormCollectionContainer formContainer = viewSite.ContextForm as IInplaceFormCollectionContainer;
      _Site = null;
      if (formContainer == null)
      {
        IDefaultWindowForm defaultWindow = viewSite.ContextForm as IDefaultWindowForm;
        if (defaultWindow != null)
          formContainer = defaultWindow.InplaceFormCollectionContainer;
      }
      if(formContainer != null)
        _Site = formContainer as IObjectSite;
      //contex inst
      if (_InstalledContexts.ContainsKey(viewContext))
        return true;
      // Only the key is read, so the dictionary acts as a set. A later call for the same context
      // returns true earlier and does not touch the tool strip.
      _InstalledContexts[viewContext] = null;
      _InitializeActions(toolStripProvider); // полная инициализация

      return true;
    }

    /// <summary>
    /// Инициализация элементов
    /// </summary>
    /// <param name="toolStripProvider"></param>
    private void _InitializeActions(IToolStripProvider toolStripProvider)
    {
      // The action is created at most once per extension, and not at all if the tool strip already
      // holds an item with the action's name. In that case no button is added and
      // _ToolStripProvider stays unset.
      if (_ActionCreateNewVersion != null)
        return;

      if (toolStripProvider.MainToolStrip.Items.ContainsKey(ActionNames.ActionCreateNewVersion))
        return;

      _ActionCreateNewVersion = new FUIS.Action();
      _ActionCreateNewVersion.Name = ActionNames.ActionCreateNewVersion;
      _ActionCreateNewVersion.Description = Resources.ActionCreateNewVersion;
      _ActionCreateNewVersion.Image = Resources.image_CreateNewVersion;
      _ButtonCreateNewVersion = _ActionCreateNewVersion.CreateToolStripButton();
      _ActionCreateNewVersion.Perform += new EventHandler(_ActionCreateNewVersion_Perform);

      toolStripProvider.MainToolStrip.Items.Add(_ButtonCreateNewVersion);

      // The provider is kept so that Shutdown removes the button from the same tool strip it was
      // added to.
      _ToolStripProvider = toolStripProvider;
    }

    void _ActionCreateNewVersion_Perform(object sender, EventArgs e)
    {
      _CreateNewVersion();
    }

    #endregion Управление расширением

    #region Установка элементов

    public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite,
                                       ISelectionContext selectionContext, out System.Windows.Forms.ToolStripItem[] contextMenuItems)
    {
      // This extension never adds context menu items.
      contextMenuItems = null;
      return false;
    }

    /// <summary>
    /// Unsaved objects return false. A missing or absent TrackVersions attribute returns true
    /// without any access check, and a false value returns false. Only a true value leads to the
    /// modify-permission query, whose one-element result for this object's id decides visibility.
    /// </summary>
    protected bool _IsCommandCreateNewVersionVisible(IObjectHolder objectHolder)
    {
      if (objectHolder.IsNew)
        return false;
      IObjectPropertyHolder trackVersions = objectHolder[ApplicationServer.VersionsManagement.Schema.Object.Attributes.TrackVersions.Tag];
      if (trackVersions == null || !trackVersions.Exists)
        return true;
      if (!trackVersions.BoolValue)
        return false;
      return (objectHolder as ISessionHolder).Session.ObjectDataManager.AccessControlManager.CanIModifyObjects(
              new DS.OID[] { objectHolder.Id })[0];
    }

    #endregion Установка элементов

    #region Обновление элементов панелей

    /// <summary>
    /// Обновление команды
    /// </summary>
    /// <param name="viewContext"></param>
    /// <param name="viewSite"></param>
    /// <param name="selectionContext"></param>
    public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
    {
      // Both flags start false and the target is cleared. An empty selection, a multi-selection or
      // a non-projecting object therefore hides and disables the command and leaves no previous
      // target behind. Visible and enabled are always equal here.
      bool isVisible = false; bool isEnabled = false;
      _ObjectHolder = null;
      if (selectionContext.Count == 1)
      {
        IObjectHolder objectHolder = selectionContext[0].Object;
        ICategoryDescriptionHolder category = objectHolder.Category;
        // IsOrInheritedFrom also accepts categories that inherit from the projecting category.
        if (category != null && category.IsOrInheritedFrom(DocumentProjectExtInfo.PROJECTING_CATEGORY_NAME))
        {
          isVisible = isEnabled = this._IsCommandCreateNewVersionVisible(objectHolder);
          if (isVisible)
            _ObjectHolder = objectHolder;
        }
      }
      // The action is null when installation skipped it because the tool strip already held that
      // name, so nothing is updated then.
      if (_ActionCreateNewVersion != null)
      {
        _ActionCreateNewVersion.Enabled = isEnabled;
        _ActionCreateNewVersion.Visible = isVisible;
      }
    }

    #endregion Обновление панелей

    #region Деинициализация и освобождение ресурсов

    /// <summary>
    /// The steps run in order: unhook the Perform handler, dispose the action, then remove its
    /// button. Button removal happens only when this extension created the action.
    /// </summary>
    public void Shutdown()
    {
      _InstalledContexts = null;
      if (_ActionCreateNewVersion != null)
      {
        _ActionCreateNewVersion.Perform -= new EventHandler(_ActionCreateNewVersion_Perform);

        Disposable.TryDisposeAndClear(ref _ActionCreateNewVersion);
        _ToolStripProvider.MainToolStrip.Items.Remove(_ButtonCreateNewVersion);
        _ToolStripProvider = null;
        _ButtonCreateNewVersion = null;
      }

    }
    /// <summary>
    /// Acts on the target set by the last UpdateCommands and keeps a wait cursor for the whole
    /// dialog lifetime. The helper is tied to both the dialog and the target, and its
    /// VersionCreated handler is detached in finally even if ShowDialog throws. On OK,
    /// ResetProperties is called for the target's id with an empty tag list.
    /// </summary>
    protected void _CreateNewVersion()
    {
      using (new FUIS.SystemWaitCursor())
      {
        using (JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog.ICreateVersionDialog createVersionDlg = new Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog.CreateVersionDialog(((ISessionHolder)_ObjectHolder).Session))
        {
          // Settings are loaded before the dialog is shown, and only when the dialog supports
          // IPersistComponentSettings. They are saved under this extension's full type name.
          IPersistComponentSettings setting = createVersionDlg as IPersistComponentSettings;
          if (setting != null)
          {
            setting.SaveSettings = true;
            setting.SettingsKey = GetType().FullName;
            setting.LoadComponentSettings();
          }
          using (Dravodor.JalmeZo.Versioning.Plugin.Documents.Forms.NewVersionDialog.NewVersionHelper helper =
                    new Dravodor.JalmeZo.Versioning.Plugin.Documents.Forms.NewVersionDialog.NewVersionHelper(createVersionDlg, _ObjectHolder))
          {
            helper.VersionCreated += helper_VersionCreated;
            try
            {
              if (createVersionDlg.Form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
              {
                ((ISessionHolder)_ObjectHolder).Session.CacheManager.ResetProperties(_ObjectHolder.Id, new DS.TPropertyTag[0]);
              }
            }
            finally
            {
              helper.VersionCreated -= helper_VersionCreated;
            }
          }
        }
      }
    }

    void helper_VersionCreated(object sender, EventArgs e)
    {
    }

    #endregion Деинициализация

    #region Вспомогательные методы, свойства
    /// <summary>
    /// состояние контекста б/д
    /// </summary>
    public DocumentProjectState ProjectState
    {
      get
      {
        // Once a value is computed or assigned, it is returned until the setter replaces it. For a
        // saved object, the state comes from the EDMS module's IDocumentProjectManagement2,
        // obtained through an InterfaceHolder on the object's session and released right after
        // GetState.
        if (!__ProjectState.HasValue)
        {
          // A new object has no server state yet, so its state is inferred from the folder it is
          // created in: "Projects" means a project the current user creates, any other folder means no project.
          if (_ObjectHolder.IsNew)
          {
            // The comparison is exact and case-sensitive. A parent without a unique name gives
            // string.Empty, which does not match, so the result is NotInProject.
            if (this.GetParentFolderUniqName() == FOLDER_NAME_PROJECTS)
              __ProjectState = DocumentProjectState.CreatingProject | DocumentProjectState.ProjectIsCreatedByMe;
            else
              __ProjectState = DocumentProjectState.NotInProject;
          }
          else
          using (InterfaceHolder<IDocumentProjectManagement2> 
                    iProjecting = new InterfaceHolder<IDocumentProjectManagement2>(((ISessionHolder)_ObjectHolder).Session, "EDMS", typeof(IDocumentProjectManagement2).ToString()))
            __ProjectState = iProjecting.Interface.GetState(_ObjectHolder.Id);
        }
        return __ProjectState.Value;
      }
      set
      {
        __ProjectState = value;
      }
    }

    /// <summary>
    /// Имя текущего папки для объекта
    /// </summary>
    public string GetParentFolderUniqName()
    {
      // The parent's fetched UniqueName is reset before it is read so the value is fetched again.
      // An absent attribute gives string.Empty.
      IObjectHolder parent = _ObjectHolder.Parent;
      (parent as IFetchedAttributes).ReSetFetchedAttributes(new DS.TPropertyTag[] { PropertyTags.UniqueName });
      IObjectPropertyHolder uname = parent[PropertyTags.UniqueName];
      if (uname == null || !uname.Exists)
        return string.Empty;
      return uname.StringValue;
    }
   
    #endregion Вспомогательные методы

    #region Инициализация и поля
    protected void _InitFields()
    { 
    }

    /// <summary>
    /// The keys are the view contexts that InstallCommands has already handled.
    /// </summary>
    private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
    #endregion

    #region Поля и свойства

    private IObjectSite _Site;
    private FUIS.Action _ActionCreateNewVersion;
    private System.Windows.Forms.ToolStripButton _ButtonCreateNewVersion;
    private IToolStripProvider _ToolStripProvider;
    /// <summary>
    /// This is the target chosen by UpdateCommands and is null while the command is hidden.
    /// _CreateNewVersion, ProjectState and GetParentFolderUniqName all read it.
    /// </summary>
    private IObjectHolder _ObjectHolder;
    private const string FOLDER_NAME_PROJECTS = "Projects";
    /// <summary>
    /// Holds the cached ProjectState value; null means it has not been computed or set yet.
    /// </summary>
    private DocumentProjectState? __ProjectState;

    #endregion Поля и свойства

    #region IDisposable Members

    public void Dispose()
    {
    }

    #endregion

  }
}
