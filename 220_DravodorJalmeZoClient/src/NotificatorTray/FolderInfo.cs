/*
 * Holds a folder's name, OID and parent OID, set only in the constructor; ToString returns just
 * the name.
 */
using DS;

namespace Dravodor.JalmeZo.Client.NotificatorTray
{
	class FolderInfo
	{
		public FolderInfo( string name, OID id, OID parentID )
		{
			Name = name;
			ID = id;
			ParentID = parentID;
		}

		public string Name { get; private set; }

		public OID ID { get; private set; }

		public OID ParentID { get; private set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
