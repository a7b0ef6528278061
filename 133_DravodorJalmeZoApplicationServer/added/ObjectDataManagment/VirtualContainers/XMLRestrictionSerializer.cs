using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	/// <summary>
	/// Reads a filter restriction kept as XML that is not expression metadata: a DS.TableRestriction
	/// written as SOAP XML. The body is the XML text or its UTF-8 bytes.
	/// </summary>
	internal static class XMLRestrictionSerializer
	{
		/// <summary>
		/// A body that cannot be read throws when throwIfError is set; otherwise it gives an empty
		/// restriction.
		/// </summary>
		public static DS.TableRestriction Deserialize(object body, bool throwIfError)
		{
			try
			{
				byte[] bytes = body as byte[] ?? Encoding.UTF8.GetBytes((string)body);
				using (MemoryStream stream = new MemoryStream(bytes))
				{
					return (DS.TableRestriction)new SoapFormatter().Deserialize(stream);
				}
			}
			catch (Exception e)
			{
				if (throwIfError)
					throw new ArgumentException("The restriction XML cannot be read.", "body", e);
				return new DS.TableRestriction();
			}
		}
	}
}
