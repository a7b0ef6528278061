/*
 * Registers an in-place form with normal priority for GalviNor address book folders. It overrides
 * the generic messaging FolderForm. Its unique name is the full type name of
 * GalviNorAddressBookFolderForm, held in a public static field. Each CreateInstance call returns a
 * new form, Clone throws, and the actions are a copy of the base property control actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
namespace Dravodor.JalmeZo.GalviNor.Plugin
{
    public class GalviNorAddressBookFolderFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOverride
    {
        /// <summary>
        /// The static field shares its name with an interface property, so the interface member is
        /// implemented explicitly below and returns this field. Because the field is writable,
        /// assigning it changes the value the interface reports.
        /// </summary>
        public static string UniqueName = typeof(GalviNorAddressBookFolderForm).FullName;
        
        /// <summary>
        /// Created once per type and returned by Icon on every instance.
        /// </summary>
        internal static Image Image = Dravodor.JalmeZo.GalviNor.Plugin.Resource.galvinor.ToBitmap();

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get
            {
                return JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace;
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get
            {
                return JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal;
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new GalviNorAddressBookFolderForm();
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            // Cloning is not supported; any call throws a plain Exception.
            throw new Exception("not expected");
        }

        public Image Icon
        {
            get
            {
                return Image;
            }
        }

        /// <summary>
        /// Visible only through the interface, which keeps it from clashing with the static field
        /// of the same name.
        /// </summary>
        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        public string Name
        {
            get
            {
                return Resource.Name;
            }
        }


        public string Description
        {
            get
            {
                return Resource.Description;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.Messaging.Transports.GalviNor.Address book.Folder" };
            }
        }

        /// <summary>
        /// Returns null for any category name.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] { "Dravodor.JalmeZo.Messaging.Plugin.FolderForm" };
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // Each get copies the base actions into a new list and array, so callers never
                // receive the shared array itself.
                List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> toRet = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
                toRet.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                return toRet.ToArray();
            }
        }
    }
}
