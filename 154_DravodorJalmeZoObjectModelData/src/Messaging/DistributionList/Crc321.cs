using System;
using System.Security.Cryptography;

namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging.DistributionList
{
	/// <summary>
	/// CRC-32 used for the Outlook distribution list checksum (PidLidDistributionListChecksum):
	/// reflected polynomial 0xEDB88320, start value 0 and no final inversion, as the
	/// [MS-OXOCNTC] checksum computation describes. No part held this class; written from
	/// <see cref="DistributionListHelper"/>, which uses ComputeHash and CrcValue.
	/// </summary>
	public class Crc321 : HashAlgorithm
	{
		private static readonly uint[] _Table = _CreateTable();

		private uint _Crc;

		// HashAlgorithm.ComputeHash calls Initialize() after HashFinal(), so the finished value is
		// kept apart from the running one.
		private uint _CrcValue;

		public Crc321()
		{
			HashSizeValue = 32;
			Initialize();
		}

		/// <summary>
		/// The checksum of the data hashed so far (after ComputeHash, of that data).
		/// </summary>
		public uint CrcValue
		{
			get { return _CrcValue; }
		}

		public override void Initialize()
		{
			_Crc = 0;
		}

		protected override void HashCore(byte[] array, int ibStart, int cbSize)
		{
			uint crc = _Crc;
			for (int i = ibStart; i < ibStart + cbSize; i++)
				crc = (crc >> 8) ^ _Table[(byte)crc ^ array[i]];
			_Crc = crc;
		}

		protected override byte[] HashFinal()
		{
			_CrcValue = _Crc;
			// Little-endian, as the value is stored in a 32-bit property.
			return BitConverter.GetBytes(_CrcValue);
		}

		private static uint[] _CreateTable()
		{
			var table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}
	}
}
