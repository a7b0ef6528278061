/*
 * Converts between a string and encrypted bytes: Decrypt reads bytes, Encrypt produces them.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Department
{
    internal interface IDecryptor
    {
        string Decrypt(byte[] encryptedData);
        byte[] Encrypt(string data);
    }
}
