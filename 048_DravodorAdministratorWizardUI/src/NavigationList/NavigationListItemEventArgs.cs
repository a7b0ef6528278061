using System;

namespace Dravodor.AdministratorWizard.UI.NavigationList
{
    /// <summary>
    /// EventArgs passed by the <see cref="NavigationListControl"/>
    /// </summary>
    public class NavigationListItemEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationListItemEventArgs"/> class.
        /// </summary>
        /// <param name="navigationListItemInfo">The navigation list item info.</param>
        public NavigationListItemEventArgs(NavigationListItemInfo navigationListItemInfo)
        {
            // Stored as given without checks, so it can be null when the item was clicked before
            // it was initialized.
            NavigationListItemInfo = navigationListItemInfo;
        }

        /// <summary>
        /// Gets the navigation list item info.
        /// </summary>
        /// <value>The navigation list item info.</value>
        public NavigationListItemInfo NavigationListItemInfo { get; private set; }
    }
}
