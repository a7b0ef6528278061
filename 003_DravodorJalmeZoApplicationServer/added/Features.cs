using System;

namespace Dravodor.JalmeZo.ApplicationServer
{
	/// <summary>
	/// What the session's data storage can do, as its database provider reports it: the largest
	/// binary value one read or one write may carry, whether write transactions may run
	/// concurrently, and the longest string value.
	/// </summary>
	[Serializable]
	public class Features
	{
		public Features(long maxBinaryPropertySizeForGetObjectPropertiesMethod,
			long maxBinaryPropertySizeForWriteObjectPropertiesMethod,
			bool concurrentWriteTransactionsExecution,
			int maxStringPropertySize)
		{
			MaxBinaryPropertySizeForGetObjectPropertiesMethod = maxBinaryPropertySizeForGetObjectPropertiesMethod;
			MaxBinaryPropertySizeForWriteObjectPropertiesMethod = maxBinaryPropertySizeForWriteObjectPropertiesMethod;
			ConcurrentWriteTransactionsExecution = concurrentWriteTransactionsExecution;
			MaxStringPropertySize = maxStringPropertySize;
		}

		public long MaxBinaryPropertySizeForGetObjectPropertiesMethod { get; private set; }

		public long MaxBinaryPropertySizeForWriteObjectPropertiesMethod { get; private set; }

		public bool ConcurrentWriteTransactionsExecution { get; private set; }

		public int MaxStringPropertySize { get; private set; }
	}
}
