using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Plugins.Approval;


namespace Dravodor.JalmeZo.Request.Plugin.Routes
{
	/// <summary>
	/// Форма для согласования документа (для автора согласовния)
	/// </summary>
	public partial class ApprovalAuthorForm : ApprovalAutorForm
	{
		#region Overrides ApprovalBaseForm

		/// <summary>
		/// Уникальное имя формы
		/// </summary>
		protected override string FormUniqueName
		{
			get
			{
				// Returns the author loader's name, so the base form looks up its settings under
				// that loader.
				return (ApprovalAuthorFormInfo.UniqueName);
			}
		}

		/// <summary>
		/// Необходимо ли проверять цифровую подпись согласуемого документа
		/// перед согласованием
		/// </summary>
		public override bool IsDigitalSignatureCheckRequired
		{
			get
			{
				// Always true: the document's signature is checked before every approval on this
				// form.
				return true;
			}
		}

		/// <summary>
		/// Необходимо ли подписать цифровой подписью согласуемый документ
		/// после согласования
		/// </summary>
		public override bool IsSignWithDigitalSignatureAfterTaskReport
		{
			get
			{
				// Always true: the approval is signed after it is made.
				return true;
			}
		}

		/// <summary>
		/// Тип цифровой подписи для текущей операции (OID.Unspecified - если
		/// использовать цифровую подпись не нужно)
		/// </summary>
		protected override DS.OID CurrentDigitalSignatureType
		{
			get
			{
				// Нет требований для подписи
				DS.OID result = OID.Unspecified;

				// Проверка необходимости установки цифровой подписи
				if (Activated &&
					IsVisibleAgreeButtons)
				{
					// A signature type is asked for only when the form is activated and the agree
					// buttons are visible; otherwise OID.Unspecified means no signature.
					result = ApprovalExecutorForm.SIGNATURE_TYPE_REQUEST_APPROVAL_REPORT;
				}

				return (result);
			}
		}

		#endregion
	}
}
