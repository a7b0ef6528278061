// Stand-in for the native half of the mail crypto plug-in add-on (part 208, Dravodor.JalmeZo.Messaging.CryptoPlugin, a mixed
// native/managed library), written from the calls of 208's wrappers, with only what they use.
// A native std::vector as the wrappers walk it: first element, one past the last, end of storage.
public unsafe struct std_vector
{
	public void* _Myfirst;
	public void* _Mylast;
	public void* _Myend;
}
