using System.Threading.Tasks;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Xunit;

public class DataSerializationTests
{
    [Fact]
    public void TypeNameEndingWithItsVersionIsBound()
    {
        var binding = Task.Run(() => DataSerialization.Formatter.Binder.BindToType("mscorlib", "System.String, mscorlib, Version=4.0.0.0"));

        Assert.True(binding.Wait(10000), "binding did not end");
        Assert.Equal(typeof(string), binding.Result);
    }
}
