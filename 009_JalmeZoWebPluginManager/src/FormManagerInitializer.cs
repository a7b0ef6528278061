using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.PluginManager
{
    /// <summary>
    /// All information about forms are stored either in modules or formInfos. 
    /// This manager class collects all this information and stores it centrally.
    /// </summary>
    public class FormManagerInitializer
    {
        /// <summary>
        /// Initializes the form infos.
        /// </summary>
        public static void InitializeFormInfos()
        {
            var dict = PluginManager.Current.GetModules();
            foreach (var module in dict)
            {
                var types = new List<Type>();
                // Each module fills the list with form info types. Each type needs a public
                // parameterless constructor and must implement IBaseFormInfo. Otherwise
                // CreateInstance or the cast throws and the remaining types are not registered.
                module.RegisterFormInfos(types);

                foreach (var t in types)
                {
                    var formInfo = (IBaseFormInfo)Activator.CreateInstance(t);
                    FormManager.AppendPartialViewFormInfo(formInfo);
                }
            }
        }
    }
}
