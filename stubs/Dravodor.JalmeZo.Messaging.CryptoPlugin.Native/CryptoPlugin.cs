// Stand-in for the native half of the mail crypto plug-in add-on (part 208, Dravodor.JalmeZo.Messaging.CryptoPlugin, a mixed
// native/managed library), written from the calls of 208's wrappers, with only what they use.
// One plug-in of a plug-in library, as the native manager keeps it (global namespace, as the native type is).
public unsafe struct CryptoPlugin
{
	public uint flags;
	public uint bmp_id;
	public char* display_name;
	public char* cmd_name;
}
