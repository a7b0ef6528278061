/*
 * Extension that returns a property's multi-valued OID array, or an empty array when the value is
 * an error.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
	static class OIDsFromProp
	{
		public static OID[] GetOIDsValue(this ObjectProperty property)
		{
			if (property.Value.Discriminator != DS.ptError.ConstVal)
			{
				return property.Value.GetMVoidVal();
			}
			else
				return new OID[0];
		}
	}
}
