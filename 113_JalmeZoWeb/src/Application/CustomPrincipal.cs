/*
 * IPrincipal wrapping a CustomIdentity that reports no role membership; IsInRole returns false for
 * every role.
 */
using System.Security.Principal;

namespace JalmeZo.Web.Application
{
  public class CustomPrincipal : IPrincipal
  {
    public CustomPrincipal(CustomIdentity identity)
    {
      Identity = identity;
    }

    public IIdentity Identity { get; private set; }

    public bool IsInRole(string role)
    {
      return false;
    }

  }
}
