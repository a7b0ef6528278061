/*
 * Maps application objects to LDAP. It builds object DNs of the form "cn=<display name>,oid=<oid>"
 * combined with a search DN after removing any oid component from it, and it reads the OID back
 * out of a DN. It also turns object properties into attribute lists. All property data comes from
 * session.ObjectDataManager.GetProperties, and a display name is read with GetstrVal only when the
 * value's discriminator is 30.
 */
using System;
using System.Collections.Specialized;

using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage
{
	/// <summary>
	/// This class provides access directly to JalmeZo objects from LDAP-client.
	/// </summary>
	internal class Object
	{
		private const string DisplayNameAttributeName = "cn";
		private const string DisplayNameAttributeNameEquals = DisplayNameAttributeName + "=";

		private const string OIDAttributeName = "oid";
		private const string OIDAttributeNameEquals = OIDAttributeName + "=";

		/// <summary>
		/// Backslash-escapes DN special characters: , + " \ &lt; &gt; ; = anywhere, # or space in
		/// first position and space in last position. For example, "a,b " becomes "a\,b\ ". Null or
		/// empty input is returned unchanged. The capacity of twice the length covers the case
		/// where every character is escaped.
		/// </summary>
		private static string EscapeDNValue(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;
			var sb = new System.Text.StringBuilder(value.Length * 2);
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				if (c == ',' || c == '+' || c == '"' || c == '\\' || c == '<' || c == '>' || c == ';' || c == '='
					|| (i == 0 && (c == '#' || c == ' ')) || (i == value.Length - 1 && c == ' '))
					sb.Append('\\');
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Expects GetProperties to return at least one row holding at least one property, because
		/// [0][0] is read without checks.
		/// </summary>
		public static string GetDN(
			ISession session,
			string searchDN,
			DS.OID oid)
		{
			NameValueCollection searchValues = LDAPDN.Parse(searchDN);
			// Removing oid keeps the search DN's own object component from being repeated; for
			// example, a search DN of "oid=1,ServerUID=U" leaves "ServerUID=U" as the base.
			searchValues.Remove(OIDAttributeName);
			DS.ObjectProperty[][] properties =
				session.
					ObjectDataManager.
						GetProperties(
							new DS.OID[] { oid },
							new DS.TPropertyTag[] { PropertyTags.DisplayName }
						);
			string result;
			// A discriminator of 30 always adds the cn part, even for an empty name; any other
			// discriminator gives only the oid part.
			if (properties[0][0].Value.Discriminator == 30)
			{
				result = properties[0][0].Value.GetstrVal();
				result = DisplayNameAttributeNameEquals + EscapeDNValue(result) + ',';
			}
			else
				result = string.Empty;
			return
				LDAPDN.
					Combine(
						LDAPDN.Compile(searchValues),
						result + OIDAttributeNameEquals + OID.ToString(oid)
					);
		}

		/// <summary>
		/// Batch form of GetDN that returns one DN per OID, in input order. Here a null or empty
		/// display name gives only the oid part.
		/// </summary>
		public static string[] GetDNs(
			ISession session,
			string searchDN,
			params DS.OID[] oids)
		{
			NameValueCollection searchValues = LDAPDN.Parse(searchDN);
			searchValues.Remove(OIDAttributeName);
			DS.ObjectProperty[][] properties =
				session.ObjectDataManager.
					GetProperties(
						oids,
						new DS.TPropertyTag[] { PropertyTags.DisplayName }
					);

			string[] displayNames = new string[oids.Length];
			// Assumes the property rows line up with oids by index; displayNames entries without a
			// usable value stay null.
			for (int i = 0; i < properties.Length; i++)
			{
				if (properties[i][0].Value.Discriminator == 30)
					displayNames[i] = properties[i][0].Value.GetstrVal();
			}

			string dn = LDAPDN.Compile(searchValues);
			// The array first holds the OID strings, which are then replaced in place by the full
			// DNs.
			string[] dns = OID.ToStrings(oids);
			for (int i = 0; i < oids.Length; i++)
			{
				string displayName = displayNames[i];
				if (!string.IsNullOrEmpty(displayName))
					displayName = DisplayNameAttributeNameEquals + EscapeDNValue(displayName) + ',';
				else
					displayName = string.Empty;

				dns[i] =
					LDAPDN.
						Combine(
							dn, 
							displayName + OIDAttributeNameEquals + dns[i]
						);
			}
			return dns;
		}

		/// <summary>
		/// Gets JalmeZo object OID by DN. 
		/// </summary>
		public static bool GetOIDFromDN(
			string dn,
			out DS.OID oid)
		{
			// Returns false with the default OID when the DN has no oid component or its value is
			// empty; a malformed value makes OID.FromString decide what happens.
			string oidAttributeValue =
				LDAPDN.
					Parse(dn)[OIDAttributeName];
			if (string.IsNullOrEmpty(oidAttributeValue))
			{
				oid = default(DS.OID);
				return false;
			}
			oid = OID.FromString(oidAttributeValue);
			return true;
		}

		/// <summary>
		/// Returns attributes for a list of JalmeZo objects.
		/// </summary>
		/// <returns>For an error occurred, the appropriate item value will be NULL.</returns>
		public static AttributeList[] GetObjectsAttributes(
			ISession session,
			DS.OID[] oids,
			ObjectSchema[] objectSchemas)
		{
			// Objects with a null schema are left out of the request. idx maps each position in
			// the compacted request back to its original index; for example, schemas [S0, null,
			// S2] give request OIDs [o0, o2] and idx [0, 2].
			var idx = new System.Collections.Generic.List<int>(oids.Length);
			var newOIDs = new System.Collections.Generic.List<DS.OID>(oids.Length);

			var propertyTags = new System.Collections.Generic.List<DS.TPropertyTag[]>();
			for (int i = 0; i < objectSchemas.Length; i++)
			{
				if (objectSchemas[i] != null)
				{
					idx.Add(i);
					newOIDs.Add(oids[i]);

					propertyTags.Add(objectSchemas[i].Tags);
				}
			}

			DS.ObjectProperty[][] properties = session.ObjectDataManager.GetProperties(newOIDs.ToArray(), propertyTags.ToArray());
			AttributeList[] result = new AttributeList[oids.Length];
			// Result slots stay null for skipped objects and for rows that come back null. For
			// example, row 1 in the example above fills result[2].
			for (int i = 0; i < properties.Length; i++)
			{
				DS.ObjectProperty[] setProperties = properties[i];
				if (setProperties != null)
				{
					int index = idx[i];
					var objectSchema = objectSchemas[index];

					var adList = new AttributeList(setProperties.Length);
					for (int j = 0; j < setProperties.Length; j++)
					{
						// The index j ties each property to the schema's Categories and
						// Attributes, so the properties are assumed to arrive in schema tag order.
						// A property that formats to null adds no attribute, so the list can be
						// shorter than the schema.
						var stringValues = ObjectPropertyFormatter.ToStrings(setProperties[j], null, null);
						if (stringValues != null)
						{
							var attributeValues = new SetOf(stringValues.Length);
							for (int k = 0; k < stringValues.Length; k++)
							{
								attributeValues.Add(new AttributeValue(stringValues[k]));
							}

							adList.Add(
								new AttributeDescriptionAndValues(
									new AttributeDescription(objectSchema.Categories[j] + '#' + objectSchema.Attributes[j]),
									attributeValues
								)
							);
						}
					}
					result[index] = adList;
				}
			}
			return result;
		}

		public static AttributeList[] GetObjectsAttributes(
			ISession session,
			params DS.OID[] oids)
		{
			// Builds the schemas from all of each object's property tags, so every remaining
			// property is published under "Tag#<tag string>".
			return GetObjectsAttributes(session, oids, ObjectSchema.FromObjects(session, oids));
		}
	}
}
