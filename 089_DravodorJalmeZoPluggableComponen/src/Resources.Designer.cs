namespace Dravodor.JalmeZo.PluggableComponents.Plugin
{
  /// <summary>
  ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
  /// </summary>
  // Этот класс создан автоматически классом StronglyTypedResourceBuilder
  // с помощью такого средства, как ResGen или Visual Studio.
  // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
  // с параметром /str или перестройте свой проект VS.
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"),
   global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
   global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    /// <summary>
    ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.PluggableComponents.Plugin.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    /// <summary>
    ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
    ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Применить.
    /// </summary>
    internal static string ApplyText
    {
      get
      {
        return ResourceManager.GetString("ApplyText", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap Check_16x16
    {
      get
      {
        object obj = ResourceManager.GetObject("Check_16x16", resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
      }
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
    /// </summary>
    internal static global::System.Drawing.Icon DocumentPreferences
    {
      get
      {
        object obj = ResourceManager.GetObject("DocumentPreferences", resourceCulture);
        return ((global::System.Drawing.Icon)(obj));
      }
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap Gray_16x16
    {
      get
      {
        object obj = ResourceManager.GetObject("Gray_16x16", resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
      }
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static global::System.Drawing.Bitmap Info_16x16
    {
      get
      {
        object obj = ResourceManager.GetObject("Info_16x16", resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Подключаемые компоненты.
    /// </summary>
    internal static string PluggableComponentsFormName
    {
      get
      {
        return ResourceManager.GetString("PluggableComponentsFormName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Удалить.
    /// </summary>
    internal static string RemoveText
    {
      get
      {
        return ResourceManager.GetString("RemoveText", resourceCulture);
      }
    }
  }
}
