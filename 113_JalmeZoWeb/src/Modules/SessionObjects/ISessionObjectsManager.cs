using System;

namespace JalmeZo.Web.Modules.SessionObjects
{
    /// <summary>
    /// Manažer udržující dočasné objekty, které by měly být dostupné po dobu <see cref="System.Web.HttpContext.Session"/>.
    /// Vzhledem k tomu že <see cref="System.Web.HttpContext.Session"/> je uložena na web serveru
    /// je důležité manuálně poskytnou objekty k okamžitému vyřazení, pokud je odeinstalován modul.
    /// Tuto funkčnost je možné poskytnout právě prostřednictvím manažeru.
    /// Objekt bude zařazen do seznamu ke zničení ve chvíli, kdy bude kýměkoli reference na daný objekt odebrána.
    /// </summary>
    public interface ISessionObjectsManager
    {
        /// <summary>
        /// Přidá objekt, který je v přímé závislosti na <see cref="System.Web.HttpContext.Session"/>
        /// </summary>
        /// <param name="name">Jméno pod kterým je objekt zařazen.</param>
        /// <param name="sessionObject">Objekt, který je v přímé závislosti na <see cref="System.Web.HttpContext.Session"/></param>
        void AddSessionObject(string name, IDisposable sessionObject);

        /// <summary>
        /// Vrací objekt, který je v přímé závislosti na <see cref="System.Web.HttpContext.Session"/>
        /// </summary>
        /// <param name="name">Jméno objektu.</param>
        /// <returns>Objekt, který je v přímé závislosti na <see cref="System.Web.HttpContext.Session"/></returns>
        IDisposable GetSessionObject(string name);

        /// <summary>
        /// Vyřadí a uvolní <see cref="IDisposable"/> objekt.
        /// </summary>
        /// <param name="name">Jméno objektu.</param>
        void RemoveAndDestroySessionObject(string name);
    }
}
