/*
 * Minimal IIdentity whose authentication depends only on its name: any non-empty name counts as
 * authenticated, under a fixed type.
 */
using System.Security.Principal;

namespace JalmeZo.Web.Application
{
  public class CustomIdentity : IIdentity
  {
    public CustomIdentity(string name)
    {
      Name = name;
    }

    public string AuthenticationType
    {
      get { return "Custom"; }
    }

    public bool IsAuthenticated
    {
      get { return !string.IsNullOrEmpty(Name); }
    }

    public string Name { get; private set; }

  }
}
