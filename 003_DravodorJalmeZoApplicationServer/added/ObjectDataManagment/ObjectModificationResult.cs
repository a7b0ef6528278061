using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	/// <summary>
	/// The outcome of changing one object's properties: a verdict for the object and one for each
	/// property, in the order the properties were given. Negative values are failures.
	/// </summary>
	[Serializable]
	public struct ObjectModificationResult
	{
		public ObjectResult ObjectResult;
		public PropertyResult[] PropertyResults;

		/// <summary>
		/// Throws for the first object or property that failed.
		/// </summary>
		public static void ValidateSuccess(params ObjectModificationResult[] results)
		{
			if (results == null)
				return;
			foreach (ObjectModificationResult result in results)
			{
				ThrowIfFailed(result.ObjectResult);
				if (result.PropertyResults != null)
					foreach (PropertyResult propertyResult in result.PropertyResults)
						ThrowIfFailed(propertyResult);
			}
		}

		internal static void ThrowIfFailed(ObjectResult result)
		{
			if (result >= 0)
				return;
			throw new JalmeZoException(result == ObjectResult.AccessDenied ? Resource.ObjectModificationDenied : Resource.ObjectModificationIndexError);
		}

		internal static void ThrowIfFailed(PropertyResult result)
		{
			switch (result)
			{
				case PropertyResult.AccessDenied:
					throw new JalmeZoException(Resource.ObjectModificationDenied);
				case PropertyResult.TooBig:
					throw new JalmeZoException(Resource.PropertyTooBig);
				case PropertyResult.IsVirtualContainer:
					throw new JalmeZoException(Resource.ModificationInVirtualFoldersIsNotAllowedText);
				case PropertyResult.ObjectNotExist:
					throw new JalmeZoException(Resource.PropertyModificationIndexError);
				default:
					if (result < 0)
						throw new JalmeZoException(Resource.PropertyModificationIndicesError);
					return;
			}
		}
	}
}
