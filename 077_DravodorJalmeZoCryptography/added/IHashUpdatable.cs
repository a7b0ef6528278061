namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A context that takes the data to be signed or verified piece by piece, in the order given.
	/// </summary>
	public interface IHashUpdatable
	{
		void UpdateHash(byte[] data);
	}
}
