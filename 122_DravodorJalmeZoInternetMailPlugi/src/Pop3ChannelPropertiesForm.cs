using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Dravodor.InternetMail;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
	/// <summary>
	/// POP3 channel properties form.
	/// </summary>
	[ToolboxItem(false), Browsable(false)]
	public partial class Pop3ChannelPropertiesForm : ServerChannelPropertyFormBase
	{
		/// <summary>
		/// Unique name of form, to be used in creation of future forms.
		/// </summary>
		public static string UniqueName = typeof(Pop3ChannelPropertiesForm).FullName;
	
		#region Constructors

		/// <summary>
		/// Creates instance of POP3 channel configuration form.
		/// </summary>
		public Pop3ChannelPropertiesForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Protected

		/// <summary>
		/// Gets form unique name.
		/// </summary>
		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		/// <summary>
		/// Gets form icon.
		/// </summary>
		public override Icon FormIcon
		{
			get
			{
				// Built at 16 pixels from the POP3Channel bitmap on every read. The setter ignores
				// assignments, so the icon always comes from the resource.
				return IconManager.MakeIconFromImage(Resource.POP3Channel, 16, true);
			}
			// ReSharper disable ValueParameterNotUsed
			set

			// ReSharper restore ValueParameterNotUsed
			{
			}
		}

		/// <summary>
		/// Sets default port for the selected channel type.
		/// </summary>
		/// <param name="newValue">New type value.</param>
		protected override void OnChannelTypeComboBoxSelectedIndexChanged
			(ChannelType newValue)
		{
			// Every type selection calls SetPort, so switching the type resets the port to that
			// type's standard number.
			switch (newValue)
			{
				// POP3 and SecurePOP3 share the plain POP3 port. Only SecuredPOP gets the
				// SecuredPOP3 port, and any other value falls back to POP3.
				case ChannelType.PLAIN:
				case ChannelType.STARTTLS:
					SetPort((int)StandardPortNumbers.POP3);
					break;
				case ChannelType.Secure:
					SetPort((int)StandardPortNumbers.SecuredPOP3);
					break;
				default:
					SetPort((int)StandardPortNumbers.POP3);
					break;
			}
		}

		/// <summary>
		/// Gets form text.
		/// </summary>
		protected override string FormText
		{
			get
			{
				// With a bound object the title reads "DisplayName - form text". Without one it is
				// the form text alone.
				if (ObjectHolder != null)
				{
					return string.Format("{0} - {1}",
						ObjectHolder.DisplayName, Resource.POP3ChannelFormText);
				}
				else
				{
					return Resource.POP3ChannelFormText;
				}
			}
		}

		/// <summary>
		/// Gets creation form text.
		/// </summary>
		protected override string CreationFormText
		{
			get
			{
				return Resource.POP3ChannelFormText;
			}
		}

		/// <summary>
		/// Gets message box caption.
		/// </summary>
		protected override string MessageBoxCaption
		{
			get
			{
				return Resource.POP3ChannelFormText;
			}
		}

		/// <summary>
		/// Populates channel type combobox.
		/// </summary>
		/// <param name="values">POP3 channel types.</param>
		protected override void PopulateChannelTypeComboBox
			(params object[] values)
		{
			// Ignores the passed values and always offers these three types, in this order.
			base.PopulateChannelTypeComboBox
				(ChannelType.PLAIN, ChannelType.Secure, ChannelType.STARTTLS);
		}

		/// <summary>
		/// Populate port textbox with port.
		/// </summary>
		/// <param name="port">Port value to display in port integer textbox.</param>
		protected override void PopulatePortTextBox(int port)
		{
			// Zero is treated as unset and shown as the standard POP3 port. Any other value is
			// shown unchanged.
			if (port == 0)
			{
				port = (int)StandardPortNumbers.POP3;
			}
			base.PopulatePortTextBox(port);
		}

		/// <summary>
		/// Gets channel name. This name is made bold if channel policy is matched.
		/// </summary>
		/// <returns>Channel name.</returns>
		protected override string GetName()
		{
			return Resource.Pop3ChannelName;
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposes object.
		/// </summary>
		/// <param name="disposing">True if disposing.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container before the base class runs its own disposal.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
