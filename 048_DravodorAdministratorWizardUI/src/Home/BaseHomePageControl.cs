/*
 * Home page control that hosts a navigation list and re-raises its selection changes as its own
 * SelectItemChanged event.
 */
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.AdministratorWizard.UI.Home {
	public partial class BaseHomePageControl : UserControl {
		public BaseHomePageControl() {
			InitializeComponent();
			// Subscribed after InitializeComponent, which creates the navigation list.
			this._NavigationListControl.SelectItemChanged += this._NavigationListControl_SelectItemChanged;
		}


		public void AddNavigationItems(params NavigationListItemInfo[] navigationListItemInfos) {
			// A null array is ignored; a call with no arguments passes an empty array.
			if (navigationListItemInfos == null)
				return;
			this._NavigationListControl.AddNavigationItems(navigationListItemInfos);
		}
		public void RemoveNavigationItems() {
			this._NavigationListControl.RemoveNavigationItems();
		}

		void _NavigationListControl_SelectItemChanged(object sender, NavigationListItemEventArgs e) {
			// Forwards the event args unchanged but with this control as the sender.
			if (this.SelectItemChanged != null)
				this.SelectItemChanged(this, e);
		}

		public event NavigationListItemgEventHandler SelectItemChanged;
	}
}
