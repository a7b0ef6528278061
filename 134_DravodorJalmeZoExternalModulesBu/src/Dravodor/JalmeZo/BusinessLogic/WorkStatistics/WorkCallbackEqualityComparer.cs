/*
 * Compares work callbacks so that remoted proxies of the same object match. Proxies compare by
 * object URI, local objects by reference, and a proxy never equals a local object. Hash codes
 * follow the same split, giving 0 for a proxy with no URI.
 */
namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Remoting;

	[Serializable]
	internal class WorkCallbackEqualityComparer : IEqualityComparer<Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkCallback>
	{
		public static readonly WorkCallbackEqualityComparer	Instance = new WorkCallbackEqualityComparer();

		#region IEqualityComparer<IWorkCallback> Members
		public bool Equals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkCallback x, Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkCallback y)
		{
			bool isProxy = RemotingServices.IsTransparentProxy(x);
			if (isProxy != RemotingServices.IsTransparentProxy(y))
				return false;

			if (isProxy)
			{
				string xuri = RemotingServices.GetObjectUri(x as MarshalByRefObject);
				string yuri = RemotingServices.GetObjectUri(y as MarshalByRefObject);
				return (xuri == yuri);
			}

			return (Object.ReferenceEquals(x, y));
		}

		public int GetHashCode(Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkCallback obj)
		{
			// when the obj is transparent proxy, we use uri as the hash
			if (RemotingServices.IsTransparentProxy(obj))
			{
				string uri = RemotingServices.GetObjectUri(obj as MarshalByRefObject);
				return uri == null ? 0 : uri.GetHashCode();
			}

			return obj.GetHashCode();
		}
		#endregion
	}
}
