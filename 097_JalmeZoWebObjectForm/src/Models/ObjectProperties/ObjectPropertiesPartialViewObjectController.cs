namespace JalmeZo.Web.ObjectForm.Models.ObjectProperties
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.Forms;

    /// <summary> Object properties controller. </summary>
    public class ObjectPropertiesPartialViewObjectController : BasePartialViewObjectController
    {
        #region Constructors
        /// <summary> Конструктор. </summary>
        /// <param name="formInfo"> Модул формы. </param>
        /// <param name="ApplicationController">Application controller.</param>
        /// <param name="partialFormModel">Model of partial form.</param>
        public ObjectPropertiesPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        { }
        #endregion Constructors

        #region method

        /// <summary> Puts the session into the view data before loading. </summary>
        public override void BeforeLoad()
        {
            // Set before the base load so the session is in the view data while loading runs.
            _ApplicationController.ViewData["JalmeZoSession"] = _ApplicationController.SessionJalmeZo;
            base.BeforeLoad();
        }
        #endregion method

        #region Properties

        /// <summary>UniqueName object controller.</summary>
        public override string UniqueName
        {
            // Shares the form info's signature so the two are paired.
            get { return ObjectPropertiesPartialFormInfo.FormUniqueName; }
        }
        #endregion
    }
}
