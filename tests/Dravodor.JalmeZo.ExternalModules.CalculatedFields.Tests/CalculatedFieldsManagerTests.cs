using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

public class CalculatedFieldsManagerTests
{
	static readonly DS.OID Category = OIDs.FromString("00000004000000000000000000000000000000C1");
	static readonly DS.OID Attribute = OIDs.FromString("00000004000000000000000000000000000000A1");
	static readonly DS.TPropertyTag Total = new DS.TPropertyTag(DS.ptDouble.ConstVal, unchecked((short)0x9A10));

	// The server session the module is handed: its object data manager holds the formula stored on
	// the calculated attribute and the category's attributes; the category has no server scripts.
	static ICalculatedFieldsManager NewManager(string formula, params AttributeDescription[] attributes)
	{
		var data = new Fake<IObjectDataManager>((name, a) =>
		{
			if (name == "GetProperties")
			{
				var property = new DS.ObjectProperty { PropertyTag = new DS.TPropertyTag(DS.ptError.ConstVal, 0) };
				if (DS.OIDExtensions.IsEquals((DS.OID)a[0], Attribute))
				{
					property.PropertyTag = CalculatedField.Attributes.Formula.Tag;
					property.Value.SetstrVal(formula);
				}
				return new[] { property };
			}
			if (name == "get_CategoriesManager")
				return new Fake<IManager>((n, b) => new[] { new CategoryDescription { Attributes = attributes } }).Object;
			throw new NotSupportedException(name);
		});
		var session = new Fake<ISession>((name, a) => name == "get_ObjectDataManager" ? data.Object : throw new NotSupportedException(name));
		var type = typeof(Dravodor.JalmeZo.ExternalModules.CalculatedFields.ExternalModule).Assembly.GetType("Dravodor.JalmeZo.ExternalModules.CalculatedFields.CalculatedFieldsManager");
		return (ICalculatedFieldsManager)Activator.CreateInstance(type, session.Object);
	}

	[Fact]
	public void FormulaIsWorkedOutFromTheFieldsItDependsOn()
	{
		var price = new DS.ObjectProperty { PropertyTag = new DS.TPropertyTag(DS.ptCurrency.ConstVal, 1) };
		price.Value.SetcurVal(decimal.ToOACurrency(12.5m));
		var quantity = new DS.ObjectProperty { PropertyTag = new DS.TPropertyTag(DS.ptLong.ConstVal, 2) };
		quantity.Value.SetlVal(4);

		DS.ObjectProperty result = NewManager("\"Price\" * \"Quantity\" + 1")
			.GetCalculatedValueForField(Category, Attribute, Total, new[] { price, quantity }, new[] { "Price", "Quantity" });

		Assert.True(DS.TPropertyTagExtensions.IsEquals(Total, result.PropertyTag));
		Assert.Equal(51.0, result.Value.GetdblVal());
	}

	[Fact]
	public void FormulaWithoutFieldsIsWorkedOut()
	{
		DS.ObjectProperty result = NewManager("2+3")
			.GetCalculatedValueForField(Category, Attribute, Total, new DS.ObjectProperty[0], new string[0]);

		Assert.Equal(5.0, result.Value.GetdblVal());
	}

	[Fact]
	public void FractionalFormulaIsRefusedForAnIntegerField()
	{
		var manager = NewManager(null,
			new AttributeDescription { DisplayName = "Price", Format = (int)AttributeFormat.Currency, AttributeOID = Attribute },
			new AttributeDescription { DisplayName = "Quantity", Format = (int)AttributeFormat.Int32, AttributeOID = Category });
		var integer = new DS.TPropertyTag(DS.ptLong.ConstVal, 3);

		DS.OID[] dependencies = manager.TestFormulaForCalculatedField(Category, integer, "\"Quantity\" * 2 + \"Quantity\"");
		Assert.Equal(2, dependencies.Length);
		Assert.True(DS.OIDExtensions.IsEquals(Category, dependencies[1]));
		Assert.Throws<ApplicationException>(() => manager.TestFormulaForCalculatedField(Category, integer, "\"Price\" * \"Quantity\""));
		Assert.Throws<ApplicationException>(() => manager.TestFormulaForCalculatedField(Category, integer, "\"Weight\" * 2"));
	}

