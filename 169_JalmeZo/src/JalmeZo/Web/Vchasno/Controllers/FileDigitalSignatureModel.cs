/*
 * Holds a file's identifier and display name, set once by the constructor and read-only to
 * callers.
 */
using System.Web;

namespace JalmeZo.Web.Vchasno.Controllers
{
	public class FileDigitalSignatureModel
	{
		public FileDigitalSignatureModel(string id, string name)
		{
			this.ID = id;
			this.Name = name;
		}

		public string ID { get; private set; }
		public string Name { get; private set; }
	}
}
