namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple {

	/// <summary>
	/// Denotes an actor.
	/// </summary>
	public class ActorInfo {

		/// <summary>
		/// Unique identification of actor.
		/// </summary>
		public DS.OID OID;

		/// <summary>
		/// Display name of actor.
		/// </summary>
		public string DisplayName;

		/// <summary>
		/// Actor type.
		/// </summary>
		public ActorType Type;

		public ActorInfo(DS.OID oid, string displayName, ActorType actorType) {
			OID = oid;
			DisplayName = displayName;
			Type = actorType;
		}

		/// <summary>
		/// Users and groups share the same OID and DisplayName fields. Only this value tells them
		/// apart.
		/// </summary>
		public enum ActorType {
			User,
			Group
		}
	}
}
