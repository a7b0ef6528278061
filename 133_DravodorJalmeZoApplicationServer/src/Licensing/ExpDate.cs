/*
 * Reads and writes two stored properties of one object through the session's object data manager:
 * an owner string kept encrypted in a binary stream, and a date kept as a plain property. The
 * owner getter copies the stored stream into memory, decrypts it with the trial secret key and
 * decodes UTF-8, yielding null on any exception. The owner setter encrypts the UTF-8 bytes with
 * the same key, trims the stream to the written length and commits when a transaction object was
 * returned. The date getter returns DateTime.MinValue when the property is absent, and setting
 * MinValue deletes the property.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
	internal class ExpDate
	{
        /// <summary>
        /// Tags addressing the two stored values: the owner tag is opened as a binary stream, the
        /// date tag is read as a file-time property.
        /// </summary>
        private TPropertyTag _TagOwner = PropertyTag.FromUInt32(0x99260102);
		private TPropertyTag _TagDate = PropertyTag.FromUInt32(0x99270040);
		private OID _ObjectID;
		private ISession _Session;

        public ExpDate(OID objectID, ISession session)
		{
			_ObjectID = objectID;
			_Session = session;
		}

		public string Owner
		{
			get
			{
                using (ISession session = _Session.Clone())
                using (session.TransactionManager.BeginTransactionIfNotExist())
                using (ICryptoTransform decryptor = TrialModeLicenseTermsGuard.TrialSecretKey.CreateDecryptor())

				{
					try
					{
						using (var memorySource = new MemoryStream())
						{
							using (Stream source = session.ObjectDataManager.UpdateBinaryStream(_ObjectID,
                                _TagOwner, ObjectDataManagment.BinaryStreamAccessMode.Read))
							{
								// The whole ciphertext is buffered and rewound to position zero
								// before decrypting; without the Seek the CryptoStream would start
								// at the end and read nothing.
								TemplateLibrary.StreamCopy.Copy(source, memorySource);
                                memorySource.Seek(0, SeekOrigin.Begin);
								using (CryptoStream cs = new CryptoStream(memorySource,
                                    decryptor, CryptoStreamMode.Read))
								{
									using (var memoryTarget = new MemoryStream())
									{
										TemplateLibrary.StreamCopy.Copy(cs, memoryTarget);
										byte[] bytes = memoryTarget.ToArray();
                                        return Encoding.UTF8.GetString(bytes);
									}
								}
							}
						}
					}
					catch (Exception)
					{
                        // Any exception while opening, copying or decrypting makes Owner read as
                        // null instead of throwing.
                        return null;
					}
				}
			}
			set
			{
				using (var session = _Session.Clone())
				using (session.ObjectDataManager.BeginIgnoreObjectLocks())
				using (ITransaction tran = session.TransactionManager.BeginTransactionIfNotExist())
				{
					using (Stream target = _Session.ObjectDataManager.UpdateBinaryStream(
                        _ObjectID, _TagOwner, ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite))
					{
                        using (ICryptoTransform encryptor = TrialModeLicenseTermsGuard.TrialSecretKey.CreateEncryptor())
						using (CryptoStream cs = new CryptoStream(target, encryptor, CryptoStreamMode.Write))
						{
							byte[] bytes = Encoding.UTF8.GetBytes(value);
							cs.Write(bytes, 0, bytes.Length);
							// FlushFinalBlock writes the padded last block; without it the stored
							// ciphertext would be incomplete and fail to decrypt.
							cs.FlushFinalBlock();
							cs.Flush();
                            target.SetLength(target.Position); // обрезать хвост
						}
					}
					if (tran != null)
					{
						tran.Commit();
					}
					return;
				}
			}
		}

		public DateTime Date
		{
			get
			{
                ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(_ObjectID, new TPropertyTag[] { _TagDate });
                if (props != null && TPropertyTagExtensions.IsEquals(props[0].PropertyTag, _TagDate))
				{
					// The value is a Windows file time; FromFileTime already returns local time,
					// so ToLocalTime leaves it unchanged.
					return DateTime.FromFileTime(props[0].Value.GettVal()).ToLocalTime();
				}
				return DateTime.MinValue;
			}
			set
			{
                using (var session = _Session.Clone())
				{
					var man = session.ObjectDataManager;
					using (man.BeginIgnoreObjectLocks())
					{
						// MinValue is the "no date" marker on both sides: the getter returns it
						// for a missing property, and setting it removes the property.
						if (value != DateTime.MinValue)
						{
                            man.SetProperties(_ObjectID, new ObjectProperty[] { ObjectPropertyBuilder.Create(value, _TagDate) });
						}
						else
						{
							man.DeleteProperties(new OID[] { _ObjectID }, new TPropertyTag[][] { new TPropertyTag[] { _TagDate } });
						}
					}
				}
			}
		}
	}
}
