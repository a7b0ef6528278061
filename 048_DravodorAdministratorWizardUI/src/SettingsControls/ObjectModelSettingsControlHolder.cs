using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.AdministratorWizard.UI.SettingsControls
{
  /// <summary>
  /// Визуальный элемент управления, содержащий Inplace форму для редактирования свойств внутренних объектов.
  /// </summary>
  public class ObjectModelSettingsControlHolder : IDisposable
  {
    /// <summary>
    /// Уникальное имя формы настроек истории.
    /// </summary>
    private const string _HISTORY_SETTINGS_FORM_UNIQUE_NAME = "{68E4F2E7-2F23-4849-9CF2-FEF58CB2F97A}";

    /// <summary>
    /// Уникальное имя формы настроек почтового сервера.
    /// </summary>
    private const string _SERVER_SETTINGS_FORM_UNIQUE_NAME = "Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.MainSettingsForm";

    /// <summary>
    /// Уникальное имя формы интеграции с веб-порталом.
    /// </summary>
    private const string _WEB_PORTAL_INTEGRATION_FORM_UNIQUE_NAME = "WebPortalIntegrationManagementForm";

    /// <summary>
    /// Уникальное имя формы настроек WebXsp.
    /// </summary>
    private const string _WEBXSP_SETTINGS_FORM_UNIQUE_NAME = "Dravodor.JalmeZo.WebXsp.Plugin.Settings.SettingsForm";

    /// <summary>
    /// Уникальное имя формы выбора провайдеров электронной подписи.
    /// </summary>
    private const string _DIGITAL_SIGNATURE_PROVIDERS_CHOISE_FORM_UNIQUE_NAME = "Dravodor.JalmeZo.DigitalSignature.Plugin.ProviderChoiceForm";

    /// <summary>
    /// These form unique names are passed to the inplace form on every show, not only when it is
    /// first created.
    /// </summary>
    private static readonly string[] _VisibleFromUniqueNamesList =
    {
      _DIGITAL_SIGNATURE_PROVIDERS_CHOISE_FORM_UNIQUE_NAME,
      "{AD773CA3-931D-4ee7-BACC-D56AF95154C7}",
      _HISTORY_SETTINGS_FORM_UNIQUE_NAME,
      _SERVER_SETTINGS_FORM_UNIQUE_NAME,
      _WEB_PORTAL_INTEGRATION_FORM_UNIQUE_NAME,
      _WEBXSP_SETTINGS_FORM_UNIQUE_NAME,
    };
    
    /// <summary>
    /// Тип формы модели объектов
    /// </summary>
    private readonly Type _ObjectModelFormType;

    /// <summary>
    /// Идентификатор объекта настройки.
    /// </summary>
    private readonly OID _ObjectOID;

    /// <summary>
    /// Тэг контейнера, для которого открывается форма
    /// </summary>
    private readonly TPropertyTag? _ContextContainerTag;

    /// <summary>
    /// Основная форма.
    /// </summary>
    private readonly IMainForm _MainForm;

    /// <summary>     
    /// Метаданные для работы со свойствами внутреннего объекта.
    /// </summary>
    private IObjectHolder _ObjectHolder;

    /// <summary>
    /// _FormsSupport marks whether the form is built. It is null until the first successful show
    /// and again after ShutdownForm.
    /// </summary>
    private IFormInfo _ObjectModelFormInfo;
    private FormsSupport _FormsSupport;
    private SelectionContext _SelectionContext;

    /// <summary>     
    /// Конструктор.
    /// </summary>
    /// <param name="mainForm">Основная форма приложения.</param>
    /// <param name="objectModelFormType">Тип формы для редактирвоания объектов внутренних данных.</param>
    /// <param name="objectOID">Идентификатор объекта редактирования.</param>
    /// <param name="contextContainerTag">Тэг контейнера, для которого открывается форма.</param>
    public ObjectModelSettingsControlHolder(IMainForm mainForm, Type objectModelFormType, OID objectOID, TPropertyTag? contextContainerTag)
    {
      _MainForm = mainForm;
      _ObjectModelFormType = objectModelFormType;
      _ObjectOID = objectOID;
      _ContextContainerTag = contextContainerTag;
    }

    ///<summary>
    ///Конструктор.
    ///</summary>
    ///<param name="mainForm">Основная форма.</param>
    ///<param name="objectModelFormInfo">Форма модели объектов.</param>
    ///<param name="objectOID">Идентификатор объекта настройки.</param>
    ///<param name="contextContainerTag">Тэг контейнера, для которого открывается форма</param>
    public ObjectModelSettingsControlHolder(IMainForm mainForm, IFormInfo objectModelFormInfo, OID objectOID, TPropertyTag? contextContainerTag)
    {
      _MainForm = mainForm;
      _ObjectModelFormInfo = objectModelFormInfo;
      _ObjectOID = objectOID;
      _ContextContainerTag = contextContainerTag;
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="mainForm">Основная форма.</param>
    /// <param name="objectOID">Идентификатор объекта настройки.</param>
    public ObjectModelSettingsControlHolder(IMainForm mainForm, OID objectOID)
    {
      // With this constructor the context container tag stays null.
      _MainForm = mainForm;
      _ObjectOID = objectOID;
    }

    /// <summary>
    /// Показать контрол.
    /// </summary>
    public void ShowControl()
    {
      if (_FormsSupport == null)
      {
        // If the object cannot be opened, nothing is shown and _FormsSupport stays null, so the
        // next call tries again.
        _ObjectHolder = _MainForm.JalmeZoSession.OpenObject(_ObjectOID);
        if (_ObjectHolder == null)
          return;
        // The selection context covers this single object with no container attribute.
        _SelectionContext = new SelectionContext(_ObjectHolder, null);
        _FormsSupport = new FormsSupport(_SelectionContext,
                                         _ObjectHolder.Session.ViewSite,
                                         null,
                                         (Control)_MainForm.MainPanel);
        // The inplace control is docked and added to the main panel before the selection events
        // are raised.
        _FormsSupport.CurrentInplaceForm.Control.Dock = DockStyle.Fill;
        _MainForm.MainPanel.Controls.Add(_FormsSupport.CurrentInplaceForm.Control);
        _SelectionContext.DoSelect();
      }
      // This runs on every call, so a reused form is brought forward as well.
      _MainForm.ShowControl(_FormsSupport.CurrentInplaceForm.Control);
      // The names are appended after every show, not only after the first.
      _HideContainers();
    }

    /// <summary>
    /// Скрыть контейнеры.
    /// </summary>
    private void _HideContainers()
    {
      if (_FormsSupport != null && _FormsSupport.CurrentInplaceForm != null)
        _FormsSupport.CurrentInplaceForm.AppendVisibleFromUniqueName(_VisibleFromUniqueNamesList);
    }

    /// <summary>
    /// Сохранить изменения.
    /// </summary>
    public bool SaveChanges()
    {
      // ShowControl must have succeeded first, otherwise _SelectionContext is null. The selection
      // events are raised again, and the result is true only when a BeforeSelect handler
      // cancelled.
      return _SelectionContext.DoSelect();
    }

    /// <summary>
    /// Освободить ресурсы объекта.
    /// </summary>
    public void Dispose()
    {
      // The built form is released through ShutdownForm and the object reference is dropped.
      ShutdownForm();
      _ObjectHolder = null;
    }

    /// <summary>
    /// Выполнить процедуру закрытия формы администрирования.
    /// </summary>
    public void ShutdownForm()
    {
      if (_FormsSupport != null)
      {
        // After shutdown the next ShowControl reopens the object and builds a new form.
        _FormsSupport.Dispose();
        _FormsSupport = null;
      }
    }
  }
}
