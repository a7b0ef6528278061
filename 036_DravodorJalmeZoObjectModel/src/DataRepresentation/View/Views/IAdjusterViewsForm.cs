/*
 * Declares a views-adjusting form set up through write-only ContainedTag and ObjectWithView
 * properties, plus one check box visibility switch.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views
{
	public interface IAdjusterViewsForm
	{
		TPropertyTag ContainedTag { set; }
		IObjectHolder ObjectWithView { set; }
		bool DeleteAllUserViewsCheckBoxVisible { get; set; }
	}
}
