/*
 * Carries one object holder as event data. The holder is set at construction, and the protected
 * setter lets only derived classes replace it.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2
{
	public class ObjectHolderEventArgs : EventArgs
	{
		public ObjectHolderEventArgs(IObjectHolder objectHolder)
		{
			ObjectHolder = objectHolder;
		}

		public IObjectHolder ObjectHolder { get; protected set; }		
	}
}
