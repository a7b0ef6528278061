/*
 * Carries the actor OIDs chosen in ActorsSelectionControl, as passed in, to OnActorsSelected
 * handlers.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors
{
	public class ActorsSelectionEventArgs : EventArgs
	{
		public readonly OID[] ActorsOIDs;
		
		public ActorsSelectionEventArgs(OID[] actorsOIDs)
		{
			ActorsOIDs = actorsOIDs;
		}
	}
}
