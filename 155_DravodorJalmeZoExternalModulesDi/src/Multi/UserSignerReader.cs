/*
 * Extracts signer attributes from a BER block and copies every element it reads into the caller's
 * writer. _Split recurses through constructed elements, and at nesting depth four an OID equal to
 * one of five attribute constants marks the next primitive value to be decoded as a string into a
 * UserSignerInfo that is created on first use. Load clears the previous result, runs _Split, then
 * applies the mode's required-field checks and returns null if they fail or nothing matched.
 */
using System;
using System.Formats.Asn1;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
	/// <summary>
	/// Считыватель информации о подписывателе
	/// </summary>
	public class UserSignerReader
	{
		/// <summary>
		/// X.500 attribute type identifiers, compared as dotted strings.
		/// </summary>
		private const string _COMMON_NAME = "2.5.4.3";
		private const string _SUR_NAME = "2.5.4.4";
		private const string _SERIAL_NUMBER = "2.5.4.5";
		private const string _ORG_NAME = "2.5.4.10";
		private const string _GIVEN_NAME_AND_MIDDLE = "2.5.4.42";

		/// <summary>
		/// State shared by Load, _Split and _UserSignerInfo, so one instance holds one result at a
		/// time.
		/// </summary>
		UserSignerInfo _ResultUserSignerInfo;

		/// <summary>
		/// Уровень рекурсии, который должен быть достигнут для сбора информации
		/// </summary>
		const int _REQUIRED_RECURSION_LEVEL = 4;

		public UserSignerReader()
		{
		}


		/// <summary>
		/// Загрузка
		/// </summary>
		/// <param name="srcData">блок данных</param>
		/// <param name="dst">Выходной блок</param>
		/// <param name="mode">Режим считывания - физлицо, юрлицо итд.</param>
		public UserSignerInfo Load(System.ReadOnlyMemory<byte> srcData, AsnWriter dst, UserSignerReaderMode mode)
		{
			// The result is created lazily on the first matched attribute and is reset at the
			// start of each Load.
			_ResultUserSignerInfo = null;
			var _reader = new AsnReader(srcData, AsnEncodingRules.BER);

			_Split(_reader, dst, 0);

			#region Необходимая информация собрана?

			// Null means no attribute matched at depth four; it is returned without any mode
			// check, so an unknown mode throws only when something was found.
			if (_ResultUserSignerInfo != null)
			{
				switch (mode)
				{
					// Person needs both SurName and CommonName, while Organization needs only
					// CommonName.
					case UserSignerReaderMode.Person:
						if (string.IsNullOrEmpty(_ResultUserSignerInfo.SurName))
						{
							return null;
						}

						if (string.IsNullOrEmpty(_ResultUserSignerInfo.CommonName))
						{
							return null;
						}

						break;

					case UserSignerReaderMode.Organization:
						if (string.IsNullOrEmpty(_ResultUserSignerInfo.CommonName))
						{
							return null;
						}

						break;

					default:
						throw new NotSupportedException($"{nameof(mode)}: {mode}");
				}

				// SourceData is attached only when the checks pass.
				_ResultUserSignerInfo.SourceData = srcData;
			}
			#endregion

			return _ResultUserSignerInfo;
		}

		private void _Split(AsnReader src, AsnWriter dst, int level)
		{
			// The caller has already consumed the element and pushed its container, so content
			// deeper than level four is closed empty in dst.
			if (level > _REQUIRED_RECURSION_LEVEL)
			{
				return;
			}

			// The flags are local to one container, so an OID and its value must share a parent to
			// be matched.
			bool _isCommonName = false;
			bool _isSurName = false;
			bool _isSerialNumber = false;
			bool _isOrgName = false;
			bool _isGivenNameAndMiddle = false;

			while (src.HasData)
			{
				Asn1Tag currentTag = src.PeekTag();
				if (currentTag.IsConstructed)
				{
					var newData = src.PeekContentBytes();
					src.ReadEncodedValue();//skip

					// Other constructed tags go through PushSequence with the original tag, so
					// context-specific tags are kept in dst.
					if (currentTag == Asn1Tag.SetOf)
					{
						dst.PushSetOf();
					}
					else
					{
						dst.PushSequence(currentTag);
					}
					_Split(new AsnReader(newData, AsnEncodingRules.BER), dst, level + 1);

					if (currentTag == Asn1Tag.SetOf)
					{
						dst.PopSetOf();
					}
					else
					{
						dst.PopSequence(currentTag);
					}

					continue;
				}

				if (currentTag == Asn1Tag.ObjectIdentifier)
				{
					string oid = src.ReadObjectIdentifier();

					// Each OID resets all five flags; a matching OID at any depth other than four
					// sets none of them.
					_isCommonName = oid == _COMMON_NAME && level == _REQUIRED_RECURSION_LEVEL;
					_isSurName = oid == _SUR_NAME && level == _REQUIRED_RECURSION_LEVEL;
					_isSerialNumber = oid == _SERIAL_NUMBER && level == _REQUIRED_RECURSION_LEVEL;
					_isOrgName = oid == _ORG_NAME && level == _REQUIRED_RECURSION_LEVEL;
					_isGivenNameAndMiddle = oid == _GIVEN_NAME_AND_MIDDLE && level == _REQUIRED_RECURSION_LEVEL;

					dst.WriteObjectIdentifier(oid);
				}
				else
				{
					var newData = src.ReadEncodedValue();

					if (_isCommonName)
					{
						//2.5.4.3 - CN - Имя субъекта
						//2.5.4.42 - GN - Имя(к) заявителя (GivenName)
						//2.5.4.5 - SERIALNUMBER - Номер сертификата ключа подписи
						//2.5.4.4 - SN - Фамилия заявителя (Surname)
						//2.5.4.10 - O - Организация
						//2.5.4.7 - L - Город
						//2.5.4.8 - S - Область

						_UserSignerInfo.CommonName = AsnReaderHelpers.GetString(newData);

						_isCommonName = false;
					}

					if (_isSurName)
					{
						_UserSignerInfo.SurName = AsnReaderHelpers.GetString(newData);

						_isSurName = false;
					}

					if (_isSerialNumber)
					{
						_UserSignerInfo.CertificateSerialNumber= AsnReaderHelpers.GetString(newData);

						_isSerialNumber = false;
					}

					if (_isOrgName)
					{
						_UserSignerInfo.OrgName = AsnReaderHelpers.GetString(newData);

						_isOrgName = false;
					}

					if (_isGivenNameAndMiddle)
					{
						_UserSignerInfo.GivenNameAndMiddle = AsnReaderHelpers.GetString(newData);

						_isGivenNameAndMiddle = false;
					}

					// Every primitive value is copied to dst, whether or not it was captured.
					dst.WriteEncodedValue(newData.Span);
				}


			}//while(src.HasData)

		}


		/// <summary>
		/// Creating the result lazily is what lets Load return null when no attribute matched.
		/// </summary>
		private UserSignerInfo _UserSignerInfo
		{
			get
			{
				if (_ResultUserSignerInfo == null)
				{
					_ResultUserSignerInfo = new UserSignerInfo();
				}

				return _ResultUserSignerInfo;
			}
		}


	}
}
