/*
 * Declares how a form loads and saves its state through an IProfile, with a Dirty flag.
 */
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles
{
	public interface IPersistProfileForm
	{
		void Load(IProfile profile);
		void Save(IProfile profile);
		void SaveCompleted();
		bool Dirty { get; }
	}
}
