namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components
{
	/// <summary>
	/// Разделитель электронной подписи
	/// </summary>
	public interface ISignatureSplitter
	{
		/// <summary>
		/// Разделить
		/// </summary>
		/// <param name="sourceP7sFile">Путь к исходному файлу ЭП</param>
		/// <param name="destP7sFile">Путь для сохранения файла p7s</param>
		/// <param name="destDataFile"> Путь для сохранения "чистого" файла</param>
		/// <returns>false - this is not a MULTI FILE MODE SIGNATURE FILE</returns>
		bool SplitSinglePackageSignature(string sourceP7sFile, string destP7sFile, string destDataFile);
	}
}
