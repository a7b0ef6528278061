/*
 * Exposes field display settings for one category by passing each member through to a
 * FieldSettingsHelper built from the session and the category's Id. Personal field settings are
 * shown by default, and the ShowPersonalSettings property can switch that off. Resetting clears
 * the helper's cached settings, and saving writes its current collection.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    public class FormDesignSettings : IFormDesignSettings
    {
		private FieldSettingsHelper _FieldSettingsHelper;
        private ICategoryDescriptionHolder _Category;
        /// <summary>
        /// The category must not be null, because its Id is read at once to build the helper.
        /// </summary>
        public FormDesignSettings(IJalmeZoSession jalmeZoSession, ICategoryDescriptionHolder category)
        {
            _Category = category;
            _FieldSettingsHelper = new FieldSettingsHelper(jalmeZoSession, category.Id);
            _FieldSettingsHelper.ShowPersonalFieldSettings = true;
        }

        #region IFormDesignSettings Members

        public Boolean IsAdministrator
        {
			get { return _FieldSettingsHelper.IsAdministrator; }
        }

        public ICategoryDescriptionHolder Category
        {
            get
            {
                return _Category;
            }
        }

        public void ResetCacheFieldSettings()
        {
            _FieldSettingsHelper.ResetAllFieldSettigns();
        }

        public IFieldSettingsCollection FieldSettings
        {
			get { return _FieldSettingsHelper == null ? null : _FieldSettingsHelper.FieldSettingsCollection; }
        }

        public Boolean ShowPersonalSettings
        {
            get
            {
                return _FieldSettingsHelper.ShowPersonalFieldSettings;
            }
            set
            {
                _FieldSettingsHelper.ShowPersonalFieldSettings = value;
            }
        }

        public void SaveFieldSettings()
        {
            _FieldSettingsHelper.SaveFieldSettingsCollection();
        }

        public Boolean IsPersonalSettingsExist
        {
            get { return _FieldSettingsHelper.IsPersonalSettingsExist; }
        }

        public Boolean IsPublicSettingsExist
        {
            get { return _FieldSettingsHelper.IsPublicSettingsExist; }
        }
        #endregion
    }
}
