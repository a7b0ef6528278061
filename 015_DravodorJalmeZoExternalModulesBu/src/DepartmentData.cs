
/*
 * A small value type that carries a department's awaiting-registration folder OID and a flag
 * marking the empty instance.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
	public struct DepartmentData
	{
		private readonly bool _IsEmpty;
		public bool IsEmpty { get { return _IsEmpty; } }
		private DS.OID _AwaitingRegistrationFolder;

		/// <summary>
		/// The constructor sets the folder to OID.Empty whatever the flag is, but a parameterless
		/// new DepartmentData() skips it and leaves IsEmpty false.
		/// </summary>
		public DepartmentData(bool isEmpty)
		{
			_IsEmpty = isEmpty;
			_AwaitingRegistrationFolder = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Empty;
		}

		public DS.OID AwaitingRegistrationFolder
		{
			get { return _AwaitingRegistrationFolder; }
			set { _AwaitingRegistrationFolder = value; }
		}

		public static readonly DepartmentData Empty = new DepartmentData(true);
	}
}
