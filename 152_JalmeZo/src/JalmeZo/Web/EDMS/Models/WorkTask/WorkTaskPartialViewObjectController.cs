/*
 * Controls work-task forms. After the base load, it sets the author of a new work task to the user
 * the session acts as, both in the form properties and on the object, and then saves the object.
 * BeforeLoad and AfterSave only defer to the base class.
 */
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.WorkTask
{
    /// <summary>
    /// Контроллер формы рабочей задачи
    /// </summary>
    public class WorkTaskPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        /// <summary>
        /// The key of the form property that receives the author.
        /// </summary>
        private const string WORKTASK_AUTHOR_FIELD_UNIQUENAME = "Author";

        public WorkTaskPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) : base(formInfo, ApplicationController, partialFormModel)
        {

        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();
        }

        public override void AfterSave()
        {
            base.AfterSave();
        }

        public override void AfterLoad()
        {
            base.AfterLoad();
            // Runs after base.AfterLoad, so the base load has finished before the author is
            // written.
            _SetProjectProperties();
        }

        private void _SetProjectProperties()
        {
            // Existing tasks are left untouched, so their author is never overwritten on load.
            if (_PartialFormModel.IsNew)
            {
                _PartialFormModel.Properties[WORKTASK_AUTHOR_FIELD_UNIQUENAME] = _PartialFormModel.ObjectHolder.Session.AccessControlManager.RoleManager.ActAsUserOID;
                // The same acting-user OID is written to the object's Author attribute, keeping it
                // equal to the form property.
                _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.WorkTask.WorkTask.Attributes.Author].OID = _PartialFormModel.ObjectHolder.Session.AccessControlManager.RoleManager.ActAsUserOID;
                // Saves at once, so a new task is stored with its author during load.
                _PartialFormModel.ObjectHolder.SaveChanges();
            }
        }
    }
}
