/*
 * Ties a Provider to its host site and creates signature producer and verifier contexts for it.
 * Both factories pass the result of GetServerProviderContext, which here returns null. Dispose
 * clears the site, so Site returns null afterwards.
 */
namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
  public class ProviderContext : IProviderContext
  {
    private IProviderSite _Site;

    public IProviderSite Site
    {
      get
      {
        return _Site;
      }
    }

    internal Provider Provider { get; private set; }

    public ProviderContext(Provider provider, IProviderSite site)
    {
      this.Provider = provider;
      _Site = site;
    }

    public IDigitalSignatureProducerContext CreateDigitalSignatureProducerContext()
    {
      return new DigitalSignatureProducerContext(this, GetServerProviderContext());
    }

    private ApplicationServer.ObjectDataManagment.DigitalSignature.ICryptoProviderContext GetServerProviderContext()
    {
      return null;
    }

    public IDigitalSignatureVerifierContext CreateDigitalSignatureVerifierContext(byte[] signature)
    {
      return new DigitalSignatureVerifierContext(this, signature, GetServerProviderContext());
    }


    public void Dispose()
    {
      _Site = null;
    }

  }
}
