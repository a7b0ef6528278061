/*
 * Marks a document as not read by writing false to its ObjectReaded property through the manager
 * the caller passes in, so the user sees it again.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.DeliveryFail
{
	/// <summary>
	/// Реализация INonDelivered.
	/// </summary>
	internal class NonDelivered : INonDelivered
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public NonDelivered()
		{
		}

		/// <summary>
		/// <see cref="INonDelivered.ReportAboutProblemDocument"/>
		/// </summary>
		public void ReportAboutProblemDocument(OID documentID, IObjectDataManager obj)
		{
			var setProps = new[]
				{
					new ObjectProperty()
						{
							PropertyTag = PropertyTags.ObjectReaded
						},
				};
			// Only the one flag is written, and the document's other properties are left as they
			// are.
			setProps[0].Value.SetbVal(false);

			obj.SetProperties(documentID, setProps);
		}
	}
}
