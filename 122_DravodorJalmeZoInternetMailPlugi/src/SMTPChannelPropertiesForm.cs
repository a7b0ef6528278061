/*
 * Shows and edits the settings of an SMTP inbound channel on top of ServerChannelPropertyFormBase:
 * the FQDN, the maximum connections from one host and the relaying flag. ActivateRoutine fills the
 * controls from ObjectHolder, or with defaults for a new object, while _Loading is set, and the
 * change handlers then report edits through the base class's ProcessValueChanged methods.
 * SaveCompleted makes the saved values the new baselines for those reports. If the edited object
 * is the default inbound channel, it also copies the FQDN to the default outbound channel.
 * SMTPChannelPropertiesFormInfo registers the form for the inbound-channel category and supplies
 * its actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

using DS;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
	#region APPLICATION SERVER
	[ToolboxItem( false )]
	[Browsable( false )]
	public class SMTPChannelPropertiesForm : ServerChannelPropertyFormBase
	{
		/// <summary>
		/// Type's full name, returned by both FormUniqueName and the info class's UniqueName, so
		/// the form and its registration use the same key.
		/// </summary>
		public static string UniqueName = typeof( SMTPChannelPropertiesForm ).FullName;

		#region Designer
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox _TextBoxFQDN;
		private System.Windows.Forms.Label _LabelFQDN;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label _LabelMaxAllowedConnections;
		private System.Windows.Forms.CheckBox _СheckBoxAllowRelaying;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMTPChannelPropertiesForm));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._СheckBoxAllowRelaying = new System.Windows.Forms.CheckBox();
			this._LabelMaxAllowedConnections = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this._TextBoxFQDN = new System.Windows.Forms.TextBox();
			this._LabelFQDN = new System.Windows.Forms.Label();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this._СheckBoxAllowRelaying);
			this.groupBox2.Controls.Add(this._LabelMaxAllowedConnections);
			this.groupBox2.Controls.Add(this.numericUpDown1);
			this.groupBox2.Controls.Add(this._TextBoxFQDN);
			this.groupBox2.Controls.Add(this._LabelFQDN);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// _СheckBoxAllowRelaying
			// 
			resources.ApplyResources(this._СheckBoxAllowRelaying, "_СheckBoxAllowRelaying");
			this._СheckBoxAllowRelaying.Name = "_СheckBoxAllowRelaying";
			this._СheckBoxAllowRelaying.UseVisualStyleBackColor = true;
			// 
			// _LabelMaxAllowedConnections
			// 
			resources.ApplyResources(this._LabelMaxAllowedConnections, "_LabelMaxAllowedConnections");
			this._LabelMaxAllowedConnections.Name = "_LabelMaxAllowedConnections";
			// 
			// numericUpDown1
			// 
			resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
			this.numericUpDown1.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			this.numericUpDown1.KeyDown += new KeyEventHandler(this.numericUpDown1_KeyDown);
			// 
			// _TextBoxFQDN
			// 
			resources.ApplyResources(this._TextBoxFQDN, "_TextBoxFQDN");
			this._TextBoxFQDN.Name = "_TextBoxFQDN";
			this._TextBoxFQDN.TextChanged += new System.EventHandler(this._TextBoxFQDN_TextChanged);
			// 
			// _LabelFQDN
			// 
			resources.ApplyResources(this._LabelFQDN, "_LabelFQDN");
			this._LabelFQDN.Name = "_LabelFQDN";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Name = "SMTPChannelPropertiesForm";
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region fields
		/// <summary>
		/// Relaying value as loaded or last saved; passed as the old value whenever the checkbox
		/// changes.
		/// </summary>
		Boolean _AllowRelayingFirstVal;
		/// <summary>
		/// Connection limit as loaded or last saved; the old value for both numericUpDown1
		/// handlers.
		/// </summary>
		int _MaxAllowedConnections;
		#endregion

		#region constructors
		public SMTPChannelPropertiesForm( )
			: base( )
		{
			InitializeComponent( );
			// Runs after InitializeComponent, because the controls it styles must already exist.
			FontApplier.ApplyFont( this );
		}
		#endregion

		#region methods
		#region ActivateRoutine()
		protected override void ActivateRoutine( )
		{
			base.ActivateRoutine( );
			try
			{
				// For an existing object the change handlers return while this is set, so filling
				// the controls is not reported as an edit; for a new object they still report, so
				// the defaults count as changes.
				_Loading = true;
				if( IsNewObject )
				{
					// A new channel gets the machine's host name qualified with its domain, and a
					// limit of 3; the relaying checkbox keeps its designer state.
					_TextBoxFQDN.Text = _GetFQDNForNewChannel;
					numericUpDown1.Value = _MaxAllowedConnections = 3;
				}
				else
				{
					// Each attribute is read by tag; a missing one falls back to an empty string,
					// 3 or false.
					var prop = ObjectHolder[Channel.Attributes.FQDN.Tag];
					if( prop.Exists )
						_TextBoxFQDN.Text = prop.StringValue;
					else
						_TextBoxFQDN.Text = string.Empty;

					prop = ObjectHolder[Channel.Attributes.MaximumAllowedConnectionsFromOneHostInOneTime.Tag];
					if( prop.Exists )
						numericUpDown1.Value = _MaxAllowedConnections = prop.IntValue;
					else
						numericUpDown1.Value = _MaxAllowedConnections = 3;

					prop = ObjectHolder[SMTPInboundChannel.Attributes.AllowRelaying.Tag];
					if( prop.Exists )
						_AllowRelayingFirstVal = _СheckBoxAllowRelaying.Checked = prop.BoolValue;
					else
						_AllowRelayingFirstVal = _СheckBoxAllowRelaying.Checked = false;
				}
				// Handlers are attached only after the values are set, so loading the relaying
				// checkbox never raises its handler; Shutdown detaches the same two.
				_EnableChannel( );
				_CheckBoxEnableChannel.CheckedChanged += new EventHandler( _CheckBoxEnableChannel_CheckedChanged );
				_СheckBoxAllowRelaying.CheckedChanged += new EventHandler( _СheckBoxAllowRelaying_CheckedChanged );
			}
			finally
			{
				// Clears the flag even if reading a property throws, so later edits are not
				// ignored.
				_Loading = false;
			}
		}
		#endregion
		#region _СheckBoxAllowRelaying_CheckedChanged()
		private void _СheckBoxAllowRelaying_CheckedChanged( object sender, EventArgs e )
		{
			if( _Loading && !IsNewObject )
				return;

			// Reports the change against the saved baseline, e.g. old false, new true.
			ProcessValueChanged( SMTPInboundChannel.Attributes.AllowRelaying.Tag, _AllowRelayingFirstVal, _СheckBoxAllowRelaying.Checked );
		}
		#endregion
		#region _CheckBoxEnableChannel_CheckedChanged()
		private void _CheckBoxEnableChannel_CheckedChanged( object sender, EventArgs e )
		{
			_EnableChannel( );
		}
		#endregion
		#region Shutdown
		public override void Shutdown( )
		{
			base.Shutdown( );
			_CheckBoxEnableChannel.CheckedChanged -= new EventHandler( _CheckBoxEnableChannel_CheckedChanged );
			_СheckBoxAllowRelaying.CheckedChanged -= new EventHandler( _СheckBoxAllowRelaying_CheckedChanged );
		}
		#endregion
		#region _EnableChannel()
		/// <summary>
		/// Only the FQDN box and the connection limit follow EnabledChannel; the relaying checkbox
		/// stays as it is.
		/// </summary>
		private void _EnableChannel( )
		{
			_TextBoxFQDN.Enabled = EnabledChannel;
			numericUpDown1.Enabled = EnabledChannel;
		}
		#endregion
		#region _GetFQDNForNewChannel
		/// <summary>
		/// Example: host "mail" and domain "corp.local" give "mail.corp.local", while host
		/// "mail.corp.local" is returned unchanged. An empty domain name is contained in every
		/// string, so the bare host name is returned.
		/// </summary>
		private string _GetFQDNForNewChannel
		{
			get
			{
				string domainName = IPGlobalProperties.GetIPGlobalProperties( ).DomainName;
				string hostName = Dns.GetHostName( );
				string result = string.Empty;
				if( !hostName.Contains( domainName ) )
					result = hostName + @"." + domainName;
				else
					result = hostName;

				return result;
			}
		}
		#endregion
		#endregion

		#region properties
		#region FormUniqueName
		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}
		#endregion

		#region FormIcon
		/// <summary>
		/// Icon is built from the SMTPChannel image at size 16 on every get; the setter ignores its
		/// value.
		/// </summary>
		public override Icon FormIcon
		{
			get
			{
				return JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager.MakeIconFromImage( global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.SMTPChannel, 16, true );
			}
			set
			{ }
		}
		#endregion
		#region FormText
		/// <summary>
		/// Caption is "display name - form text" once an object is bound, otherwise just the form
		/// text.
		/// </summary>
		protected override string FormText
		{
			get
			{
				if( ObjectHolder != null )
					return string.Format( @"{0} - {1}", ObjectHolder.DisplayName, Resource.SMTPChannelFormText );
				else
					return Resource.SMTPChannelFormText;
			}
		}
		#endregion

		#region MessageBoxCaption
		protected override string MessageBoxCaption
		{
			get { return Resource.SMTPChannelFormText; }
		}
		#endregion

		#region CreationFormText
		protected override string CreationFormText
		{
			get { return Resource.SMTPChannelFormText; }
		}
		#endregion
		#endregion

		#region handlers
		#region OnChannelTypeComboBoxSelectedIndexChanged()
		/// <summary>
		/// Puts the usual SMTP port for the chosen mode in the port box: PLAIN 25, Secure 465,
		/// STARTTLS alone or combined with Secure 587. Any other value leaves the port as it is.
		/// </summary>
		protected override void OnChannelTypeComboBoxSelectedIndexChanged( Dravodor.InternetMail.ChannelType newValue )
		{
			if( newValue == Dravodor.InternetMail.ChannelType.PLAIN )
				SetPort( 25 );
			else if( newValue == Dravodor.InternetMail.ChannelType.Secure )
				SetPort( 465 );
			else if( newValue == Dravodor.InternetMail.ChannelType.STARTTLS || newValue == (Dravodor.InternetMail.ChannelType.STARTTLS | Dravodor.InternetMail.ChannelType.Secure) )
				SetPort( 587 );
		}
		#endregion
		#endregion

		#region protected methods
		#region overriden overloaded functions

		#region PopulateChannelTypeComboBox()
		/// <summary>
		/// Ignores the passed values and always offers these four choices, the last being the
		/// STARTTLS and Secure flags combined.
		/// </summary>
		protected override void PopulateChannelTypeComboBox( params object[] values )
		{
			base.PopulateChannelTypeComboBox( new object[] { Dravodor.InternetMail.ChannelType.PLAIN, Dravodor.InternetMail.ChannelType.Secure, Dravodor.InternetMail.ChannelType.STARTTLS, (Dravodor.InternetMail.ChannelType.STARTTLS | Dravodor.InternetMail.ChannelType.Secure) } );
		}
		#endregion

		#region PopulatePortTextBox()
		protected override void PopulatePortTextBox( int port )
		{
			// Treats port 0 as unset and shows 25 instead.
			if( port == 0 )
				port = 25;
			base.PopulatePortTextBox( port );
		}
		#endregion

		#region GetName()
		protected override string GetName( )
		{
			return Resource.SMTPChannelName;
		}
		#endregion

		#region SaveCompleted()
		public override void SaveCompleted( )
		{
			base.SaveCompleted( );
			// Takes the new baselines from the controls, so later edits are compared with what was
			// just saved.
			_MaxAllowedConnections = (int)numericUpDown1.Value;
			_AllowRelayingFirstVal = _СheckBoxAllowRelaying.Checked;
			_SetFQDNSMTPOutboundChennelIfNeed( );
		}
		#endregion
		private void _SetFQDNSMTPOutboundChennelIfNeed( )
		{
			// Acts only when the edited object is the default inbound channel.
			if( !SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID.IsEquals( ObjectHolder.Id ) )
				return;

			var session = ( (ISessionHolder)ObjectHolder ).Session;
			// Skips the write when the default outbound channel does not exist.
			if( !session.ObjectDataManager.GetExistance( SMTPOutboundChannel.Objects.DefaultOutboundChannelOID ) )
				return;

			// Writes the text box's current FQDN into the outbound channel's FQDN attribute
			// through the session's ObjectDataManager.
			session.ObjectDataManager.SetProperties( SMTPOutboundChannel.Objects.DefaultOutboundChannelOID, ObjectPropertyBuilder.Create( _TextBoxFQDN.Text, SMTPOutboundChannel.Attributes.FQDN.Tag ) );
		}
		#endregion

		#endregion

		#region other
		#region _CheckBoxBlackList_CheckedChanged
		private void _CheckBoxBlackList_CheckedChanged( object sender, EventArgs e )
		{}
		#endregion
		#region _CheckBoxGreyList_CheckedChanged()
		private void _CheckBoxGreyList_CheckedChanged( object sender, EventArgs e )
		{}
		#endregion
		#region _TextBoxFQDN_TextChanged()
		private void _TextBoxFQDN_TextChanged( object sender, EventArgs e )
		{
			if( _Loading && !IsNewObject )
				return;

			// The text box itself is passed, so the base method reads the new text from it.
			ProcessStringValueChanged( _TextBoxFQDN, Channel.Attributes.FQDN.Tag );
		}
		#endregion
		#region numericUpDown1_ValueChanged()
		private void numericUpDown1_ValueChanged( object sender, EventArgs e )
		{
			if( _Loading && !IsNewObject )
				return;

			ProcessValueChanged( Channel.Attributes.MaximumAllowedConnectionsFromOneHostInOneTime.Tag, _MaxAllowedConnections, (int)numericUpDown1.Value );
		}
		#endregion
		#region void numericUpDown1_KeyDown( object sender, KeyEventArgs e )
		/// <summary>
		/// Reports on each key press as well, using the value numericUpDown1 currently holds.
		/// </summary>
		private void numericUpDown1_KeyDown( object sender, KeyEventArgs e )
		{
			if( _Loading && !IsNewObject )
				return;

			ProcessValueChanged( Channel.Attributes.MaximumAllowedConnectionsFromOneHostInOneTime.Tag, _MaxAllowedConnections, (int)numericUpDown1.Value );
		}
		#endregion

		#region ActionPerform()
		public override void ActionPerform( string actionUniqueName )
		{
			// No actions of its own; everything goes to the base form.
			base.ActionPerform( actionUniqueName );
		}
		#endregion
		#endregion
	}
	#endregion
	#region FormInfo
	/// <summary>
	/// Registers the form: in-place context, a new form on each CreateInstance, low priority, and
	/// the category string that ties it to inbound channels.
	/// </summary>
	public class SMTPChannelPropertiesFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		#region IFormInfo Members
		public JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		public IForm CreateInstance( )
		{
			return new SMTPChannelPropertiesForm( );
		}

		public IFormInfo Clone( )
		{
			// Cloning is not supported and always throws.
			throw new NotSupportedException( );
		}

		public System.Drawing.Image Icon
		{
			get { return Resource.SMTPChannel; }
		}

		public string UniqueName
		{
			get { return SMTPChannelPropertiesForm.UniqueName; }
		}

		public string Name
		{
			get { return Resource.ServerChannelPropertyFormName; }
		}

		public string Description
		{
			get { return Resource.ServerChannelPropertyFormDescription; }
		}

		public string[] CategoryNames
		{
			get { return new string[] { "JalmeZo.Messaging.Transports.InternetMail.MailServer.InboundChannel" }; }
		}

		public FormPriority Priority
		{
			get { return FormPriority.Low; }
		}

		/// <summary>
		/// Returns null for every category name.
		/// </summary>
		public string[] GetCategoryAttributeNames( string categoryName )
		{
			return null;
		}
		#endregion
		#region ICommandsInfo Members

		/// <summary>
		/// Only the default property actions are listed; each get builds a new array.
		/// </summary>
		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
		{
			get
			{
				// список действий представляет сумму действий по умолчанию и специализированных действий, если таковые имеются.
				var result = new List<IActionInfo>( );
				result.AddRange( BasePropertiesControlActions.ActionInfos );
				return result.ToArray( );
			}
		}
		#endregion
	}
	#endregion
}
