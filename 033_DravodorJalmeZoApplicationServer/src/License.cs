/*
 * Reads a license from XML, checks its RSA XML signature against a caller-supplied public key,
 * validates the rest of the document against an embedded XSD and copies the terms into a License.
 * The file and stream overloads load the document with XmlResolver set to null, then pass it to
 * the XmlDocument overload of FromXml. That overload calls CheckSignature first, which strips the
 * Signature element so that schema validation only sees the signed content. Children of Info
 * become LicenseModule entries keyed by element name. Designtime and Unlimited are built in code
 * on first use and need no file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.ComponentModel;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
	public class License : System.ComponentModel.License
	{
		public const string TYPE_LICENSE_INVALID = "LicenseInvalid";

		public const string DATABASE_TYPE_FULL = "Full";

		public readonly Guid ID;
		public readonly string Type;
		public readonly string DatabaseType;
		public readonly int MaxUserAccounts;
		public readonly int MaxConcurrentUsers;
		public readonly int MaxTrialDays;
		public readonly bool TrialSolutionSignatureAllowed;
		public readonly bool SchemaExtendingAllowed;
		/// <summary>
		/// The constructor replaces this initial dictionary with the one it is given, so the parsed
		/// or built-in dictionary is what callers see.
		/// </summary>
		public Dictionary<string, Dravodor.JalmeZo.ApplicationServer.Licensing.LicenseModule> Info = new Dictionary<string, LicenseModule>();

		public readonly int TrialUserAccounts;
		public readonly DateTime TrialUserAccountsExpDate;

		public const string MODULE_EXPIRE_DATE_ATTRIBUTE = "expireDate";

		public License(
			Guid id,
			string type,
			string databaseType,
			int maxUserAccounts,
			int maxConcurrentUsers,
			int maxTrialDays,
			bool trialSolutionSignatureAllowed,
			bool schemaExtendingAllowed,
			Dictionary<string,LicenseModule> info,
			int trialUserAccounts,
			DateTime trialUserAccountsExpDate)
		{
			ID = id;
			Type = type;
			DatabaseType = databaseType;
			MaxUserAccounts = maxUserAccounts;
			MaxConcurrentUsers = maxConcurrentUsers;
			MaxTrialDays = maxTrialDays;
			TrialSolutionSignatureAllowed = trialSolutionSignatureAllowed;
			SchemaExtendingAllowed = schemaExtendingAllowed;
			Info = info;
			TrialUserAccounts = trialUserAccounts;
			TrialUserAccountsExpDate = trialUserAccountsExpDate;
		}

		/// <summary>
		/// Shared by every License; only the schema validation callback writes to it, for warnings.
		/// </summary>
		static TraceSource _TraceSource;
		public static TraceSource TraceSource
		{
			get { return _TraceSource; }
			set { _TraceSource = value; }
		}

		public string ErrorMessage { get; set; }

		/// <summary>
		/// Returns the module's raw InnerXml and ignores its ExpireDate; a null moduleName makes
		/// the dictionary throw.
		/// </summary>
		public bool TryGetInfoValue(string moduleName, out string val)
		{
			val = null;
			LicenseModule lm;
			if (Info.TryGetValue(moduleName, out lm))
			{
				val = lm.Value;
				return true;
			}
			return false;
		}

		#region IDisposable Members

		/// <summary>
		/// Has nothing to release; Validate still calls it on the license it builds.
		/// </summary>
		public override void Dispose()
		{
		}

		#endregion

		public override string LicenseKey
		{
			get { return ID.ToString(); }
		}

		public static bool CheckSignature(string fileName, string licensePublicKeyXmlString)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(fileName);
			return CheckSignature(doc, licensePublicKeyXmlString);
		}

		/// <summary>
		/// Works only when exactly one element has the qualified name Signature; with zero or
		/// several it returns false and leaves the document untouched.
		/// </summary>
		public static bool CheckSignature(XmlDocument xmlDocument, string licensePublicKeyXmlString)
		{
			SignedXml signedXml = new SignedXml(xmlDocument);
			XmlNodeList nodeList = xmlDocument.GetElementsByTagName("Signature");
			if (nodeList.Count != 1) return false;
			XmlElement signature = (XmlElement) nodeList[0];
			signedXml.LoadXml(signature);
			bool success;
			using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider())
			{
				provider.FromXmlString(licensePublicKeyXmlString);
				success = signedXml.CheckSignature(provider);
			}
			// The element is removed whether or not the check passed, so a second call on the same
			// document finds no signature and returns false. It must be a direct child of the root
			// element, or RemoveChild throws.
			xmlDocument.DocumentElement.RemoveChild(signature);
			return success;
		}

		/// <summary>
		/// Errors abort parsing by throwing, and FromXml then wraps them; warnings only go to the
		/// trace source or to Trace.
		/// </summary>
		static void _XmlSchemaValidationEvent(object sender, ValidationEventArgs e)
		{
			if (e.Severity == XmlSeverityType.Error)
				throw e.Exception;
			if (_TraceSource != null)
				_TraceSource.TraceEvent(TraceEventType.Verbose, 0, e.Message);
			else System.Diagnostics.Trace.WriteLine(e.Message);
		}

		/// <summary>
		/// Throws on any signature, schema or content problem and discards the license when it is
		/// valid.
		/// </summary>
		public static void Validate(string fileName, string licensePublicKeyXmlString)
		{
			FromXml(fileName, licensePublicKeyXmlString).Dispose();
		}
		public static License FromXml(string fileName, string licensePublicKeyXmlString)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(fileName);
			return FromXml(doc, licensePublicKeyXmlString);
		}
		public static License FromXml(Stream xmlStream, string licensePublicKeyXmlString)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(xmlStream);
			return FromXml(doc, licensePublicKeyXmlString);
		}

		public static License FromXml(XmlDocument xmlDocument, string licensePublicKeyXmlString)
		{
			// This runs outside the try, so a bad signature surfaces as LicenseException, while
			// every later failure is wrapped as ApplicationException with LicenseError.
			if (!CheckSignature(xmlDocument, licensePublicKeyXmlString))
				throw new LicenseException(Resources.LicenseIntegrityAffected);

			try
			{
				XmlSchema schema;
				using (Stream schemaStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(License), "LicenseSchemaDefinition.xsd"))
					xmlDocument.Schemas.Add(schema = XmlSchema.Read(schemaStream, _XmlSchemaValidationEvent));
				xmlDocument.Validate(_XmlSchemaValidationEvent);

				XmlElement xmlElem = xmlDocument.DocumentElement;

				if (xmlElem.Name != "JalmeZoApplicationServerLicense" || xmlElem.NamespaceURI != "http://www.vendor.example/JalmeZo/ApplicationServer/License")
					throw new ApplicationException();
				// ID, Type and SchemaExtendingAllowed are read without null checks, so if one is
				// missing the resulting NullReferenceException becomes LicenseError.
				Guid id = new Guid(xmlElem["ID"].FirstChild.Value);
				string type = xmlElem["Type"].FirstChild.Value;
				// DatabaseType falls back to Full when the element is absent or its value is
				// empty.
				string databaseType = DATABASE_TYPE_FULL;
				if (xmlElem["DatabaseType"] != null)
					databaseType = xmlElem["DatabaseType"].FirstChild.Value;
				if (string.IsNullOrEmpty(databaseType)) databaseType = DATABASE_TYPE_FULL;
				XmlElement xmlElemTemp = xmlElem["MaxUserAccounts"];
				// The optional limits default to 0 when their elements are absent, and trial
				// signing defaults to false.
				int maxUserAccounts = xmlElemTemp != null ? int.Parse(xmlElemTemp.FirstChild.Value) : 0;
				xmlElemTemp = xmlElem["MaxConcurrentUsers"];
				int maxConcurrentUsers = xmlElemTemp != null ? int.Parse(xmlElemTemp.FirstChild.Value) : 0;
				xmlElemTemp = xmlElem["MaxTrialDays"];
				int maxTrialDays = xmlElemTemp != null ? int.Parse(xmlElemTemp.FirstChild.Value) : 0;
				xmlElemTemp = xmlElem["TrialSolutionSignatureAllowed"];
				bool trialSolutionSignatureAllowed = xmlElemTemp != null ? bool.Parse(xmlElemTemp.FirstChild.Value) : false;
				bool schemaExtendingAllowed = bool.Parse(xmlElem["SchemaExtendingAllowed"].FirstChild.Value);

				// The non-short-circuit & evaluates both operands. For example, MaxTrialDays 30
				// with TrialSolutionSignatureAllowed true throws, whereas MaxTrialDays 0 with true
				// passes.
				if (maxTrialDays != 0 & trialSolutionSignatureAllowed)
					throw new ApplicationException(Resources.InadmissibleLicenseConditions);

				Dictionary<string, LicenseModule> info = new Dictionary<string, LicenseModule>();
				xmlElem = xmlElem["Info"];
				// These defaults stay when there is no Info element, no TrialUserAccounts child or
				// no parsable expiry.
				int trialUserAccounts = 0;
				DateTime trialUserAccountsExpDate = DateTime.MinValue;
				if (xmlElem != null)
					foreach (XmlNode xn in xmlElem.ChildNodes)
					{
						// TrialUserAccounts feeds the dedicated fields from InnerText and also
						// falls through to be stored as an ordinary module below.
						if (xn.Name == "TrialUserAccounts")
						{
							trialUserAccounts = int.Parse(xn.InnerText);
							XmlAttribute expireDateAttribute = xn.Attributes[MODULE_EXPIRE_DATE_ATTRIBUTE];
							if (expireDateAttribute != null)
							{
								string expireDateString = expireDateAttribute.Value;
								DateTime date;
								// A date that cannot be parsed is ignored silently, so the expiry
								// stays DateTime.MinValue.
								if (!string.IsNullOrEmpty(expireDateString) && _TryParseDateValue(expireDateString, out date))
									trialUserAccountsExpDate = date;
							}
						}
						LicenseModule licMod = new LicenseModule();
						licMod.Name = xn.Name;
						licMod.Value = xn.InnerXml;

						XmlAttribute expireDate = xn.Attributes[MODULE_EXPIRE_DATE_ATTRIBUTE];
						if (expireDate != null)
						{
							string expireDateString = expireDate.Value;
							DateTime date;
							if (!string.IsNullOrEmpty(expireDateString) && _TryParseDateValue(expireDateString, out date))
								licMod.ExpireDate = date;
						}

						// If two children share a name, the later one overwrites the earlier.
						info[xn.Name] = licMod;
					}

				return new License(id, type, databaseType, maxUserAccounts, maxConcurrentUsers, maxTrialDays, trialSolutionSignatureAllowed, schemaExtendingAllowed, info, trialUserAccounts, trialUserAccountsExpDate);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Resources.LicenseError, ex);
			}
		}

		/// <summary>
		/// Parses with the invariant culture. Because of AssumeUniversal, a date written without an
		/// offset is taken as UTC and, since AdjustToUniversal is not set, is returned converted to
		/// local time.
		/// </summary>
		static bool _TryParseDateValue(string expireDateString, out DateTime date)
			{ return DateTime.TryParse(expireDateString, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date); }

		public static License Designtime
		{
			// Synchronized on a static accessor locks on the type, so concurrent first calls
			// create a single instance.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				// Zero limits, with both trial solution signing and schema extending disabled.
				return _Designtime == null ?
					_Designtime = new License(new Guid("4ee63d4d-e126-4452-abe0-8b339c6cf687"), "Designtime", DATABASE_TYPE_FULL, 0, 0, 0, false, false, new Dictionary<string,LicenseModule>(), 0, DateTime.MinValue)
					: _Designtime;
			}
		}
		static License _Designtime;

		public static License Unlimited
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				// Zero limits like Designtime, but with both trial solution signing and schema
				// extending enabled.
				return _Unlimited == null ?
					_Unlimited = new License(new Guid("46209BEB-20D5-4128-A0B6-29A4261307C3"), "Unlimited", DATABASE_TYPE_FULL, 0, 0, 0, true, true, new Dictionary<string,LicenseModule>(), 0, DateTime.MinValue)
					: _Unlimited;
			}
		}
		static License _Unlimited;

		public override string ToString()
		{
			// DatabaseType is placeholder {7} and the last argument, so the indexes of the older
			// fields keep their order. Info and the trial account fields are not printed.
			return string.Format(
				"ID={0}; Type={1}; DatabaseType={7}; MaxUserAccounts={2}; MaxConcurrentUsers={3}; MaxTrialDays={4}; TrialSolutionSignatureAllowed={5}; SchemaExtendingAllowed={6}",
				ID, Type, MaxUserAccounts, MaxConcurrentUsers, MaxTrialDays, TrialSolutionSignatureAllowed, SchemaExtendingAllowed, DatabaseType);
		}
	}

	/// <summary>
	/// In this file it is thrown directly only when the signature check fails.
	/// </summary>
	public class LicenseException : Exception
	{
		public LicenseException() { }
		public LicenseException(string message) : base(message) { }
		public LicenseException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>
	/// ExpireDate stays DateTime.MinValue when the element has no parsable expireDate attribute.
	/// </summary>
	public class LicenseModule
	{
		public LicenseModule() {}
		public string Name { get; set; }
		public string Value { get; set; }
		public DateTime ExpireDate { get; set; }

		public override string ToString()
		{
			return Name + "=" + Value;
		}
	}
}
