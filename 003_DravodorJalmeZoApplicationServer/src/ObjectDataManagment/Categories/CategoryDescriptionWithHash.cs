/*
 * Bundles a category description with a hash of its contents. The one-argument constructor
 * serializes the description with BinaryFormatter into a memory stream, runs MD5 over those bytes
 * and keeps the result as a hex string. The parameterless constructor leaves both properties
 * unset.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
    [Serializable]
    public class CategoryDescriptionWithHash
    {
        public CategoryDescriptionWithHash()
        {
        }

        public CategoryDescriptionWithHash(CategoryDescription categoryDescription)
        {
            CategoryDescription     = categoryDescription;

            using (var stream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, CategoryDescription);

                // Serialize leaves the position at the end of the stream, and ComputeHash reads
                // from the current position, so without this rewind no bytes would be hashed.
                stream.Seek(0, SeekOrigin.Begin);

                using (var md5 = new MD5CryptoServiceProvider())
                {
                    var hash    = md5.ComputeHash(stream);

                    // Drops the dashes BitConverter inserts, e.g. bytes 0A FF give "0A-FF" and
                    // then "0AFF"; MD5's 16 bytes become 32 hex characters.
                    Hash        = BitConverter.ToString(hash).Replace("-", "");
                }
            }
        }
        
        

        public CategoryDescription CategoryDescription
        {
            get;
            set;
        }
        
        public string Hash
        {
            get;
            set;
        }
    }
}
