using System;
using System.Globalization;

using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Localization
{
	/// <summary>
    /// Управление локализацией (server-side)
	/// </summary>
    internal class Manager : DisposableMarshalByRefObject, IManager
	{
        /// <summary>
        /// Имя cetfTag
        /// </summary>
        /// <returns>
        /// Если manager==null - имя текущей локали 
        /// иначе - <see cref="IManager.SolutionCultureName"/>
        /// </returns>
        /// <param name="manager"></param>
        public static String GetSolutionCultureName(IManager manager)
        {
            // With no manager given, the calling thread's current culture tag is returned instead.
            return manager != null ? manager.SolutionCultureName : Controller.CurrentCulture.IetfLanguageTag;
        }

        #region IManager

        /// <summary>
        /// Текущее решение 
        /// </summary>
        public CultureInfo SolutionCultureInfo
        {
            get
            {
                CultureInfo culture = Controller.CurrentCulture;
                // Under Mono a culture goes over remoting with only the format infos already made, and one that arrives without them
                // cannot format: an external module on it took no events. They are made here first.
                GC.KeepAlive(culture.DateTimeFormat);
                GC.KeepAlive(culture.NumberFormat);
                return culture;
            }
        }

        /// <summary>
        /// Имя текущего решения 
        /// </summary>
        public String SolutionCultureName
        {
            get
            {
                // Returns the IETF tag of the culture currently set through Controller, such as
                // "en" or "ru".
                return SolutionCultureInfo.IetfLanguageTag;
            }
        } 
        #endregion
    }
}
