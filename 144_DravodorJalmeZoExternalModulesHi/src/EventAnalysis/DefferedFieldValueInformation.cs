/*
 * Formats one stored property value on demand, using the attribute format that its
 * AttributeDescriptor resolves in a batch.
 */
namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis
{
    internal class DefferedFieldValueInformation : IDefferedStringValue
    {
        private DS.ObjectProperty _ObjectProperty;
        private DefferedCategoryInformation.AttributeDescriptor _AttributeDescriptor;
        public DefferedFieldValueInformation(DS.ObjectProperty property, DefferedCategoryInformation.AttributeDescriptor attributeDescriptor)
        {
            this._ObjectProperty = property;
            this._AttributeDescriptor = attributeDescriptor;
        }

        public string Value
        {
            get
            {
                // A value whose Discriminator is 10 is not formatted: an error code of -2147221233
                // from GetlErr gives null, and any other code gives an empty string.
                if (this._ObjectProperty.Value.Discriminator == 10)
                {
                    if (_ObjectProperty.Value.GetlErr() == -2147221233)
                    {
                        return null;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                // Reading AttributeFormat may run the owning DefferedCategoryInformation's batch
                // fill before formatting.
                return Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(_ObjectProperty, (string)null, (System.IFormatProvider)null, _AttributeDescriptor.AttributeFormat);
            }
        }
    }
}
