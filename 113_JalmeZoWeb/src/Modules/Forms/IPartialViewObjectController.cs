namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// The controller of the partial view (container).
    /// </summary>
    public interface IPartialViewObjectController
    {
        /// <summary>
        /// Jedinečný název <see cref="IFormInfo"/> objektu. Objekt nemusí být vždy jednoznačný ale je 
        /// klíčový např. pro zjištění, o jaký objekt se jedná a zda je již informace načtena atd.
        /// </summary>
        string UniqueName { get; }

        /// <summary>
        /// Fires before the view is loaded
        /// </summary>
        void BeforeLoad();

        /// <summary>
        /// Fires immediately after the view has been loaded
        /// </summary>
        void AfterLoad();

        /// <summary>
        /// Fires before the view is saved
        /// </summary>
        void BeforeSave();

        /// <summary>
        /// Fires immediately after the view has been saved
        /// </summary>
        void AfterSave();
    }
}
