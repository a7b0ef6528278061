namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	/// <summary>
	/// A database provider configurator as the host configurator loads it: the provider's own part
	/// and the shared template part in one object (see Template.Configurator.CreateCombined).
	/// </summary>
	public interface IConfigurator
		: INonTemplatableConfigurator, ITemplatableConfigurator
	{
	}
}
