using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Helper class for sequence serialization.
	/// </summary>
	[Serializable]
	public class Sequence
	{

		/// <summary>
		/// List of import names file.
		/// </summary>
        public List<string> Settings
        {
            // The XML serializer maps the schema file's list to this property, so renaming it
            // breaks reading existing archives.
            get { return settings; }
            set { settings = value; }
        }
        private List<string> settings = new List<string>();
	}
}
