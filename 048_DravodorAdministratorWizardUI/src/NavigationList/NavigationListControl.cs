using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Dravodor.AdministratorWizard.UI.NavigationList
{
    /// <summary>
    /// A control containing a list of items. 
    /// </summary>
    public partial class NavigationListControl : UserControl
    {
        /// <summary>
        /// Occurs, when an item in the list is selected.
        /// </summary>
        public event NavigationListItemgEventHandler SelectItemChanged;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationListControl"/> class.
        /// </summary>
        public NavigationListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the navigation items.
        /// </summary>
        /// <param name="navigationListItemInfos">The navigation list item infos.</param>
        public void AddNavigationItems(params NavigationListItemInfo[] navigationListItemInfos)
        {
            // A null array adds nothing, but a null element inside it would reach Initialize and
            // throw there.
            if (navigationListItemInfos == null)
            {
                return;
            }
            
            // New items are appended after any existing ones, in array order; duplicates are not
            // filtered out.
            _FlowLayoutPanel.Controls.AddRange(navigationListItemInfos.
                Select(x=>_CreateNavigationListItemControl(x)).ToArray());            
        }
        
        /// <summary>
        /// Removes all items in this navigation list.
        /// </summary>
        public void RemoveNavigationItems()
        {
            // Handlers are detached before clearing so that a removed item still held elsewhere
            // can no longer raise SelectItemChanged through this list.
            List<Control> existingControls = _FlowLayoutPanel.Controls.Cast<Control>().ToList();
            foreach (object control in existingControls)
            {
                NavigationListItemControl existingItem = control as NavigationListItemControl;
                if (existingItem != null)
                {
                    existingItem.ClickOnItem -= navigationListItemControl_Click;
                }
            }
            _FlowLayoutPanel.Controls.Clear();
            existingControls.ForEach(x => x.Dispose());
        }

        private NavigationListItemControl _CreateNavigationListItemControl(NavigationListItemInfo navigationListItemInfo)
        {
            var navigationListItemControl = new NavigationListItemControl();
            navigationListItemControl.Initialize(navigationListItemInfo);
            navigationListItemControl.ClickOnItem += (navigationListItemControl_Click);
            return navigationListItemControl;            
        }

        private void navigationListItemControl_Click(object sender, NavigationListItemEventArgs e)
        {
            // With no subscribers the click is dropped. The sender passed on is this list, not the
            // clicked item.
            if (SelectItemChanged != null)
            {
                SelectItemChanged(this, e);
            }
        }           
    }
}
