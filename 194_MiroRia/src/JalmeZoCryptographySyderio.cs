/*
 * Keeps the selected certificate path and the list of paths in "Settings.xml", in the user's
 * isolated storage for this assembly, and reaches them through one shared StorableSettings
 * instance.
 */
using System;
using System.IO.IsolatedStorage;

namespace MiroRia
{
	internal class StorableEntry<T> : Dravodor.JalmeZo.Cryptography.Storage.StorableEntryWithDefaultConstructor<T> where T : new()
	{
		public StorableEntry(String fileName) : base(fileName) {}

		protected override IsolatedStorageFile CreateIsolatedStorageFile()
		{
			return IsolatedStorageFile.GetUserStoreForAssembly();
		}
	}

	public class Settings
	{
		public String PathCertificate;
		public String[] PathCertificates;
	}

	internal class StorableSettings : StorableEntry<Settings>
	{
		/// <summary>
		/// The private constructor makes this the only instance.
		/// </summary>
		public static StorableSettings Instance = new StorableSettings();

		private StorableSettings() : base("Settings.xml") {}
	}
}
