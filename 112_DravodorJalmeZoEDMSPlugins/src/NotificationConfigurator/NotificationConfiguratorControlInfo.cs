using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.NotificationConfigurator {
    
    /// <summary>
    /// Registers the notification configurator control for the notifications dictionary category.
    /// </summary>
    public class NotificationConfiguratorControlInfo : IFormInfo {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => null;

        public FormContext Context {
            get { return FormContext.Inplace; }
        }
        
        public FormPriority Priority {
            // Low priority lets higher-priority forms for the same category be chosen first.
            get { return FormPriority.Low; }
        }
        
        public IForm CreateInstance() {
            return new NotificationConfiguratorControl();
        }
        
        public IFormInfo Clone() {
            
            return null;
        }
        
        public System.Drawing.Image Icon {
            get { return Resource.folder_green_lamp; }
        }
        
        string IExtensionContextInfo.UniqueName {
            get { return NotificationConfiguratorControlInfo.UniqueName; }
        }
        
        public string Name {
            get { return Resource.FormText; }
        }
        
        public string Description {
            get { return Resource.FormDescription; }
        }
        
        public string[] CategoryNames {
            get {
                // The category is matched by this exact name, so it must stay equal to the
                // category's registered name: the business logic (134) deploys the notifications
                // dictionary's category (096's JalmeZo.EDMS.Notifications.Dictionary OID) under 015's.
                return new string[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema.NotificationDictionary.Category.Name };
            } 
        }
        
        public string[]  GetCategoryAttributeNames(string categoryName) {
            return null;
        }
        
        /// <summary>
        /// Fixed identifier for this form. Changing it breaks any stored reference to the form by
        /// its unique name.
        /// </summary>
        public static readonly string UniqueName = "{D55CBAD2-9C56-4f12-A793-F03896DA4CD2}";
    }
}
