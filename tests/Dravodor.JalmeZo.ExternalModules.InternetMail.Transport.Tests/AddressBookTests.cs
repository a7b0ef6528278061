using System;
using System.Reflection;
using Xunit;

// The module's address book context (AddressBookContext) resolves the names a user types into
// SMTP addresses, one result slot per name; resolving needs neither the server nor the session.
public class AddressBookTests
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger.LoggerSMTPPOP3).Assembly;

	[Fact]
	public void NameWithAStrayClosingBracketStillResolvesTheList()
	{
		var context = Activator.CreateInstance(Module.GetType("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.AddressBookContext", true), true);
		var args = new object[] { new[] { "Sales > Ivan <ivan@example.com", "bob@example.org" }, null };
		var resolved = (bool[])context.GetType().GetMethod("ResolveNames").Invoke(context, args);

		Assert.Equal(new[] { true, true }, resolved);
		var addresses = (Array)args[1];
		Assert.Equal("ivan@example.com", (string)addresses.GetValue(0).GetType().GetProperty("Address").GetValue(addresses.GetValue(0)));
		Assert.Equal("bob@example.org", (string)addresses.GetValue(1).GetType().GetProperty("Address").GetValue(addresses.GetValue(1)));
	}
}
