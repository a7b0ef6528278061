using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
	/// <summary>
	/// Turns plain tags into a user's property tags and back; reached as
	/// UserPropertyTags.X(tags) or tags.X().
	/// </summary>
	public static class UserPropertyTags
	{
		/// <summary>
		/// The plain tags, without the users they belong to.
		/// </summary>
		public static DS.TPropertyTag[] ToPropertyTag(this UserPropertyTag[] userTags)
		{
			return Array.ConvertAll(userTags, userTag => userTag.Tag);
		}

		public static DS.TPropertyTag[][] ToPropertyTag(this UserPropertyTag[][] userTags)
		{
			return Array.ConvertAll(userTags, inner => inner == null ? null : ToPropertyTag(inner));
		}

		public static UserPropertyTag ToUserPropertyTag(this DS.TPropertyTag tag, DS.OID userOID)
		{
			return new UserPropertyTag(tag, userOID);
		}

		public static UserPropertyTag[] ToUserPropertyTag(this DS.TPropertyTag[] tags, DS.OID userOID)
		{
			return PropertyTag.ToUserPropertyTag(tags, userOID);
		}
	}
}
