/*
 * Keeps binding redirects in the runtime section for three assemblies, taken from types they
 * define as loaded in the running domain. It finds or creates the assemblyBinding element in the
 * asm.v1 namespace and computes each assembly's public key token. It then scans the existing
 * dependentAssembly entries: an entry whose identity matches one of the three has its
 * bindingRedirect rewritten by _ProcessBindingRedirectXmlElement, and that assembly is ticked off.
 * Each assembly not ticked off gets a new dependentAssembly entry with its name, token and
 * redirect appended. The result is true when anything was created or rewritten.
 */
using System;
using System.Xml;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.runtime.assemblyBinding
{
  internal static class Upgrader
  {
    /// <summary>
    /// Namespace URI used both to find the existing assemblyBinding element and for every element
    /// this class creates under it.
    /// </summary>
    private const string _AssemblyBindingNamespaceURI = "urn:schemas-microsoft-com:asm.v1";

    public static bool Upgrade(XmlDocument xmlDocument, XmlElement runtimeXmlElement)
    {
      bool dirty;
      XmlElement assemblyBindingXmlElement;

      dirty = false;
      assemblyBindingXmlElement = runtimeXmlElement["assemblyBinding", _AssemblyBindingNamespaceURI];

      if (assemblyBindingXmlElement == null)
      {
        runtimeXmlElement.AppendChild(assemblyBindingXmlElement = xmlDocument.CreateElement("assemblyBinding", _AssemblyBindingNamespaceURI));
        dirty = true;
      }

      AssemblyName[] assemblyNames;
      string[] publicKeyTokens;

      assemblyNames = new AssemblyName[]
        {
          typeof(Server).Assembly.GetName(),
          typeof(FD.IUserSession).Assembly.GetName(),
          typeof(ISession).Assembly.GetName()
        };

      publicKeyTokens = new string[assemblyNames.Length];

      // Tokens are computed once up front; an assembly without a strong name makes
      // GetPublicKeyToken throw, which aborts the whole upgrade.
      for (int index = 0; index < assemblyNames.Length; ++index)
        publicKeyTokens[index] = Utilities.GetPublicKeyToken(assemblyNames[index]);

      bool[] update;

      // update[i] records that assembly i already had a matching entry, so the final loop does not
      // add a second one.
      update = new bool[assemblyNames.Length];

      foreach (object obj in assemblyBindingXmlElement.ChildNodes)
      {
        XmlElement xmlElement;
        
        xmlElement = obj as XmlElement;

        if (xmlElement == null || xmlElement.Name != "dependentAssembly")
          continue;

        XmlElement assemblyIdentityXmlElement;

        assemblyIdentityXmlElement = xmlElement["assemblyIdentity"];

        if (assemblyIdentityXmlElement == null)
          continue;

        XmlElement bindingRedirectXmlElement;

        bindingRedirectXmlElement = xmlElement["bindingRedirect"];

        string name;

        name = assemblyIdentityXmlElement.GetAttribute("name");

        if (name == null)
          continue;

        string publicKeyToken;

        publicKeyToken = assemblyIdentityXmlElement.GetAttribute("publicKeyToken");

        AssemblyName assemblyName;

        assemblyName = null;
        int index = 0;

        for (; index < assemblyNames.Length; ++index)
        {
          AssemblyName validAssemblyName;

          validAssemblyName = assemblyNames[index];

          // Names match without regard to case; an identity with no publicKeyToken attribute
          // matches on name alone, while one with a token must also match that token, again
          // ignoring case.
          if (string.Compare(validAssemblyName.Name, name, true) != 0)
            continue;

          if (!string.IsNullOrEmpty(publicKeyToken))
          {
            if (string.Compare(publicKeyTokens[index], publicKeyToken, true) != 0)
              continue;
          }

          assemblyName = validAssemblyName;
          break;
        }

        // Entries for other assemblies are left untouched.
        if (assemblyName == null)
          continue;

        _ProcessBindingRedirectXmlElement(xmlDocument, xmlElement, ref bindingRedirectXmlElement, assemblyName, ref dirty);
        // index still holds the position where the search loop broke, which is the matched
        // assembly.
        update[index] = true;
      }

      for (int index = 0; index < assemblyNames.Length; ++index)
      {
        if (update[index])
          continue;

        // Reaching here means no matching entry existed, so a new one is built and the document
        // counts as changed.
        dirty = true;

        AssemblyName assemblyName;

        assemblyName = assemblyNames[index];

        XmlElement dependentAssemblyXmlElement;

        dependentAssemblyXmlElement = xmlDocument.CreateElement("dependentAssembly", _AssemblyBindingNamespaceURI);
        assemblyBindingXmlElement.AppendChild(dependentAssemblyXmlElement);

        XmlElement assemblyIdentityXmlElement;

        assemblyIdentityXmlElement = xmlDocument.CreateElement("assemblyIdentity", _AssemblyBindingNamespaceURI);
        dependentAssemblyXmlElement.AppendChild(assemblyIdentityXmlElement);

        assemblyIdentityXmlElement.SetAttribute("name", assemblyName.Name);
        assemblyIdentityXmlElement.SetAttribute("publicKeyToken", Utilities.GetPublicKeyToken(assemblyName));

        XmlElement bindingRedirectXmlElement;

        bindingRedirectXmlElement = null;

        // Passing null makes the helper create the bindingRedirect child under the new entry.
        _ProcessBindingRedirectXmlElement(xmlDocument, dependentAssemblyXmlElement, ref bindingRedirectXmlElement, assemblyName, ref dirty);
      }

      return dirty;
    }

    private static void _ProcessBindingRedirectXmlElement(XmlDocument xmlDocument, XmlElement dependentAssemblyXmlElement, ref XmlElement bindingRedirectXmlElement,
                                                          AssemblyName assemblyName, ref bool dirty)
    {
      if (bindingRedirectXmlElement == null)
      {
        bindingRedirectXmlElement = xmlDocument.CreateElement("bindingRedirect", _AssemblyBindingNamespaceURI);
        dependentAssemblyXmlElement.AppendChild(bindingRedirectXmlElement);
        dirty = true;
      }

      XmlAttribute oldVersionXmlAttribute;

      oldVersionXmlAttribute = bindingRedirectXmlElement.Attributes["oldVersion"];

      if (oldVersionXmlAttribute == null)
      {
        oldVersionXmlAttribute = xmlDocument.CreateAttribute("oldVersion");
        bindingRedirectXmlElement.Attributes.Append(oldVersionXmlAttribute);
        dirty = true;
      }

      XmlAttribute newVersionXmlAttribute;

      newVersionXmlAttribute = bindingRedirectXmlElement.Attributes["newVersion"];

      if (newVersionXmlAttribute == null)
      {
        newVersionXmlAttribute = xmlDocument.CreateAttribute("newVersion");
        bindingRedirectXmlElement.Attributes.Append(newVersionXmlAttribute);
        dirty = true;
      }

      oldVersionXmlAttribute.Value = Utilities.ChangeString(oldVersionXmlAttribute.Value, "0.0.0.0-65535.65535.65535.65535", ref dirty);
      newVersionXmlAttribute.Value = Utilities.ChangeString(newVersionXmlAttribute.Value, assemblyName.Version.ToString(), ref dirty);
    } /* _ProcessBindingRedirectXmlElement */
  } /* class Upgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade.runtime.assemblyBinding */
