using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ChangePassword
{
    /// <summary>
    /// Registers the change password page in the global settings. The unique name is taken from the
    /// control's full type name, so renaming or moving that type changes the key.
    /// </summary>
    internal class ChangePasswordControlInfo : IGlobalSettingsInfo
    {
        /// <include file="../../CodeDoc/IUIInfo.xml" path='doc/members/member[@name="UniqueName"]/IUIInfo/*' />
        public string UniqueName
        {
            // Derived from the type, so it stays unique as long as no other page reuses this
            // control type.
            get { return typeof(ChangePasswordControl).FullName; }
        }

        /// <include file="../../CodeDoc/IUIInfo.xml" path='doc/members/member[@name="DisplayName"]/IUIInfo/*' />
        public string DisplayName
        {
            get { return Resources.ChangePasswordText; }
        }

        /// <include file="../../CodeDoc/IUIInfo.xml" path='doc/members/member[@name="Description"]/IUIInfo/*' />
        public string Description
        {
            // The description reuses the display name text.
            get { return Resources.ChangePasswordText; }
        }

        /// <include file="../../CodeDoc/IUIInfo.xml" path='doc/members/member[@name="Priority"]/IUIInfo/*' />
        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        /// <include file="../../CodeDoc/IUIInfo.xml" path='doc/members/member[@name="Image"]/IUIInfo/*' />
        public System.Drawing.Image Image
        {
            get { return Resources.image_userkey; }
        }

        /// <include file="../../CodeDoc/IGlobalSettingsInfo.xml" path='doc/members/member[@name="CreateInstance"]/IGlobalSettingsInfo/*' />
        public IGlobalSettingsControl CreateInstance()
        {
            // this is new every time because the state of the control can not be saved and restored.
            return new ChangePasswordControl();
        }
    }
}
