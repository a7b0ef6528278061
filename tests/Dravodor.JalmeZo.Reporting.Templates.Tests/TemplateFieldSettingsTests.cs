using System.IO;
using System.Linq;
using Dravodor.JalmeZo.Reporting.Templates;
using Xunit;

public class TemplateFieldSettingsTests
{
    [Fact]
    public void SettingsSavedToFileLoadBackWithTheirFieldsAndTables()
    {
        var settings = new TemplateFieldSettings { CategoryName = "Contract" };
        settings.AddField(new[] { "Sum" }, new[] { "Contract" }, "SumField", true, null, false, null, true);
        settings.AddTabularField("Items", new[] { "Lines" }, new[] { "Contract" },
            new[] { new TableFieldSettings { Name = "Price", DisplayName = "Price", SortOrder = FieldSortOrder.Descending } }, true);
        string file = Path.GetTempFileName();
        try
        {
            settings.SerializeToFile(file);
            TemplateFieldSettings loaded = TemplateFieldSettings.DeserializeFromFile(file);

            Assert.Equal("Contract", loaded.CategoryName);
            FieldInfo field = Assert.Single(loaded.Fields);
            Assert.True(field.NumbersInWords);
            Assert.True(field.InsertCurrencySymbol);
            Assert.Equal(new[] { "SumField" }, field.TemplateFieldNames);
            TabularFieldInfo table = loaded.GetTabularField("Items");
            Assert.True(table.RemoveEmptyTable);
            Assert.Equal(FieldSortOrder.Descending, table.Fields.Single().SortOrder);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void SecondTemplateFieldOnTheSamePathJoinsTheFirstEntry()
    {
        var settings = new TemplateFieldSettings();
        FieldInfo first = settings.AddField(new[] { "Sum" }, new[] { "Contract" }, "A", false, "N2", false, null, false);
        FieldInfo second = settings.AddField(new[] { "Sum" }, new[] { "Contract" }, "B", false, "N2", false, null, true);
        FieldInfo otherFormat = settings.AddField(new[] { "Sum" }, new[] { "Contract" }, "C", false, "N0", false, null, false);

        Assert.Same(first, second);
        Assert.Equal(new[] { "A", "B" }, first.TemplateFieldNames);
        Assert.False(first.InsertCurrencySymbol);
        Assert.NotSame(first, otherFormat);
    }

    [Fact]
    public void ParentLevelFieldAndDirectFieldOnTheSamePathStaySeparate()
    {
        var settings = new TemplateFieldSettings();
        FieldInfo direct = settings.AddField(new[] { "Name" }, new[] { "Task" }, "TaskName", false, "", false, null, false);
        FieldInfo parent = settings.AddField(new[] { "Name" }, new[] { "Task" }, "ParentName", false, "", true, "Document", false);

        Assert.NotSame(direct, parent);
        Assert.Equal(new[] { "Parent", "Name" }, parent.AttributeUniqueNames);
    }

    [Fact]
    public void ParentLevelFieldIsReadThroughTheParentLink()
    {
        var settings = new TemplateFieldSettings();
        FieldInfo field = settings.AddField(new[] { "Name" }, new[] { "Task" }, "ParentName", false, "", true, "Document", false);

        Assert.Equal(new[] { "Parent", "Name" }, field.AttributeUniqueNames);
        Assert.Equal(new[] { "Document", "Task" }, field.CategoriesUniqueNames);
    }
}
