// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The attribute object. The library is not registered on this machine: creating its objects fails as an unregistered COM class does.
namespace VegaCOM
{
	public class AttributeClass : Attribute
	{
		public AttributeClass()
		{
			throw NotRegistered.Create("VegaCOM.Attribute");
		}

		public VEGACOM_ATTRIBUTE Name { get; set; }

		public object Value { get; set; }
	}
}
