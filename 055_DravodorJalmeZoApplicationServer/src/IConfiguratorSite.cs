/*
 * Host-side contract for a configurator: a settable connection string, an IsNew flag, a suggested
 * storage name, and service dependencies added or removed by name, with removal matched per
 * ServiceNameMatch.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	public interface IConfiguratorSite
	{
		string ConnectionString
		{
			get;
			set;
		}

		bool IsNew
		{
			get;
		}

		string RecommendedNewDataStorageName
		{
			get;
		}

		string[] ServicesDependedOn
		{
			get;
		}

		void AddServiceDependedOn(string serviceName);

		bool[] AddServicesDependedOn(params string[] serviceNames);

		string[] RemoveServicesDependedOn
			(
			string serviceName,
			ServiceNameMatch serviceNameMatch);

		bool[] RemoveServicesDependedOn
			(
			ServiceNameMatch serviceNameMatch,
			params string[] serviceNames);
	}
}
