using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ThreadManagement;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
    ///<summary>
    /// Utility methods for <see cref="ISelectionProvider"/>
    ///</summary>
    public static class SelectionProviderHelper
    {
        /// <summary>
        /// Gets list of selected OIDs from selectionProvider.
        /// </summary>
        /// <param name="selectionProvider">Selection provider from which list of selected OIDs will be gathered.</param>
        /// <returns>Returns list of selected OIDs.</returns>
        public static List<OID> GetSelectedOIDs(ISelectionProvider selectionProvider)
        {
            List<OID> selectedOids=new List<OID>();
            // A negative index means nothing is selected. The result is then an empty list, never
            // null.
            int index = selectionProvider.GetFirstSelectedIndex();
            if (index < 0)
            {
                return selectedOids;
            }
            // Follows the provider's selection order until it returns a negative index. A selected
            // object is added once per selected index.
            do
            {
                selectedOids.Add(selectionProvider.GetObjectOID(index));
                index = selectionProvider.GetNextSelectedIndex(index);
            } while (index>=0);
            return selectedOids;
        }
    }

    /// <summary>
    /// Holds info
    /// </summary>
    public class ContextEventArgs : EventArgs
    {
        private ViewContext _ViewContext;
        private IViewSite _ViewSite;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="viewContext">Context</param>
        /// <param name="viewSite">View site</param>
        public ContextEventArgs(ViewContext viewContext, IViewSite viewSite)
        {
            // The view site may be null. The context is documented as never null, but it is stored
            // without a check.
            _ViewContext = viewContext;
            _ViewSite = viewSite;
        }
        /// <summary>
        /// Gets view site.
        /// </summary>
        /// <value>The view site.</value>
        ///<remarks>
        /// can be null.
        ///</remarks>
        public IViewSite ViewSite
        {
            get
            {
                return _ViewSite;
            }
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <value>The context.</value>
        ///<remarks>
        /// can not be null.
        ///</remarks>
        public ViewContext ViewContext
        {
            get
            {
                return _ViewContext;
            }
        }
    }
}
