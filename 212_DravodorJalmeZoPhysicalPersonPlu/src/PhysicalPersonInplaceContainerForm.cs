/*
 * Builds the form by running the designer-generated layout initialization.
 */
#region


#endregion

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
	partial class PhysicalPersonInplaceContainerForm
	{
		#region Constructors
		public PhysicalPersonInplaceContainerForm()
		{
			InitializeComponent();
		}
		#endregion
	}
}
