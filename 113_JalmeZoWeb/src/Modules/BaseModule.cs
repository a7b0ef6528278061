using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Mvc;

namespace JalmeZo.Web.Modules
{
  /// <summary>
  /// Plugin module.
  /// </summary>
  public abstract class BaseModule : IModule
  {
    /// <summary>
    /// Gets plugin module name. For assembly plug-ins it's dll name without
    /// extension. For other plug-ins it can be anything.
    /// </summary>
    public virtual string Name
    {
      get { return Assembly.GetAssembly(this.GetType()).GetName().Name; }
    }
    /// <summary>
    /// Gets plugin module title.
    /// </summary>
    public abstract string Title { get; }
    /// <summary>
    /// Gets plugin version.
    /// </summary>
    public abstract Version Version { get; }

    public virtual void RegisterFormInfos(IList<Type> registeredFormInfos) { }
    public virtual void RegisterScript(IList<string> scriptLists) { }
    public virtual void RegisterStyle(IList<string> styleLists) { }
    public virtual void RegisterAdditionalContent(IList<string> contentLists) { }

    /// <summary>
    /// Add resources urls to list
    /// </summary>
    protected void _AddToList(IList<string> contentLists, string resourcePath)
    {
      contentLists.Add(string.Format("/Plugin/{0}.dll/{0}.{1}", Name, resourcePath));
    }
    /// <summary>
    /// Initalize module
    /// </summary>
    public virtual void InitializeModule()
    {
    }
  }
}
