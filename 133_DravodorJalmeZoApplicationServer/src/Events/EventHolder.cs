/*
 * Serializable wrapper around one _Event; the parameterless constructor leaves Event unset.
 */
using System;
using DS.Events;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	[Serializable()]
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
	public class EventHolder
	{
		public _Event Event;

		public EventHolder()
		{ }

		public EventHolder(_Event e)
		{
			Event = e;
		}
	}
}
