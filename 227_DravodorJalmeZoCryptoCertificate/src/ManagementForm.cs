/*
 * Edits one library attribute, the revoked-certificates URL, through a single text box. Activation
 * reads the attribute into a cached baseline and the box, then subscribes to text changes. Each
 * edit passes the tag, baseline and current text to ProcessValueChanged. A save moves the baseline
 * to the current text, and Shutdown unsubscribes and clears it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Attributes = Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema.Library.Attributes;

namespace Dravodor.JalmeZo.CryptoCertificatesCenter.Plugin
{
	/// <summary>
	/// A <see cref="ManagementForm"/> object is used for library management.
	/// </summary>
	/// <seealso cref="ManagementFormInfo"/>
	[Browsable(false)]
	[ToolboxItem(false)]
	public partial class ManagementForm : BasePropertiesControl
	{
		/// <summary>
		/// Baseline for change reporting; empty when the attribute is missing or absent.
		/// </summary>
		private string _RevokationListURL;

		/// <summary>
		/// Constructs and initializes a new <see cref="ManagementForm"/> object.
		/// </summary>
		public ManagementForm()
		{
			InitializeComponent();
		}

		#region Overriden members
		/// <summary>
		/// Gets the unique name of the form.
		/// </summary>
		/// <remarks>
		/// <note type="implementnotes">Name overriden in
		/// derived classes.</note>
		/// </remarks>
		protected override string FormUniqueName { get { return ManagementFormInfo.UniqueName; } }
		#endregion

		#region Overriden base (DataForm) members
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			_RevokationListURL = string.Empty;

			IObjectPropertyHolder attributes;
			attributes = ObjectHolder[Attributes.RevokedCertificatesUrl.Tag];
			if (attributes != null && attributes.Exists) _RevokationListURL = attributes.StringValue;
			// The text is set before subscribing, so loading the stored value does not report a
			// change.
			_TextBoxRevokationListURL.Text = _RevokationListURL;
			_TextBoxRevokationListURL.TextChanged += new System.EventHandler(this._TextBoxRevokationListURL_TextChanged);
		}

		private void _TextBoxRevokationListURL_TextChanged(object sender, System.EventArgs e)
		{
			ProcessValueChanged(Attributes.RevokedCertificatesUrl.Tag, _RevokationListURL, _TextBoxRevokationListURL.Text);
		}
		#endregion

		#region Overriden members
		public override void SaveCompleted()
		{
			base.SaveCompleted();
			_RevokationListURL = _TextBoxRevokationListURL.Text;
		}

		public override void Shutdown()
		{
			base.Shutdown();
			// A new delegate still unsubscribes, because delegates compare equal by target and
			// method.
			_TextBoxRevokationListURL.TextChanged -= new System.EventHandler(this._TextBoxRevokationListURL_TextChanged);
			_RevokationListURL = null;
		}
		#endregion
	}
}
