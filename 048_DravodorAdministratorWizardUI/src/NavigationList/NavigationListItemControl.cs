using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.AdministratorWizard.UI.NavigationList
{
    /// <summary>
    /// A user control containing a Link-Label and an Image.
    /// </summary>
    public partial class NavigationListItemControl : UserControl
    {
        /// <summary>
        /// Occurs, when an item is pressed.
        /// </summary>
        public event NavigationListItemgEventHandler ClickOnItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationListItemControl"/> class.
        /// </summary>
        public NavigationListItemControl()
        {
            InitializeComponent();

            // Only clicks on the link label raise ClickOnItem; clicks on the picture or the empty
            // area do not.
            _LinkLabel.Click += new EventHandler(_LinkLabel_Click);         
        }   
        
        /// <summary>
        /// Initializes the specified navigation list item info.
        /// </summary>
        /// <param name="navigationListItemInfo">The navigation list item info.</param>
        public void Initialize(NavigationListItemInfo navigationListItemInfo)
        {
            // Throws on a null info. Until this runs, Tag stays null and a click reports a null
            // info.
            _LinkLabel.Text = navigationListItemInfo.DisplayName;
            _PictureBox.Image = navigationListItemInfo.Image;
            this.Tag = navigationListItemInfo;
        }

        private void _LinkLabel_Click(object sender, EventArgs e)
        {
            NavigationListItemInfo tagAsNavigationListItemInfo = Tag as NavigationListItemInfo;
            if (ClickOnItem != null)
            {
                ClickOnItem(this, new NavigationListItemEventArgs(tagAsNavigationListItemInfo));
            }            
        }
    }
}
