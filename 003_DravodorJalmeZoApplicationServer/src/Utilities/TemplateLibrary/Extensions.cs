using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary
{
	/// <summary>Provides several extension methods, which helps to work with dictionaries and 
	/// converts its keys to a key array and values to a value array</summary>
	public static class Extensions
	{
		/// <summary>Creates an exact copy of the provided dictionary's keys in an array. 
		/// The element count in the array is equal to the element count in the dictionary.</summary>
		public static TKey[] GetKeyArray<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
		{
			// These forward to the Sets helpers in TemplateLibrary so that callers can use
			// extension-method syntax.
			return Dravodor.TemplateLibrary.Sets.GetKeyArray(dictionary);
		}

		/// <summary>Creates an exact copy of the provided dictionary's values in an array. 
		/// The element count in the array is equal to the element count in the dictionary.</summary>
		public static TValue[] GetValueArray<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
		{
			return Dravodor.TemplateLibrary.Sets.GetValueArray(dictionary);
		}
	}
}
