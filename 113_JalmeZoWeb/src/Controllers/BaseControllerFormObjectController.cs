using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using System.Web.Mvc;
using JalmeZo.Web.Extenders;
using DS;

namespace JalmeZo.Web.Controllers
{
    /// <summary>
    /// The base partial view controller
    /// </summary>
    public abstract class BaseControllerFormObjectController : BasePartialViewObjectController
    {
        protected BaseControllerFormObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// After load hook
        /// </summary>
        public override void AfterLoad()
        {
            this._HiddeInLoad();
            base.AfterLoad();   
        }
        
        /// <summary>
        /// Do not show this form on page load when HideInLoad is set
        /// </summary>
        private void _HiddeInLoad()
        {
            if (!HideInLoad)
                return;

            if (_PartialFormModel == null || _PartialFormModel.FormInfosHolders == null)
                return;

            foreach (var holder in _PartialFormModel.FormInfosHolders)
            {
                if (holder.FormInfo == this._ViewFormInfo)
                {
                    holder.ShowInLoad = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Hide in page load
        /// </summary>
        protected virtual  bool HideInLoad
        {
            get
            {
                return _PartialFormModel != null && _PartialFormModel.IsNew;
            }
        }
    }
}
