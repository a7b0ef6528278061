namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверSQL
{
	/// <summary>
	/// The SQL Server version whose setup was found in the installation folder; Ненайдено when none was.
	/// </summary>
	public enum НайденыеСервераSQL
	{
		Ненайдено,
		SQL2000,
		SQL2005,
		SQL2008
	}
}
