using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.NavigationList;

namespace Dravodor.AdministratorWizard.UI.SettingsControls
{
  /// <summary>
  /// Базовый класс для визуальных элементов настроек.
  /// </summary>
  public abstract class BaseSettingsControlHolder : ISettingsControlHolder, IDisposable
  {
    /// <summary>
    /// Основная форма приложения.
    /// </summary>
    protected IMainForm _MainForm;

    /// <summary>     
    /// Конструктор.
    /// </summary>
    /// <param name="mainForm">Основная форма приложения.</param>
    public BaseSettingsControlHolder(IMainForm mainForm)
    {
      // Every holder starts visible, and subclasses may override Visible.
      _MainForm = mainForm;
      Visible = true;
    }

    /// <summary>
    /// Уникальное внутреннее имя компонента.
    /// </summary>
    public abstract string UniqueName { get; }

    /// <summary>
    /// Имя компонента.
    /// </summary>
    public abstract string DisplayName { get; }

    /// <summary>
    /// Описании компонента.
    /// </summary>
    public abstract string Description { get; }

    /// <summary>
    /// Пиктограмма компонента.
    /// </summary>
    public abstract Image Image { get; }

    /// <summary>
    /// Видимость
    /// </summary>
    public virtual bool Visible { get; set; }

    /// <summary>
    /// Показать контрол.
    /// </summary>
    public abstract Control ShowControl();

    /// <summary>
    /// Сохранить изменения.
    /// </summary>
    public virtual bool SaveChanges()
    {
      // By default a holder has nothing to save and reports false.
      return false;
    }

    /// <summary>
    /// Создать навигационный элемент по имени.
    /// </summary>
    /// <param name="imageList">Список изображений.</param>
    public virtual NavigationListItemInfo CreateNavigationListItemInfo(ImageList imageList)
    {
      // The holder itself is the item payload, so choosing the item in navigation leads back to
      // this holder.
      return new NavigationListItemInfo(DisplayName, UniqueName, Image, this);
    }

    /// <summary>
    /// Ссылка на справку.
    /// </summary>
    public abstract string Url { get; }

    /// <summary>
    /// Выполнить процедуру закрытия формы администрирования.
    /// </summary>
    public virtual void Dispose()
    {
    }
  }
}
