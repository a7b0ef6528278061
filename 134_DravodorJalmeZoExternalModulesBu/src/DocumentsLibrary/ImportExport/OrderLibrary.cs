using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Helper class for sequence serialization.
	/// </summary>
	[Serializable]
	public class OrderLibrary
	{
		/// <summary>
		/// List of import name file.
		/// </summary>
        public List<string> Import
        {
            // Serialized element name comes from this property; renaming it changes the expected
            // XML.
            get { return import; }
            set { import = value; }
        }
        private List<string> import = new List<string>();
	}
}
