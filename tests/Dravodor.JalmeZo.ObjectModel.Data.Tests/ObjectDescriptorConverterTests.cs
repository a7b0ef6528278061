using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.Data.Tests
{
    /// <summary>
    /// The type converter of ObjectDescriptor, as a property grid or a list uses it for a value.
    /// </summary>
    public class ObjectDescriptorConverterTests
    {
        [Fact]
        public void NoDescriptorConvertsToAnEmptyString()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(ObjectDescriptor));

            Assert.Equal(string.Empty, converter.ConvertToString(null));
        }
    }
}
