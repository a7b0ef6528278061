using System.Collections.Generic;

namespace Dravodor.JalmeZo.GenderApplyer.Plugin
{
    /// <summary>
    /// The persons whose gender could not be worked out, in the order they were found; the progress page
    /// writes them to the report file.
    /// </summary>
    internal class PersonDescList : List<PersonDesc>
    {
    }
}
