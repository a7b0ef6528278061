/*
 * Collects every byte array passed to UpdateHash in one in-memory stream, created on first use,
 * and exposes the collected bytes through Hush as a new unmanaged copy, with its size in
 * pBuffLength. Dispose, whether called directly or from the finalizer, releases the stream through
 * _Cleanup.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.Cryptography;

namespace MiroRia
{
  internal partial class BaseSignatureContext : Dravodor.JalmeZo.Cryptography.IHashUpdatable, IDisposable
  {
    public virtual ProviderContext ProviderContext
    {
      get { return _ProviderContext; }
    }

    private ProviderContext _ProviderContext;
    private MemoryStream _DataStream;
		protected int pBuffLength;

		~BaseSignatureContext()
		{
			Dispose(false);
		}

    public virtual void UpdateHash(Byte[] data)
    {
      if (_DataStream == null)
      {
        _DataStream = new MemoryStream();
      }
      _DataStream.Write(data, 0, data.Length);
    }

		protected unsafe byte* Hush
		{
			get
			{
				if (_DataStream != null)
				{
					Byte[] managedArray = _DataStream.ToArray();

					// The length is set before the pointer is returned, so it always matches the
					// latest copy; when Hush returns null, the earlier value is kept.
					pBuffLength = managedArray.Length;
					byte* pBuff = (byte*)Marshal.AllocHGlobal(managedArray.Length);

					// Each read of Hush allocates and fills a new block.
					for (int i = 0; i<managedArray.Length; i++) {
						pBuff[i] = managedArray[i];
					}
					return pBuff;
				}
				// Null means nothing has been hashed yet.
				return null;
			}
		}

    protected virtual void Initialize(Object args)
    {
    }

  protected void _Cleanup()
{
  if (_DataStream != null)
  {
    _DataStream.Dispose();
  }
     _DataStream = null;
}

    protected virtual void Dispose(Boolean disposing) {
      _Cleanup();
    }

    public void Dispose() {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
	}
}
