using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.AdministratorWizard.UI.Statistic
{
  /// <summary>
  /// Визуальный элемент формы администрирования статистики использования.
  /// </summary>
  public class StatisticControlHolder : BaseSettingsControlHolder
  {
    /// <summary>
    /// Визуальный элемент редактирования настроек статистики использования.
    /// </summary>
    private ObjectModelSettingsControlHolder _StatisticObjectModelSettingsControlHolder;

    /// <summary>     
    /// Конструктор.
    /// </summary>
    /// <param name="mainForm">Основная форма приложения.</param>
    public StatisticControlHolder(IMainForm mainForm)
      : base(mainForm)
    {
    }
    /// <summary>
    /// Уникальное внутреннее имя компонента.
    /// </summary>
    public override string UniqueName
    {
      get { return typeof(StatisticControlHolder).FullName; }
    }

    /// <summary>
    /// Имя компонента.
    /// </summary>
    public override string DisplayName
    {
      get { return Resource.WorkStatistics; }
    }

    /// <summary>
    /// Описании компонента.
    /// </summary>
    public override string Description
    {
      get { return Resource.WorkStatistics; }
    }

    /// <summary>
    /// Пиктограмма компонента.
    /// </summary>
    public override System.Drawing.Image Image
    {
      get { return Resource.document_gear; }
    }

    /// <summary>
    /// The settings editor is built on the first show and reused. Null is returned because the
    /// editor places its own control in the main panel.
    /// </summary>
    public override System.Windows.Forms.Control ShowControl()
    {
      if (_StatisticObjectModelSettingsControlHolder == null)
        _StatisticObjectModelSettingsControlHolder = new ObjectModelSettingsControlHolder(_MainForm, Settings.Object.OID);
      _StatisticObjectModelSettingsControlHolder.ShowControl();
      // This help link must stay equal to the value returned by Url below.
      _MainForm.ShowHelpUrl("000000048F71196AA844462C84A04BC0423D9563");
      return null;
    }

    /// <summary>
    /// Before the first show there is no editor, so the base result of false is returned.
    /// </summary>
    public override bool SaveChanges()
    {
      if (_StatisticObjectModelSettingsControlHolder != null)
        return _StatisticObjectModelSettingsControlHolder.SaveChanges();
      return base.SaveChanges();
    }

    public override void Dispose()
    {
      // The editor is released before the base class is disposed.
      Disposable.TryDisposeAndClear(ref _StatisticObjectModelSettingsControlHolder);
      base.Dispose();
    }

    /// <summary>
    /// Ссылка на справку.
    /// </summary>
    public override string Url
    {
      get
      {
        return "000000048F71196AA844462C84A04BC0423D9563";
      }
    }
  }
}
