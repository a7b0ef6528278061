// No part defined it; written from its caller 112 SEV/NPA/NPADocumentForm, which stores it as the int value of the
// document's NPAStage attribute and treats stage 3 as the stage that ends with a state registration number.
namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
	/// <summary>
	/// Stage of a normative legal act (NPA) document.
	/// </summary>
	public enum NPAStage
	{
		Development = 0,
		Approval = 1,
		Expertise = 2,
		StateRegistration = 3
	}
}
