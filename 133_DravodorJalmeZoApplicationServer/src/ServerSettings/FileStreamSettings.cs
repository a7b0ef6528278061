/*
 * Remote-callable view of the database provider's FileStream feature flags that also passes on a
 * request to convert blobs to FileStream storage. Returning null from InitializeLifetimeService
 * gives it no lease, so it stays alive while its application domain runs.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using System;
using System.Runtime.Remoting.Lifetime;

namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings
{
	class FileStreamSettings : MarshalByRefObject, IFileStreamSettings
	{

		IProvider _Provider;


		public FileStreamSettings(IProvider provider)
		{
			_Provider = provider ?? throw new ArgumentNullException(nameof(provider));
		}

		public bool FileStreamAllowed => _Provider.Features.FileStreamAllowed;

		public bool FileStreamEnabled => _Provider.Features.FileStreamEnabled;
		public void RequestTablesConvertation()
		{
			_Provider.RequestBlobFileStreamConvertation();
		}


		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
