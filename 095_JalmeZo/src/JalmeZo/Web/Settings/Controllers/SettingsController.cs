/*
 * Serves the settings pages for signed-in users. Show picks a settings form by its unique name,
 * falling back to "websettings", loads a SettingsFormModel and renders the shared _Show view. Save
 * posts that model back and redirects to Show on success. The session flag "resultSettings"
 * carries the success result across that redirect and is cleared once it is read. Two JSON
 * endpoints add or remove users under one tag on the current act-as user's object, and a partial
 * action builds an object container for picking categories.
 */
namespace JalmeZo.Web.Settings.Controllers
{
    using DS;
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Dictionaries.Models;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Settings.Models.Error;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using System;
    using System.Linq;
    using System.Web.Mvc;
    using JalmeZo.Web.Modules;
    using OID = DS.OID;
    using String = System.String;

    [Authorize]
    public class SettingsController : ApplicationController
    {
        public ActionResult Index()
        {
            // With no form named, the request goes to Show with the default "websettings" form.
            return RedirectToAction("Show", "Settings", new { id = "websettings" });
        }

        public ActionResult Show(string id)
        {
            // Guests get no result before any view bag setup or form loading happens.
            if (IsCurrentUserGuest)
            {
                return null;
            }

            _InitializeViewBag();

            // An empty or unknown form name is replaced by "websettings", so a bad id still
            // renders a form instead of failing.
            if (String.IsNullOrEmpty(id) || !FormManager.IsExistSettingsFormInfo(id))
            {
                id = "websettings";
            }

            var settingsFormModel = new SettingsFormModel { FormUniqueName = id };
            // The controller is passed in so the model can load its data through this controller.
            settingsFormModel.Load(this);

            // Reads the one-time flag that Save leaves before redirecting; a missing value counts
            // as false, so a plain visit shows no success result.
            ViewBag.ResultSettings = Session["resultSettings"] != null ? (bool)Session["resultSettings"] : false;

            // Clearing the flag here makes the success result appear only on the first Show after
            // a save, not on later refreshes.
            Session["resultSettings"] = null;

            return View("~/Views/Settings/_Show.cshtml", settingsFormModel);
        }

        [HttpPost]
        public ActionResult Save(SettingsFormModel settingsFormModel)
        {
            try
            {
                settingsFormModel.Save(this);

                // Set only after Save returns without throwing; the redirect below lets Show pick
                // it up.
                Session["resultSettings"] = true;

                return RedirectToAction("Show", "Settings", new { id = settingsFormModel.FormUniqueName });
            }
            catch (SettingsException)
            {
                // A SettingsException re-renders the posted model in place instead of redirecting,
                // so the entered values stay on screen; the flag is read and cleared as in Show.
                ViewBag.ResultSettings = Session["resultSettings"] != null ? (bool)Session["resultSettings"] : false;

                Session["resultSettings"] = null;

                return View("~/Views/Settings/_Show.cshtml", settingsFormModel);
            }
            catch (Exception exception)
            {
                // Any other exception is shown through the "error" settings form rather than the
                // requested one.
                return Error(exception);
            }
        }

        public ActionResult Error(Exception exception)
        {
            var settingsFormModel = new SettingsFormModel { FormUniqueName = "error" };
            settingsFormModel.Initialize(this, new ErrorSettingsFormInfo());
            // The exception is handed to the error form through the model's Properties under the
            // key "exception".
            settingsFormModel.Properties["exception"] = exception;

            return View("~/Views/Settings/_Show.cshtml", settingsFormModel);
        }

        [HttpPost]
        public ActionResult AddUsersToDelegation(string[] selectedOIDsText)
        {
            try
            {
                // The posted strings are turned into OIDs; when none result, the call returns
                // success without touching any data.
                OID[] selectedOIDs = selectedOIDsText.ToOIDs();

                if (selectedOIDs.Length == 0)
                {
                    return JsonResult(true, JsonRequestBehavior.DenyGet);
                }

                // The act-as user's own OID is filtered out, so that user is never added as a
                // child of their own object.
                SessionJalmeZo.ObjectDataManager.AddChildren(SessionJalmeZo.ActAsUserOID, _TagEmployeesExecutingObligations, selectedOIDs.Where(oid => !oid.IsEquals(SessionJalmeZo.ActAsUserOID)).ToArray());

                return JsonResult(true, JsonRequestBehavior.DenyGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.DenyGet);
            }
        }

        [HttpPost]
        public ActionResult DeleteUsersFromDelegation(string[] selectedOIDsText)
        {
            try
            {
                OID[] selectedOIDs = selectedOIDsText.ToOIDs();

                if (selectedOIDs.Length == 0)
                {
                    return JsonResult(true, JsonRequestBehavior.DenyGet);
                }

                // Unlike the add action, no OID is filtered out before removal.
                SessionJalmeZo.ObjectDataManager.RemoveChildren(SessionJalmeZo.ActAsUserOID, _TagEmployeesExecutingObligations, selectedOIDs);

                return JsonResult(true, JsonRequestBehavior.DenyGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.DenyGet);
            }
        }


        #region CategorySelectControl

        /// <summary>
        /// Property tag under which both delegation actions add and remove children of the act-as
        /// user's object.
        /// </summary>
        private TPropertyTag _TagEmployeesExecutingObligations = PropertyTag.FromUInt32(907026176u);

        public ActionResult CategorySelectContianerPartialControl(SelectContainerPartialControlModel selectContainerPartialControlModel)
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            ColumnSettings[] columns = null;

            // Columns are defined only for non-mobile clients; on mobile the column settings carry
            // null Columns.
            if (!selectContainerPartialControlModel.is_mobile)
            {
                columns = new ColumnSettings[] {
                                                        new ColumnSettings { Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width="24" },
                                                        new ColumnSettings { Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width="240", Title = Resources.Name },
                                                        new ColumnSettings { Tag = PropertyTags.Description.ToStringRepresentation(), Width="300", Title= Resources.Description } };
            }

            // Single selection is the inverse of the model's mutiSelect flag, and objects in the
            // list cannot be opened from it.
            var objectContainerSettings = new ObjectContainerSettings()
            {
                ObjectOID = selectContainerPartialControlModel.objectOID,
                Tag = selectContainerPartialControlModel.containerTag,
                PrefixID = "CategorySelectContianer",
                ShowCheckbox = true,
                SingleSelect = !selectContainerPartialControlModel.mutiSelect,
                DontOpenObjects = true,
                DontUseReaded = true,
                Restriction = selectContainerPartialControlModel.restriction,
                HiddenOIDsText = selectContainerPartialControlModel.hiddenOIDs,
                ColumnSettings = new ObjectContainerColumnSettings[] { new ObjectContainerColumnSettings { Columns = columns != null ? columns.ToArray() : null, ShowCheckbox = true } },
                IsMobile = selectContainerPartialControlModel.is_mobile
            };
            // Set after the initializer, so only the internal container content is rendered by the
            // partial view.
            objectContainerSettings.HideMainConatianer = true;
            return PartialView("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", objectContainerSettings);
        }

        #endregion

    }
}
