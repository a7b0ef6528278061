/*
 * The provider entry point. It allocates an unmanaged SyderioImpl block when constructed and frees
 * it in Dispose. It hands out ProviderContext objects, which create the signing and verification
 * contexts, and it keeps the site that those contexts reach through ProviderContext.Provider.Site.
 * A cached password sits in a static field and is cleared each time the configuration dialog
 * closes. Fixed flags state that file signatures go in a separate file rather than a single
 * package.
 */
using System;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.Cryptography;

namespace MiroRia
{
  public class Provider : Dravodor.JalmeZo.Cryptography.IProvider
  {
    public unsafe SyderioImpl* syderio_impl;

    internal Dravodor.JalmeZo.Cryptography.IProviderSite _Site;

		/// <summary>
		/// Static, so one cached password is shared by every Provider instance and outlives the
		/// disposal of any one of them.
		/// </summary>
		protected static String _Password = null;
		protected Dravodor.JalmeZo.Cryptography.SingleFileStore _SingleFileStore;
		protected Boolean _ProviderInitialized;
		protected Boolean _Initialized;

    public unsafe Provider()
    {
      // _Initialized is a per-instance field that is still false here, so each new Provider
      // allocates its own block.
      if (!_Initialized)
      {
				_ProviderInitialized = false;
        // Unmanaged memory sized to SyderioImpl, initialized in place with its default value.
        syderio_impl = (SyderioImpl*)Marshal.AllocHGlobal(sizeof(SyderioImpl));
        *syderio_impl = new SyderioImpl();
        _Initialized = true;
      }
    }

    /// <summary>
    /// Copies s into unmanaged UTF-16 memory and reads it back up to the first null character, then
    /// frees the memory. For example, "ab\0c" gives "ab", and a null s gives an empty string.
    /// </summary>
    protected unsafe void _MarshalString(String s, out String os) {
      IntPtr hString = Marshal.StringToHGlobalUni(s);
      char* p_str = (char*)hString.ToPointer();
      os = String.Empty;
      if (p_str != null) {
        char* t = p_str;
        while (*t != 0)
          t++;
        int len = (int)(t - p_str);
        os = new String(p_str, 0, len);
      }
      Marshal.FreeHGlobal(hString);
    }

    public virtual void ShowConfigurationUI()
    {
      using (ConfigurationUIForm f = new ConfigurationUIForm())
      {
        f.ShowDialog();
			  // The shared cached password is cleared whenever the dialog closes, whatever its
			  // result.
			  _Password = null;
      }
    }

    public virtual Dravodor.JalmeZo.Cryptography.IProviderContext CreateProviderContext()
    {
      return new ProviderContext(this);
    }

    public virtual void SetProviderSite(Dravodor.JalmeZo.Cryptography.IProviderSite site)
    {
      _Site = site;
    }

    public virtual void TestSign(Byte[] testData)
    {
      // Hashes testData in a new producer context and produces a signature that is then discarded;
      // a failure shows up only as an exception.
      Dravodor.JalmeZo.Cryptography.IDigitalSignatureProducerContext ctx = CreateProviderContext().CreateDigitalSignatureProducerContext();
      ctx.UpdateHash(testData);
      Byte[] signature = ctx.ProduceSign();
    }

    public virtual Boolean CanShowVerificationInformation
    {
      get { return true; }
    }

		public virtual Boolean SignFileAsSinglePackage
    {
			get { return false; }
    }

		public virtual Boolean StoreFileSignatureInSeparateFile
		{
			get { return true; }
		}

		internal virtual Dravodor.JalmeZo.Cryptography.IProviderSite Site
    {
      get { return _Site; }
    }

    internal String Password
    {
      get { return _Password; }
      set { _Password = value; }
    }

    protected virtual void Dispose(Boolean disposing) {
      unsafe
      {
        if (syderio_impl != null)
        {
          Marshal.FreeHGlobal((IntPtr)syderio_impl);
          // Nulling the pointer makes a second Dispose call do nothing.
          syderio_impl = null;
        }
      }
    }

    public void Dispose() {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }

  public class ProviderContext : Dravodor.JalmeZo.Cryptography.IProviderContext
  {
    private static Boolean _InstanceCreated = false;
    private Provider _Provider;

    private static void _Cleanup()
    {
    }

    internal virtual Provider Provider
    {
      get { return _Provider; }
    }

    /// <summary>
    /// The context holds only the provider; each Create call below returns a new signing or
    /// verifying context bound to this context.
    /// </summary>
    public ProviderContext(Provider provider)
    {
      _Provider = provider;
    }

    protected virtual void Dispose(Boolean disposing) {
    }

    public void Dispose() {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    public virtual Dravodor.JalmeZo.Cryptography.IDigitalSignatureProducerContext CreateDigitalSignatureProducerContext()
    {
      return new DigitalSignatureProducerContext(this);
    }

    public virtual Dravodor.JalmeZo.Cryptography.IDigitalSignatureVerifierContext CreateDigitalSignatureVerifierContext(Byte[] signature)
    {
      // The verifier stores the signature in its constructor and releases its base resources if
      // that fails.
      return new DigitalSignatureVerifierContext(this, signature);
    }
  }
}
