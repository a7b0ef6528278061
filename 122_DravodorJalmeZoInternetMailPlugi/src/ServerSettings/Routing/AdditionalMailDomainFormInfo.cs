using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
  /// <summary>
  /// Описатель панели свойств расширения "Дополнительный домен отправителя".
  /// </summary>
  public class AdditionalMailDomainFormInfo : IFormInfo, ICommandsInfo
  {
    /// <summary>
    /// Контекст, в котором используется расширение.
    /// </summary>
    public FormContext Context
    {
      // Routing context with High priority decides where and in what order the host creates this
      // panel.
      get { return FormContext.Inplace; }
    }

    /// <summary>
    /// Приоритет создания формы.
    /// </summary>
    public FormPriority Priority
    {
      get { return FormPriority.High; }
    }

    /// <summary>
    /// Метод, создающий экземпляр панели свойств объекта.
    /// </summary>
    /// <returns>Экземпляр панели свойств объекта.</returns>
    public IForm CreateInstance()
    {
      return new AdditionalMailDomain();
    }

    /// <summary>
    /// Метод, создающий копию объекта.
    /// </summary>
    /// <returns>Экземпляр нового объекта.</returns>
    public IFormInfo Clone()
    {
      return new AdditionalMailDomainFormInfo();
    }


    /// <summary>
    /// Свойство, возвращающее иконку расширения.
    /// </summary>
    public System.Drawing.Image Icon
    {
      // Returns no icon of its own.
      get { return null; }
    }

    /// <summary>
    /// Свойство, возвращающее уникальное имя расширения.
    /// </summary>
    public string UniqueName
    {
      get { return Routing.AdditionalMailDomain.UniqueName; }
    }

    /// <summary>
    /// Свойство, возвращающее описательное имя расширения.
    /// </summary>
    public string Name
    {
      get { return Resource.AdditionalMailDomain; }
    }

    /// <summary>
    /// Свойство, возвращающее описание расширения.
    /// </summary>
    public string Description
    {
      get { return Resource.AdditionalMailDomainDesc; }
    }


    /// <summary>
    /// Свойство, возвращающее имена категорий, с которыми ассоциирован данный объект.
    /// </summary>
    public string[] CategoryNames
    {
      get
      {
        // The panel is bound to objects in this category only; the string must match the category
        // name the objects carry, or the panel is never offered.
        return new string[]
        {
          "JalmeZo.Messaging.Transports.InternetMail.MailServer.OutboundChannel.AdditionalMailDomain"
        };
      }
    }


    /// <summary>
    /// Метод, возвращающий имена атрибутов, которые необходимо отображать на панели свойств.
    /// </summary>
    /// <param name="categoryName">Имя категории, загружаемой в панель свойств.</param>
    public string[] GetCategoryAttributeNames( string categoryName )
    {
      // Returning null leaves the choice of attributes to the host; the panel reads only the
      // display name itself.
      return null;
    }


    public IActionInfo[] ActionInfos
    {
      get
      {
        // Only the standard property-panel actions are offered, with nothing specific to this
        // panel.
        List<IActionInfo> infos = new List<IActionInfo>();
        infos.AddRange( BasePropertiesControlActions.ActionInfos );
        return infos.ToArray();
      }
    }
  }
}
