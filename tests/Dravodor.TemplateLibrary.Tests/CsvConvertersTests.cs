using System;
using System.Collections;
using System.IO;
using System.Text;
using Dravodor.TemplateLibrary.CSV;
using Xunit;

public class CsvConvertersTests
{
    [Fact]
    public void RowsWrittenToAFileAreReadBackFieldForField()
    {
        var header = new ArrayList { "Name", "Comment", "Amount" };
        var row = new ArrayList { "Smith; John", "says \"hi\"\nand leaves", "12.50" };
        string path = Path.GetTempFileName();
        using (var writer = new StreamWriter(path, false, Encoding.UTF8))
        {
            writer.WriteLine(CsvConverters.CsvCombine(header));
            writer.WriteLine(CsvConverters.CsvCombine(row));
        }

        string text = File.ReadAllText(path, Encoding.UTF8).Trim() + Environment.NewLine;
        File.Delete(path);
        var parsed = new ArrayList();
        string error = string.Empty;

        Assert.True(CsvConverters.CsvParser(text, ref parsed, ref error));
        Assert.Equal(2, parsed.Count);
        Assert.Equal(header.ToArray(), ((ArrayList)parsed[0]).ToArray());
        Assert.Equal(row.ToArray(), ((ArrayList)parsed[1]).ToArray());
    }

    [Fact]
    public void LastRecordWithoutLineBreakIsKept()
    {
        var parsed = new ArrayList();
        string error = string.Empty;

        Assert.True(CsvConverters.CsvParser("a;b\nc;d", ref parsed, ref error));
        Assert.Equal(2, parsed.Count);
        Assert.Equal(new object[] { "c", "d" }, ((ArrayList)parsed[1]).ToArray());
    }
}
