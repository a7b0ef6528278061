using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
  /// <summary>
  /// Описатель панели свойств маршрутизации исходящего канала.
  /// </summary>
  public class RoutingPropertiesFormInfo : IFormInfo, ICommandsInfo
  {
    /// <summary>
    /// Контекст, в котором используется расширение.
    /// </summary>
    public FormContext Context
    {
      // Registered in the same Routing context and at the same High priority as the sender-domain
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
      return new RoutingPropertiesForm();
    }

    /// <summary>
    /// Метод, создающий копию объекта.
    /// </summary>
    /// <returns>Экземпляр нового объекта.</returns>
    public IFormInfo Clone()
    {
      return new RoutingPropertiesFormInfo();
    }


    /// <summary>
    /// Свойство, возвращающее иконку расширения.
    /// </summary>
    public System.Drawing.Image Icon
    {
      get { return null; }
    }

    /// <summary>
    /// Свойство, возвращающее уникальное имя расширения.
    /// </summary>
    public string UniqueName
    {
      get { return RoutingPropertiesForm.UniqueName; }
    }

    /// <summary>
    /// Свойство, возвращающее описательное имя расширения.
    /// </summary>
    public string Name
    {
      get { return Resource.RoutingForm; }
    }

    /// <summary>
    /// Свойство, возвращающее описание расширения.
    /// </summary>
    public string Description
    {
      get { return Resource.RoutingFormDecription; }
    }


    /// <summary>
    /// Свойство, возвращающее имена категорий, с которыми ассоциирован данный объект.
    /// </summary>
    public string[] CategoryNames
    {
      get
      {
        // Binds the panel to outbound channel objects; the sender-domain panel uses a longer,
        // separate category name.
        return new string[]
        {
          "JalmeZo.Messaging.Transports.InternetMail.MailServer.OutboundChannel"
        };
      }
    }

    /// <summary>
    /// Метод, возвращающий имена атрибутов, которые необходимо отображать на панели свойств.
    /// </summary>
    /// <param name="categoryName">Имя категории, загружаемой в панель свойств.</param>
    public string[] GetCategoryAttributeNames( string categoryName )
    {
      // Null leaves attribute selection to the host; the routing control handles the attributes
      // itself.
      return null;
    }


    public IActionInfo[] ActionInfos
    {
      get
      {
        // Offers only the base property-panel actions.
        List<IActionInfo> infos = new List<IActionInfo>();
        infos.AddRange( BasePropertiesControlActions.ActionInfos );
        return infos.ToArray();
      }
    }
  }
}
