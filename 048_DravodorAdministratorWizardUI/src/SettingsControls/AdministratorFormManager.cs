/*
 * Finds the administrator forms that plugins publish, keeps those whose license module is
 * available, and offers them to the wizard as list-view items or as navigation entries, each
 * carrying its form info. Showing a form maps that info to one ObjectModelSettingsControlHolder,
 * which is created on the first show and kept in a dictionary. Later shows, saves and shutdowns of
 * the same info reach that same holder. Save and shutdown do nothing for a form that has never
 * been shown.
 */
using Dravodor.AdministratorWizard.UI.ExternalModules;
using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DS;

namespace Dravodor.AdministratorWizard.UI.SettingsControls
{
  /// <summary>
  /// Класс для работы с пользовательскими формами.
  /// </summary>
  public class AdministratorFormManager
  {
    /// <summary>
    /// Менеджер модулей.
    /// </summary>
    private readonly ExternalModulesHelper _ExternalModulesHelper;

    /// <summary>
    /// Сессия.
    /// </summary>
    private readonly IJalmeZoSession _JalmeZoSession;

    /// <summary>
    /// Визуальные элементы форм администрирования для администраторских пользовательских объектов.
    /// </summary>
    private readonly Dictionary<IAdministratorFormInfo, ObjectModelSettingsControlHolder> _DynamicAdministratorForm =
      new Dictionary<IAdministratorFormInfo, ObjectModelSettingsControlHolder>();

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="jalmeZoSession">Сессия.</param>
    public AdministratorFormManager(IJalmeZoSession jalmeZoSession)
    {
      _JalmeZoSession = jalmeZoSession;
      _ExternalModulesHelper = new ExternalModulesHelper(jalmeZoSession);
    }

    /// <summary>
    /// Recomputed on every read: null when the plugin manager has no form list, and an empty array
    /// when none of the listed forms passes the availability check.
    /// </summary>
    private IAdministratorFormInfo[] VisibleAdministratorFormInfos
    {
      get
      {
        var administratorFormInfos = PluginManagment.AdministratorFormInfos;
        if (administratorFormInfos == null)
          return null;
        return administratorFormInfos.Where(_AdministratorFormInfoIsVisible).ToArray();
      }
    }

    private bool _AdministratorFormInfoIsVisible(IAdministratorFormInfo administratorFormInfo)
    {
      // A form is visible when the modules helper, built from this session, reports its license
      // module as available for the form's object.
      return _ExternalModulesHelper.IsModuleAvailable(administratorFormInfo.LicenseModuleName, administratorFormInfo.ObjectOID);
    }

    /// <summary>
    /// Добавить динамические формы администрирования для администраторских пользовательских объектов.
    /// </summary>
    /// <param name="listView">Коллекция для добавления динамических формы администрирования.</param>
    /// <param name="imageList">Список изображений для добавления иконки формы администрирования.</param>
    public void AddDynamicAdministratorForm(ListView listView, ImageList imageList)
    {
      var administratorFormInfos = VisibleAdministratorFormInfos;
      if (administratorFormInfos == null)
        return;
      foreach (var administratorFormInfo in administratorFormInfos)
      {
        // Icons are keyed by UniqueName, and this check stops a second image being added under the
        // same key. If two infos share a name, both use the first one's image, and IndexOfKey
        // finds the slot whether it was added now or on an earlier call.
        if (!imageList.Images.ContainsKey(administratorFormInfo.UniqueName))
          imageList.Images.Add(administratorFormInfo.UniqueName, administratorFormInfo.Image);
        var imagesIndex = imageList.Images.IndexOfKey(administratorFormInfo.UniqueName);
        var item = new ListViewItem();
        item.ImageIndex = imagesIndex;
        item.Text = administratorFormInfo.DisplayName;
        // Tag holds the form info, the value that the show, save and shutdown methods take to find
        // its holder.
        item.Tag = administratorFormInfo;
        item.Name = administratorFormInfo.UniqueName;
        listView.Items.Add(item);
      }
    }