	// A calculated short field whose formula gives an integer: once a row is created in the container the
	// formula depends on, the module's controller writes the new value on the parent object.
	[Fact]
	public void IntegerFormulaResultIsWrittenToAShortField()
	{
		var rows = new DS.TPropertyTag(DS.ptLong.ConstVal, 4);
		var count = new DS.TPropertyTag(DS.ptI2.ConstVal, 5);
		DS.OID parent = OIDs.FromString("00000004000000000000000000000000000000D1");
		var written = new List<DS.ObjectProperty>();
		bool deleted = false;
		var categories = new Fake<IManager>((name, a) =>
		{
			if (name == "get_Attributes")
				return new[] { Attribute };
			if (name == "GetAttributeDescriptions")
				return new[] { DS.OIDExtensions.IsEquals(((DS.OID[])a[0])[0], Attribute)
					? new AttributeDescription { Tag = count, AttributeOID = Attribute }
					: new AttributeDescription { Tag = rows, AttributeOID = Category } };
			throw new NotSupportedException(name);
		});
		var data = new Fake<IObjectDataManager>((name, a) =>
		{
			var formula = new DS.ObjectProperty { PropertyTag = CalculatedField.Attributes.Formula.Tag };
			formula.Value.SetstrVal("2+3");
			switch (name)
			{
				case "get_CategoriesManager": return categories.Object;
				case "GetProperties": return a[0] is DS.OID[] ? (object)new[] { new[] { formula } } : new[] { formula };
				case "GetChildren": return new[] { Category };
				case "BeginIgnoreObjectLocks": return null;
				case "SetProperties": written.AddRange((DS.ObjectProperty[])a[1]); return null;
				case "GetExistance": return true;
				case "DeleteProperties": deleted = true; return null;
			}
			throw new NotSupportedException(name);
		});
		var session = new Fake<ISession>((name, a) => name == "get_ObjectDataManager" ? data.Object : throw new NotSupportedException(name));
		var created = new DS.Events.ChildCreated { ParentObjectId = parent, ContainerPropertyTag = rows };
		created.ParentObjectCategory.SetValueCategory(Category);
		var info = new DS.Events.EventInfo();
		info.SetaChildCreated(created);

		new Controller(session.Object).OnRowsAdded(null, null, null, null, null, new[] { new DS.Events._Event { Info = info } });

		Assert.False(deleted);
		DS.ObjectProperty value = Assert.Single(written);
		Assert.True(DS.TPropertyTagExtensions.IsEquals(count, value.PropertyTag));
		Assert.Equal(5, value.Value.GetiVal());
	}

	// The sum of a 32-bit integer field over a document's rows: two rows of 2,000,000,000 give 4,000,000,000.
	[Fact]
	public void SumOfIntegerRowsGoesBeyondTheIntegerRange()
	{
		DS.OID document = OIDs.FromString("00000004000000000000000000000000000000D2");
		DS.OID rowCategory = OIDs.FromString("00000004000000000000000000000000000000C2");
		var amount = new DS.TPropertyTag(DS.ptLong.ConstVal, 6);
		var categories = new Fake<IManager>((name, a) =>
		{
			if (name == "GetObjectCategory")
				return Category;
			if (name == "GetCategoryDescriptions")
				return new[] { DS.OIDExtensions.IsEquals(((DS.OID[])a[0])[0], Category)
					? new CategoryDescription { Attributes = new[] { new AttributeDescription { DisplayName = "Lines", Tag = new DS.TPropertyTag(DS.ptLong.ConstVal, 7), ContainedCategoryOID = rowCategory } } }
					: new CategoryDescription { Attributes = new[] { new AttributeDescription { DisplayName = "Amount", Tag = amount } } } };
			throw new NotSupportedException(name);
		});
		var data = new Fake<IObjectDataManager>((name, a) =>
		{
			var row = new DS.ObjectProperty { PropertyTag = amount };
			row.Value.SetlVal(2000000000);
			switch (name)
			{
				case "GetExistance": return true;
				case "get_CategoriesManager": return categories.Object;
				case "GetChildren": return new[] { Attribute, Category };
				case "GetProperties": return new[] { new[] { row }, new[] { row } };
			}
			throw new NotSupportedException(name);
		});
		var session = new Fake<ISession>((name, a) => name == "get_ObjectDataManager" ? data.Object : throw new NotSupportedException(name));

		var sum = Dravodor.JalmeZo.ExternalModules.CalculatedFields.Functions.Calculator.GetChildrenValues(session.Object, document, "Total", new[] { "Lines", "Amount" },
			Dravodor.JalmeZo.ExternalModules.CalculatedFields.Functions.Calculator.Operation.Sum);

		Assert.Equal(4000000000.0, (double)sum.Value);
	}

	class Fake<T> : RealProxy
	{
		readonly Func<string, object[], object> _Handler;

		public Fake(Func<string, object[], object> handler) : base(typeof(T)) { _Handler = handler; }

		public T Object { get { return (T)GetTransparentProxy(); } }

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			return new ReturnMessage(_Handler(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
		}
	}
}
