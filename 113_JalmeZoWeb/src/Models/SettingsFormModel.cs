/*
 * Backs a settings form: the form is looked up by FormUniqueName, and a settings controller
 * created against this model does the loading and saving. Load and Save each call Initialize
 * first, so each call creates a new controller. Nothing is loaded or saved when neither the
 * current nor an earlier call produced a controller. Properties holds the form's values by name.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Settings;

namespace JalmeZo.Web.Models
{
    public class SettingsFormModel
    {
        private Dictionary<string, object> _Properties = new Dictionary<string, object>();

        public Dictionary<string, object> Properties
        {
            get
            {
                return _Properties;
            }
            set
            {
                _Properties = value;
            }
        }

        public string FormUniqueName { get; set; }
        public ISettingsFormInfo SettingsFormInfo { get; private set; }
        private ISettingsPartialViewObjectController _SettingsPartialViewObjectController;

        /// <summary>
        /// Replaces the form and its controller. A null form leaves any controller from an earlier
        /// call in place.
        /// </summary>
        public void Initialize(ApplicationController applicationController, ISettingsFormInfo settingsFormInfo)
        {
            SettingsFormInfo = settingsFormInfo;
            if (SettingsFormInfo != null)
            {
                _SettingsPartialViewObjectController = SettingsFormInfo.CreateObjectController(applicationController, this);
            }
        }

        public void Load(ApplicationController applicationController)
        {
            Initialize(applicationController, FormManager.GetSettingsFormInfo(FormUniqueName));

            if (_SettingsPartialViewObjectController != null)
            {
                _SettingsPartialViewObjectController.Load();
            }
        }

        public void Save(ApplicationController applicationController)
        {
            Initialize(applicationController, FormManager.GetSettingsFormInfo(FormUniqueName));
            if (_SettingsPartialViewObjectController != null)
            {
                _SettingsPartialViewObjectController.Save();
            }
        }

        /// <summary>
        /// AllowHtml lets MVC request validation accept markup characters in these values, and
        /// DataType.Password renders them as password inputs. The labels come from Resource.
        /// </summary>
        [AllowHtml, DataType(DataType.Password), LocalizedDisplayName("CurrentPasswordSetting", NameResourceType = typeof(Resource))]
        public string CurrentPasswordSetting { get; set; }

        [AllowHtml, DataType(DataType.Password), LocalizedDisplayName("NewPasswordSetting", NameResourceType = typeof(Resource))]
        public string NewPasswordSetting { get; set; }

        [AllowHtml, DataType(DataType.Password), LocalizedDisplayName("ConfirmPasswordSetting", NameResourceType = typeof(Resource))]
        public string ConfirmPasswordSetting { get; set; }

    }
}
