namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// Definuje formulář v modulu, tento interface je zásadní pro definici formulářů je
    /// skládán spolu s implementací <see cref="IFormInfo"/>.
    /// Rozdíl mezi tímto a <see cref="IFormInfo"/> je, že partial form je součástí 
    /// jiného formuláře např. <see cref="IFormInfo"/>.
    /// Zásadně to ovlivňuje např. i toolbar, v defaultním provedení je u partial formu
    /// skryt. V důsledku to taky ovlivňuje i nastavení zda je u partial formu viditelný submit button
    /// zásadně je u partial formu z důvodu sjednocení button obsluhován mateřský formulář
    /// </summary>
    public interface IPartialFormInfo : IFormInfo
    {
        /// <summary>
        /// Gets the URL to be loaded from the server
        /// </summary>
        string URL { get; }

        /// <summary>
        /// Later used to determine where the partial form should be positioned on its parent, probably ignored by the system
        /// </summary>
        PositionEnum Position { get; }
    }
}
