/*
 * Registers MultisideRecordsContainerForm as an in-place container form with normal priority. It
 * applies to the "JalmeZo.Vchasno.Outgoing.Multiside.Document" category and to the single
 * attribute "Vchasno multiside records" within it. Access is limited to the Vchasno operators
 * group and the administrators group. The form's commands are the standard object-container
 * in-place actions, copied into a new array on each read.
 */
using System.Collections.Generic;


using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    public class MultisideRecordsContainerFormInfo : IFormInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
    {
        /// <summary>
        /// Computed from MultisideRecordsContainerForm's full type name, so it equals that form's
        /// own UniqueName and FormUniqueName.
        /// </summary>
        public static readonly string UniqueName = typeof(MultisideRecordsContainerForm).FullName;

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new MultisideRecordsContainerForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.MultisideRecordsContainerFormName; }
        }

        public string Description
        {
            get { return Resource.MultisideRecordsContainerFormName; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Vchasno.Outgoing.Multiside.Document" }; }
        }

        /// <summary>
        /// The argument is ignored, and the same single attribute name is returned for any
        /// category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Vchasno multiside records" };
        }


        // Группы пользователей имеющих доступ
        public OID[] UserGroups
        {
            get
            {
                // A new two-element array is built on every read, so callers never share one
                // array.
                return new OID[]
                {
                    Groups.VchasnoOperators,
                    Objects.AdministratorsGroupOID
                };
            }
        }

        public string URL
        {
            get { return "https://docflow.example/"; }
        }


        public IActionInfo[] ActionInfos
        {
            get
            {
                // Copies ObjectContainerInplaceFormActions.ActionInfos into a fresh array, so
                // changing the result leaves the shared source untouched.
                List<IActionInfo> list = new List<IActionInfo>();
                list.AddRange(ObjectContainerInplaceFormActions.ActionInfos);
                return list.ToArray();
            }
        }
    }
}
