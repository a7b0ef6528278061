#region Using directives.
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.InternetMail.Plugin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
#endregion
namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
{
	/// <summary>
	/// Implementation of <see cref="IFormInfo"/> interface.
	/// </summary>
	public class WizardFormInfo : IFormInfo, ICommandsInfo
	{
		#region IExtensionContextInfo Members

		/// <summary>
		/// See <see cref="IExtensionContextInfo.Context"/> property in <see cref="IExtensionContextInfo"/> interface.
		/// </summary>
		public FormContext Context { get { return FormContext.Wizard; } }

		/// <summary>
		/// See <see cref="IExtensionContextInfo.Priority"/> property in <see cref="IExtensionContextInfo"/> interface.
		/// </summary>
		public FormPriority Priority { get { return FormPriority.Automatic; } }

		#endregion

		#region IFormInfoBase Members

		/// <summary>
		/// See <see cref="IFormInfoBase.CreateInstance"/> method in <see cref="IFormInfoBase"/> interface.
		/// </summary>
		public IForm CreateInstance() { return new Wizard(); }

		/// <summary>
		/// See <see cref="ICloneable.Clone"/> method in <see cref="ICloneable"/> interface.
		/// </summary>
		public new IFormInfo Clone() { throw new NotSupportedException(); }

		#endregion

		#region IElementInfo Members

		/// <summary>
		/// See <see cref="IElementInfo.Icon"/> property in <see cref="IElementInfo"/> interface.
		/// </summary>
		public System.Drawing.Image Icon { get { return Resource.server_mail; } }

		/// <summary>
		/// See <see cref="IElementInfo.UniqueName"/> property in <see cref="IElementInfo"/> interface.
		/// </summary>
		public string UniqueName { get { return typeof( Wizard ).Name; } }

		/// <summary>
		/// See <see cref="IElementInfo.Name"/> property in <see cref="IElementInfo"/> interface.
		/// </summary>
		public string Name { get { return "E-mail configuration wizard"; } }

		/// <summary>
		/// See <see cref="IElementInfo.Description"/> property in <see cref="IElementInfo"/> interface.
		/// </summary>
		public string Description { get { return "E-mail configuration wizard"; } }

		#endregion

		#region IFormInfo Members

		/// <summary>
		/// See <see cref="IFormInfo.CategoryNames"/> property in <see cref="IFormInfo"/> interface.
		/// </summary>
		public string[] CategoryNames { get { return new[] { "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalPop3Account" }; } }

		/// <summary>
		/// See <see cref="IFormInfo.GetCategoryAttributeNames"/> method in <see cref="IFormInfo"/> interface.
		/// </summary>
		public string[] GetCategoryAttributeNames( string categoryName )
		{
			// No category attributes are needed by the wizard.
			return null;
		}

		#endregion

		#region ICommandsInfo Members

		/// <summary>
		/// See <see cref="ICommandsInfo.ActionInfos"/> property in <see cref="ICommandsInfo"/> interface.
		/// </summary>
		public IActionInfo[] ActionInfos { get { return null; } }

		#endregion
	} // end of class WizardFormInfo
} // end of namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
