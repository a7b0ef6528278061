using System.Drawing;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.SettingsControls;

namespace Dravodor.AdministratorWizard.UI.UserSessions
{
  /// <summary>
  /// Визуальный элемент формы администрирования отобрадения отчетов.
  /// </summary>
  public class UserSessionsControlHolder : BaseSettingsControlHolder
  {
    /// <summary>
    /// Контейнер сессий.
    /// </summary>
    private UserSessionsContainer _UserSessionsContainer;

    /// <summary>     
    /// Конструктор.
    /// </summary>
    /// <param name="mainForm">Основная форма приложения.</param>
    public UserSessionsControlHolder(IMainForm mainForm)
      : base(mainForm)
    {
    }
    /// <summary>
    /// Уникальное внутреннее имя компонента.
    /// </summary>
    public override string UniqueName
    {
      // The name comes from the full type name, so renaming or moving the class changes it.
      get { return typeof(UserSessionsControlHolder).FullName; }
    }

    /// <summary>
    /// Имя компонента.
    /// </summary>
    public override string DisplayName
    {
      get { return Resource.UserSessions; }
    }

    /// <summary>
    /// Описании компонента.
    /// </summary>
    public override string Description
    {
      get { return Resource.UserSessions; }
    }

    /// <summary>
    /// Пиктограмма компонента.
    /// </summary>
    public override Image Image
    {
      get { return Resource.UserSessionsIco; }
    }

    /// <summary>
    /// Создать контейнер сессий при необходимости.
    /// </summary>
    private void _CreateUserSessionsContainerIfNeed()
    {
      // The container is created on the first show and reused afterwards, so later shows only
      // bring it forward.
      if (_UserSessionsContainer != null)
        return;
      _UserSessionsContainer = new UserSessionsContainer(_MainForm.DravodorAdministrativeSession);
      _UserSessionsContainer.Dock = DockStyle.Fill;
      // It is added to the main form before ShowControl below asks the form to show it.
      _MainForm.AddControl(_UserSessionsContainer);
    }

    /// <summary>
    /// Показать контрол.
    /// </summary>
    public override Control ShowControl()
    {
      _CreateUserSessionsContainerIfNeed();
      _MainForm.ShowControl(_UserSessionsContainer);
      return _UserSessionsContainer;
    }

    /// <summary>
    /// Ссылка на справку.
    /// </summary>
    public override string Url
    {
      get
      {
        // The help link is empty until the panel has been shown once, because the container is
        // created lazily.
        if (_UserSessionsContainer == null)
          return string.Empty;
        return _UserSessionsContainer.Url;
      }
    }
  }
}
