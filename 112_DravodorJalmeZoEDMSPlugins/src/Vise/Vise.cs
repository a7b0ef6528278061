/*
 * Two descriptors describe inplace approval forms, one for vise of registration and one for vise
 * of signature. Each reports a fixed context, normal priority, an icon, a localized name and
 * description, and one category, and builds a new form on each CreateInstance call. Both hand out
 * the same action list taken from ViseBaseFormActions. Only the signature descriptor names a form
 * it overrides; the registration one returns null there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Data;
using Dravodor.JalmeZo.EDMS.Plugins.Interfaces;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
	#region ImplementationForWholeData

	public class ViseOfRegistrationFormInfo : IFormInfoOverride
	{
		#region IFormInfoOverride Members

		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}

		public IForm CreateInstance()
		{
			IForm newForm = new ViseOfRegistrationForm();
			return newForm;
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
		{
			get { return Dravodor.JalmeZo.EDMS.Plugins.Vise.Resource.image_ViseOfRegistration; }
		}

        /// <summary>
        /// A public static field lets other code read the name without an instance. Because the
        /// field already takes the name UniqueName, the interface property below has to be
        /// implemented explicitly.
        /// </summary>
        public static readonly string UniqueName = "ViseOfRegistrationForm_0000000096F65E11DAD64D1C86F4C1BD5EE014DD";

        string IExtensionContextInfo.UniqueName
        {
            get { return ViseOfRegistrationFormInfo.UniqueName; }
        }

		public string Name
		{
            get { return Resource.ViseOfRegistrationFormName; }
		}

		public string Description
		{
            get { return Resource.ViseOfRegistrationFormDescription; }
		}

		public string[] CategoryNames
		{
			get
            {
                return new string[] { "JalmeZo.EDMS.Approval.Vise of registration" };
			}
		}

        /// <summary>
        /// Returns null for every category name, including the one listed in CategoryNames.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

        public string[] OverridenFromsUniqueNames
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				// A new list is built on each get, so callers get their own array and changing it
				// leaves ViseBaseFormActions.ActionInfos untouched; the action objects themselves
				// are shared.
				List<IActionInfo> actions = new List<IActionInfo>();
				actions.AddRange(ViseBaseFormActions.ActionInfos);
				return actions.ToArray();
			}
		}
		#endregion
	}

    public class ViseOfSignatureFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            get 
            { 
                // The single entry names the overridden form as a backslash-separated path.
                return new string[]{
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route point\\Next route points" };
               
            }
        }

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new ViseOfSignatureForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return Dravodor.JalmeZo.EDMS.Plugins.Vise.Resource.image_ViseOfSignature; }
        }

        /// <summary>
        /// Unlike the registration descriptor, the name is read from the form class itself, so
        /// descriptor and form report the same value.
        /// </summary>
        public string UniqueName
        {
            get { return ViseOfSignatureForm.UniqueName; }
        }

		public string Name
		{
            get { return Resource.ViseOfSignatureFormName; }
		}

		public string Description
		{
            get { return Resource.ViseOfSignatureFormDescription; }
		}

		public string[] CategoryNames
		{
			get
			{
                return new string[] { "JalmeZo.EDMS.Approval.Vise of signature" };

			}
		}

        public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Same copy as in the registration descriptor: each get yields a fresh array over
				// the shared action objects.
				List<IActionInfo> actions = new List<IActionInfo>();
				actions.AddRange(ViseBaseFormActions.ActionInfos);
				return actions.ToArray();
			}
		}

		#endregion
	}

	#endregion
}
