/*
 * Bundles a name, a 16-bit discriminator and an untyped value into one serializable struct whose
 * public fields can be set directly or all at once through the constructor.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentConverters
{
    [Serializable]
    public struct Field
    {
        public string Name;
        public Int16 Discriminator;
        public Object Value;

        public Field(string name, Int16 discriminator, Object value)
        {
            Name = name;
            Discriminator = discriminator;
            Value = value;
        }
    }
}
