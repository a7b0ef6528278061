/*
 * Reads a BER block and records as TimeStamp the first GeneralizedTime found in each container it
 * walks, converted from UTC to local time. _Split recurses into every constructed element and
 * copies the other values it reads into the writer. An OCTET STRING at nesting level zero is
 * unwrapped and parsed as a separate block, also starting at level zero.
 */
using System;
using System.Formats.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
	class TsInfoReader
	{
		public TsInfoReader(System.ReadOnlyMemory<byte> sourceBlock)
		{
			var _reader = new AsnReader(sourceBlock, AsnEncodingRules.BER);
			var _writer = new AsnWriter(AsnEncodingRules.BER);

			_Split(_reader, _writer, 0);
		}


		/// <summary>
		/// Stays default(DateTime) when the block holds no GeneralizedTime.
		/// </summary>
		public DateTime TimeStamp { get; private set; }


		private void _Split(AsnReader src, AsnWriter dst, int level)
		{
			while (src.HasData)
			{
				Asn1Tag currentTag = src.PeekTag();
				if (currentTag.IsConstructed)
				{
					// The content is only peeked, so ReadEncodedValue on the next line is what
					// moves the reader past the whole element.
					var newData = src.PeekContentBytes();
					src.ReadEncodedValue();//skip

					if (currentTag == Asn1Tag.SetOf)
					{
						dst.PushSetOf();
					}
					else
					{
						dst.PushSequence(currentTag);
					}
					// The child reader sees only this element's content, and the matching push and
					// pop keep the writer's nesting balanced.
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

					dst.WriteObjectIdentifier(oid);
				}
				//OCTET STRING, содержащий DER представление TSTInfo
				else if (currentTag == Asn1Tag.PrimitiveOctetString && level == 0)
				{
					AsnReader newReader = new AsnReader(src.ReadOctetString(), AsnEncodingRules.BER);
					AsnWriter newWriter = new AsnWriter(AsnEncodingRules.BER);

					_Split(newReader, newWriter, 0);
				}
				else if (currentTag == Asn1Tag.GeneralizedTime)
				{
					var newData = src.ReadGeneralizedTime();

					TimeStamp = newData.UtcDateTime.ToLocalTime();
					// This exits only the current level; the enclosing loops keep reading, so a
					// GeneralizedTime met later overwrites TimeStamp.
					return;
				}
				else
				{
					var newData = src.ReadEncodedValue();

					dst.WriteEncodedValue(newData.Span);
				}


			}

		}
	}
}
