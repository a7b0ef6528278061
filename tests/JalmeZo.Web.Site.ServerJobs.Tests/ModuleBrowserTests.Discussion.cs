using System;
using OpenQA.Selenium;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// The discussion part (121) of a discussed document's card in the browser, beside the library modules it sends through
		/// (<see cref="SchemaModules"/>: 082 in the embedded loader, 040 beside the business logic).
		/// </summary>
		[Collection("Site")]
		public sealed class Discussion : IClassFixture<SchemaModules>, IDisposable
		{
			readonly ModuleBrowserTests _Page;
			readonly SchemaModulePagesTests _Documents;

			public Discussion(SiteWithServer site, SchemaModules modules)
			{
				_Documents = new SchemaModulePagesTests(site, modules);
				_Page = new ModuleBrowserTests(site);
			}

			/// <summary>
			/// The site's user opens the card of a discussed document that an employee owns, writes a message in its discussion and
			/// sends it with no recipient chosen (to the discussion's participants: the owner): the chat's table lists it.
			/// </summary>
			[Fact]
			public void AMessagePostedInADocumentsDiscussionIsListed()
			{
				DS.OID document = _Documents._Document(SchemaModulePagesTests._DocumentType("JalmeZo.Document discussion.Document"));
				string login;
				DS.OID owner = SchemaModulePagesTests._Executor(document, out login);
				using (var administrator = SiteWithServer.Session(JalmeZo.ServerHarness.ServerProcess.AdministratorLogin, JalmeZo.ServerHarness.ServerProcess.AdministratorPassword))
					administrator.ObjectDataManager.AccessControlManager.SetOwner(document, owner);
				string message = "Message " + Guid.NewGuid().ToString("N");
				_Page._Open("ObjectForm/Show/" + document.Text());
				// The card's discussion part (its title, by the module's icon) is loaded as it is clicked.
				_Page._Wait(By.XPath("//div[contains(@class,'form-part-container')][.//img[contains(@src,'DocumentDiscussion_16x16')]]/div[@class='form-part-title']")).Click();
				IWebElement send = _Page._Wait(By.CssSelector("table[id^='SendControl_']"));
				send.FindElement(By.TagName("textarea")).SendKeys(message);
				send.FindElement(By.ClassName("SendDiscussionMessageButton")).Click();
				_Page._Wait(By.XPath("//*[starts-with(@id,'TableChat_')]//td[.='" + message + "']"));
				_Page._AssertNoScriptErrors();
			}

			public void Dispose()
			{
				_Page.Dispose();
			}
		}
	}
}
