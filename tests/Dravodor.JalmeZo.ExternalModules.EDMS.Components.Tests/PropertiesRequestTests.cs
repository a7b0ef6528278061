using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
using Xunit;

public class PropertiesRequestTests
{
	static readonly DS.TPropertyTag Linked = new DS.TPropertyTag(DS.ptLong.ConstVal, 1);
	static readonly DS.TPropertyTag Missing = new DS.TPropertyTag(DS.ptLong.ConstVal, 2);
	static readonly DS.OID Reminder = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000400000000000000000000000000000001");

	[Fact]
	public void ServesReturnedTagsAndLeavesOutMismatchedOnes()
	{
		var linked = new DS.ObjectProperty { PropertyTag = Linked };
		linked.Value.SetlVal(42);
		var error = new DS.ObjectProperty { PropertyTag = new DS.TPropertyTag(DS.ptError.ConstVal, 2) };

		var request = new PropertiesRequest(Reminder, new[] { Linked, Missing }, new[] { linked, error });

		Assert.True(request.TryGetPropertyValue(Linked, out DS.ObjectProperty prop));
		Assert.Equal(42, prop.Value.GetlVal());
		Assert.False(request.TryGetPropertyValue(Missing, out prop));
		Assert.Throws<KeyNotFoundException>(() => request[Missing]);
	}

	[Fact]
	public void NoPropertiesMeansTheObjectDoesNotExist()
	{
		Assert.Throws<ObjectNotExists>(() => new PropertiesRequest(Reminder, new[] { Linked }, null));
	}
}
