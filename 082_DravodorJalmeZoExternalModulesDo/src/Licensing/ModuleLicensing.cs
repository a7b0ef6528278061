/*
 * Reports whether the session's licence enables the discussion module. It reads the
 * DocumentDiscussion user value and requires it to parse as the boolean true.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Licensing
{
   class ModuleLicensing : DisposableMarshalByRefObject, IModuleLicensing
	{
		ISession _Session;

		/// <summary>
		/// Initializes a new instance of the ModuleLicensing class.
		/// </summary>
		public ModuleLicensing(ISession session)
		{
         _Session = session ?? throw new ArgumentNullException("session");
		}

      public bool ValidateLicense()
      {
         bool maxServersCountOfDocuments;
         // bool.TryParse ignores case, so "True" passes. A missing value, "false", "1" or "yes"
         // all return false.
         if (bool.TryParse(_Session.LicensingManager.GetLicenseUserValue("DocumentDiscussion"), out maxServersCountOfDocuments) == false)
            return false;

         if (maxServersCountOfDocuments == false)
            return false;

         return true;
      }
   }
}