    /// <summary>
    /// Показать динамическую форму администрирования для административного объекта.
    /// </summary>
    /// <param name="mainForm">Основная форма.</param>
    /// <param name="administratorFormInfo">Информация о форме администрирования.</param>
    public void ShowAdministratorForm(IMainForm mainForm, IAdministratorFormInfo administratorFormInfo)
    {
      // Nothing is shown when either argument is null or when the form's object does not exist in
      // the session.
      if (mainForm == null || administratorFormInfo == null || !_JalmeZoSession.ObjectDataManager.GetExistance(administratorFormInfo.ObjectOID))
        return;
      // The categories are requested for a single OID, so element 0 is that object's category.
      var categoryDescription = _JalmeZoSession.CategoriesManager.GetObjectsCategories(new[] { administratorFormInfo.ObjectOID })[0];
      var formsInfo = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { categoryDescription.Name }, null);
      // The inplace form lookup only acts as a gate: exactly one form must be registered for the
      // category, or the method returns without creating or showing anything. The holder opens its
      // own form from the object.
      if (formsInfo == null || formsInfo.Length != 1)
        return;
      ObjectModelSettingsControlHolder objectModelFormWrapper;
      // There is one holder per form info: the first show creates it and later shows reuse it. The
      // holder builds its inplace form only while it has none, so after ShutdownForm the next show
      // rebuilds it.
      if (!_DynamicAdministratorForm.TryGetValue(administratorFormInfo, out objectModelFormWrapper))
      {
        objectModelFormWrapper = new ObjectModelSettingsControlHolder(mainForm, administratorFormInfo.ObjectOID);
        _DynamicAdministratorForm[administratorFormInfo] = objectModelFormWrapper;
      }
      objectModelFormWrapper.ShowControl();
      mainForm.ShowHelpUrl(administratorFormInfo.HelpUrl);
    }

    /// <summary>
    /// Сохранить форму администрирования.
    /// </summary>
    /// <param name="administratorFormInfo">Информация о форме администрирования.</param>
    public bool SaveAdministratorForm(IAdministratorFormInfo administratorFormInfo)
    {
      ObjectModelSettingsControlHolder objectModelFormWrapper;
      // Returns false for a form that was never shown here; otherwise returns whatever the
      // holder's SaveChanges reports.
      if (!_DynamicAdministratorForm.TryGetValue(administratorFormInfo, out objectModelFormWrapper))
        return false;
      return objectModelFormWrapper.SaveChanges();
    }

    /// <summary>
    /// Получить массив информации о динамических формах администрирования.
    /// </summary>
    /// <param name="imageList">Список изображений для добавления иконки формы администрирования.</param>
    public NavigationListItemInfo[] GetNavigationListItemInfos(ImageList imageList)
    {
      var administratorFormInfos = VisibleAdministratorFormInfos;
      if (administratorFormInfos == null)
        return null;
      var list = new List<NavigationListItemInfo>();
      foreach (var administratorFormInfo in administratorFormInfos)
      {
        // Same icon registration as in AddDynamicAdministratorForm. The image passed on is read
        // back from the list, so a shared UniqueName yields the first registered image.
        if (!imageList.Images.ContainsKey(administratorFormInfo.UniqueName))
          imageList.Images.Add(administratorFormInfo.UniqueName, administratorFormInfo.Image);
        var imagesIndex = imageList.Images.IndexOfKey(administratorFormInfo.UniqueName);
        list.Add(new NavigationListItemInfo(administratorFormInfo.DisplayName, administratorFormInfo.UniqueName, imageList.Images[imagesIndex], administratorFormInfo));
      }
      return list.ToArray();
    }

    /// <summary>
    /// Выполнить процедуру закрытия формы администрирования.
    /// </summary>
    /// <param name="administratorFormInfo">Информация о форме администрирования.</param>
    public void ShutdownForm(IAdministratorFormInfo administratorFormInfo)
    {
      ObjectModelSettingsControlHolder objectModelFormWrapper;
      // The holder stays in the dictionary after shutdown, so a later ShowAdministratorForm for
      // the same info reuses it.
      if (!_DynamicAdministratorForm.TryGetValue(administratorFormInfo, out objectModelFormWrapper))
        return;
      objectModelFormWrapper.ShutdownForm();
    }
  }
}
