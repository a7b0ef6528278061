namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The ordering file of a library import (*.ordlib): the XML list of library files to import,
    /// in order, relative to the ordering file. Same XML shape as the server module's
    /// ImportExport.OrderLibrary (root element OrderLibrary, one Import/string element per file);
    /// the client keeps its own copy because that class is built only into the server module.
    /// </summary>
    [Serializable]
    public class OrderLibrary
    {
        private List<string> _Import = new List<string>();

        /// <summary>
        /// Names of the library files to import, in import order.
        /// </summary>
        public List<string> Import
        {
            get { return _Import; }
            set { _Import = value; }
        }
    }
}
