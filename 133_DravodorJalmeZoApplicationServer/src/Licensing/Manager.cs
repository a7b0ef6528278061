/*
 * Exposes a server license to callers through a marshal-by-reference object: the license ID,
 * per-key user values and the object-creation check are all delegated to the wrapped
 * IServerLicense, which the constructor requires to be non-null.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
	internal class Manager : MarshalByRefObject, IManager
	{
        private IServerLicense _License;

		public Manager(IServerLicense license)
		{
			_License = license ?? throw new ArgumentNullException("license");
		}

        #region ILicensingManager Members

		public string ServerLicenseID
		{
			get
			{
				return _License.LicenseID;
			}
		}

		public string ServerLicenseIDSignedXml
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Возвращает значение указанного ключа.
		/// </summary>
		/// <param name="key">Искомый ключ.</param>
		/// <returns></returns>
		public String GetLicenseUserValue(String key)
		{
			if (String.IsNullOrEmpty(key))
			{
				throw new ArgumentException("key IsNullOrEmpty", "key");
			}

			// Indexing [0] is safe because GetLicenseUserValues returns one slot per key.
			return GetLicenseUserValues(key)[0];
		}

		/// <summary>
		/// Возвращает массив значений указанных ключей.
		/// </summary>
		/// <param name="keys">Искомые ключи.</param>
		/// <returns></returns>
		public String[] GetLicenseUserValues(params String[] keys)
		{
			if (keys == null)
			{
				throw new ArgumentNullException();
			}
			string[] result = new String[keys.Length];
			for (int i = 0; i < result.Length; ++i)
			{
				// Null or empty keys are skipped, so their slots stay null; for keys {"A", "",
				// null} only the first slot is filled, with whatever TryGetValue gives for "A".
				if (!String.IsNullOrEmpty(keys[i]))
				{
					_License.TryGetValue(keys[i], out result[i]);
				}
			}
			return result;
		}
		#endregion
        public void EnsureObjectCreationAllowed()
        {
            _License.EnsureObjectCreationAllowed();
        }
    }
}
