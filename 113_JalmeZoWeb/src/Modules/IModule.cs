using System.Collections.Generic;
using JalmeZo.Web.Sessions;
using Dravodor.JalmeZo.ApplicationServer;
using System;
using JalmeZo.Web.User;
using DS;

namespace JalmeZo.Web.Modules
{
    /// <summary>
    /// Modul je zdrojem aplikačních dat, prezentací a logických komponent.
    /// Zdrojem informací např. o nabízeném menu, formulářích apod.
    /// Informace jsou poskytovány do jádra aplikace.
    /// 
    /// Modul je ukládán do jednoho assembly spolu s permanentními daty (dfx) 
    /// a logikou (js). Assembly obsahuje zdroje dat, které specifikují chování a
    /// data používaná v aplikaci.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Gets the friendly title of the module
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the system unique name of the module
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the current version of the module
        /// </summary>
        System.Version Version { get; }

        /// <summary>
        /// Registruje všechny formuláře, které jsou definované v modulu,
        /// při startu aplikace jsou podle následujících vlastností sestavena jednotlivá UI.
        /// </summary>
        /// <param name="registeredFormInfos">seznam (list) informaci o formulářích</param>
        void RegisterFormInfos(IList<Type> registeredFormInfos);

        /// <summary>
        /// Registruje všechny script, které jsou definované v modulu,
        /// při startu aplikace jsou podle následujících vlastností sestavena jednotlivá UI.
        /// </summary>
        /// <param name="scriptLists">seznam script pro modul</param>
        void RegisterScript(IList<string> scriptLists);
        /// <summary>
        /// Registruje všechny style, které jsou definované v modulu,
        /// při startu aplikace jsou podle následujících vlastností sestavena jednotlivá UI.
        /// </summary>
        /// <param name="styleLists">seznam style pro modul</param>
        void RegisterStyle(IList<string> styleLists);
        /// <summary>
        /// Registruje všechny další obsahy, které jsou definované v modulu,
        /// při startu aplikace jsou podle následujících vlastností sestavena jednotlivá UI.
        /// </summary>
        /// <param name="contentLists">seznam dalších obsahů pro modul</param>
        void RegisterAdditionalContent(IList<string> contentLists);

        /// <summary>
        /// Inicializace modulu pro potřeby modulu, volá se při registraci modulu
        /// </summary>
        void InitializeModule();
    }
}
