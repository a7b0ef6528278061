using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	/// <summary>
	/// The outcome of adding or removing references on one object: a verdict for the object and,
	/// per container tag, one for each referenced object. Negative values are failures.
	/// </summary>
	[Serializable]
	public struct ObjectModificationResult2
	{
		public ObjectResult ObjectResult;
		public PropertyResult[][] PropertyResultsArray;

		/// <summary>
		/// Throws for the first object or reference that failed.
		/// </summary>
		public static void ValidateSuccess(params ObjectModificationResult2[] results)
		{
			if (results == null)
				return;
			foreach (ObjectModificationResult2 result in results)
			{
				ObjectModificationResult.ThrowIfFailed(result.ObjectResult);
				if (result.PropertyResultsArray != null)
					foreach (PropertyResult[] containerResults in result.PropertyResultsArray)
						if (containerResults != null)
							foreach (PropertyResult propertyResult in containerResults)
								ObjectModificationResult.ThrowIfFailed(propertyResult);
			}
		}
	}
}
