using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.Cryptography.Storage
{
	/// <summary>
	/// A provider's settings, kept as XML in an isolated storage file; a new T stands until
	/// something has been saved.
	/// </summary>
	public abstract class StorableEntryWithDefaultConstructor<T> where T : new()
	{
		private readonly string _FileName;

		protected StorableEntryWithDefaultConstructor(string fileName)
		{
			_FileName = fileName;
			Value = new T();
		}

		/// <summary>
		/// The store that holds the file.
		/// </summary>
		protected abstract IsolatedStorageFile CreateIsolatedStorageFile();

		public T Value { get; set; }

		/// <summary>
		/// Reads the saved settings; when none are saved, Value is left as it is.
		/// </summary>
		public void Load()
		{
			using (IsolatedStorageFile store = CreateIsolatedStorageFile())
			{
				if (!store.FileExists(_FileName))
				{
					return;
				}
				using (Stream stream = new IsolatedStorageFileStream(_FileName, FileMode.Open, FileAccess.Read, store))
				{
					Value = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
				}
			}
		}

		public void Save()
		{
			using (IsolatedStorageFile store = CreateIsolatedStorageFile())
			using (Stream stream = new IsolatedStorageFileStream(_FileName, FileMode.Create, FileAccess.Write, store))
			{
				new XmlSerializer(typeof(T)).Serialize(stream, Value);
			}
		}
	}
}
