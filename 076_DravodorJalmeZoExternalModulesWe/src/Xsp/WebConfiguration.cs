/*
 * Holds the XSP settings of the module. The port lives in an XML configuration file, while the
 * HTTPS flag and the certificate password live in a settings object in the database. The port
 * starts from an application setting, or from 5050 when that is absent. Reload reads the port from
 * the configuration file, or creates that file from its template with a port chosen for this
 * instance. The database-backed properties fall back to empty or false when there is no session.
 */
using System.Configuration;
using XSPIO = Dravodor.JalmeZo.ExternalModules.WebXsp.IO;
using System.IO;
using XmlRAW = Dravodor.JalmeZo.ExternalModules.WebXsp.IO.XmlReadAndWrite;
using M = Dravodor.JalmeZo.ApplicationServer.Managment;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Schema = Dravodor.JalmeZo.ExternalModules.WebXsp.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	internal class WebConfiguration
	{
		/// <summary>
		/// Path handed to XmlReadAndWrite for reading and writing the port value.
		/// </summary>
		const string XmlPathPort = "//global//port";
		
		public FD.ISession Session;

		#region Port
		/// <summary>
		/// Port from the application settings, or null when that setting is absent.
		/// </summary>
		int? XSPDefaultPort;

		public WebConfiguration(FD.ISession session)
		{
			var xspPort = ConfigurationManager.AppSettings["Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp.XSPDefaultPort"];
			if (xspPort != null)
				this.XSPDefaultPort = int.Parse(xspPort);
			this.Port = this.XSPDefaultPort ?? 5050;
			//
			// Load - begin
			//
			this.Session = session;
			//
			// Load - end
			//
		}
		public void Reload(IO.PathLocator pathLocator)
		{
			XspPortsManagement portsManagement = new XspPortsManagement(pathLocator);
			// An existing file wins. Otherwise the port comes from the ports manager for this
			// instance and is written into a fresh copy of the template.
			if (File.Exists(pathLocator.WebConfigPath))
			{
				this.Load(pathLocator.WebConfigPath);
			}
			else
			{
				XspPortsManagement portManagement = new XspPortsManagement(pathLocator);
				this.Port = portManagement.GetPortForCurrentInstance();
				this.SaveUsingTemplate(pathLocator.TemplateWebConfigPath, pathLocator.WebConfigPath);
			}
		}
		public void Load(string configurationFilePath)
		{
			string[] result = XmlRAW.Read(configurationFilePath, new string[] { XmlPathPort });
			// The port is reset first, so a missing or non-numeric value in the file leaves the
			// default. For example, "abc" fails TryParse and keeps 5050 when no application
			// setting is present.
			this.Port = this.XSPDefaultPort ?? 5050;
			int temp;
			if (!string.IsNullOrEmpty(result[0]))
				if (int.TryParse(result[0], out temp))
				{
					this.Port = temp;
				}
		}
		public void SaveUsingTemplate(string templateConfigurationFilePath, string configurationFilePath)
		{
			// An existing file is never overwritten by the template. Save then writes the current
			// port into whichever file is there.
			if (!File.Exists(configurationFilePath) && File.Exists(templateConfigurationFilePath))
			{
				string directoryPath = Path.GetDirectoryName(configurationFilePath);
				if (!Directory.Exists(directoryPath))
					Directory.CreateDirectory(directoryPath);
				File.Copy(templateConfigurationFilePath, configurationFilePath);
			}
			this.Save(configurationFilePath);
		}
		public void Save(string configurationFilePath)
		{
			XmlRAW.Write(configurationFilePath, new string[] { XmlPathPort }, new string[] { this.Port.ToString() });
		}
		public int Port { get; set; }
		#endregion
		#region Cert password
		public string HTTPSCertPassword
		{
			get
			{
				if (this.Session == null)
					return string.Empty;
				var propVal = this.Session.ObjectDataManager.GetProperties(Schema.Settings.Objects.SettingsOID, new DS.TPropertyTag[] { Schema.Settings.Attributes.HTTPSCertPassword.Tag });
				if (propVal != null && propVal.Length == 1)
				{
					// Only a varbinary value is decrypted. A missing or differently typed property
					// yields an empty password.
					if (propVal[0].Value.Discriminator == DS.TPropertyType.VarbinaryArr)
					{
						using (PasswordHelper ph = new PasswordHelper(this.Session, Schema.Settings.Objects.SettingsOID, Schema.Settings.Attributes.HTTPSCertPassword.Tag))
						{
							return PasswordHelper.Decrypt(this.Session, propVal[0].Value.GetbinVal());
						}
					}
				}
				return string.Empty;
			}
			set
			{
			}
		}
		#endregion

		#region UseHTTPS
		public bool UseHTTPS
		{
			get
			{
				if(this.Session == null)
					return false;
				var propVal = this.Session.ObjectDataManager.GetProperties(Schema.Settings.Objects.SettingsOID, new DS.TPropertyTag[] { Schema.Settings.Attributes.UseHTTPS.Tag });
				if (propVal != null && propVal.Length == 1)
				{
					if (propVal[0].Value.Discriminator == DS.TPropertyType.Bool)
					{
						return propVal[0].Value.GetbVal();
					}
				}
				return false;
			}
			set
			{
				if(this.Session == null)
					return;
				this.Session.ObjectDataManager.SetProperties(Schema.Settings.Objects.SettingsOID, new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(value, Schema.Settings.Attributes.UseHTTPS.Tag) });
			}
		}
		#endregion

		public static int LoadPortFromConfiguration(string filepath)
		{
			// With a null session only the port logic runs, and the database properties are never
			// touched.
			WebConfiguration config = new WebConfiguration(null);
			config.Load(filepath);
			return config.Port;
		}
		public void ClearCertificatePassword()
		{
			if (this.Session == null)
				return;
			// Stores an empty byte array in place of the encrypted password.
			this.Session.ObjectDataManager.SetProperties(Schema.Settings.Objects.SettingsOID, new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(new byte[0], Schema.Settings.Attributes.HTTPSCertPassword.Tag) });
		}
	}
}
