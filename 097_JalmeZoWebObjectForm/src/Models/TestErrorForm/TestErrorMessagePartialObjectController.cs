using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System;

namespace JalmeZo.Web.ObjectForm.Models.TestErrorForm
{
    /// <summary>
    /// Test controller whose load always fails, so the page's error handling for a form can be
    /// exercised.
    /// </summary>
    public class TestErrorMessagePartialObjectController : BasePartialViewObjectController
    {
        #region Constructors

        /// <summary> Конструктор. </summary>
        /// <param name="formInfo"> Informations about module form. </param>
        /// <param name="ApplicationController"> Application controller. </param>
        /// <param name="partialFormModel"> Model of partial form. </param>
        public TestErrorMessagePartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        #endregion Constructors

        public override void AfterLoad()
        {
            // The base load runs first, so the failure happens after normal loading has completed.
            base.AfterLoad();
            // Thrown on every load, never conditionally.
            throw new Exception("Exception in code!!!");
        }


        #region Properties

        /// <summary> UniqueName object controller. </summary>
        public override string UniqueName
        {
            // Must match the form info's unique name so the controller and its form info are
            // paired.
            get { return TestErrorMessagePartialFormInfo.FormUniqueName; }
        }
        #endregion
    }
}
