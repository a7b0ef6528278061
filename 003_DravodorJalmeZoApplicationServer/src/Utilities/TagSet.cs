using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
	using Converters;

	/// <summary>
	/// Множество тегов
	/// </summary>
	public class TagSet
	{
		private HashSet<DS.TPropertyTag> _TagsSet;
		private DS.TPropertyTag[] _Tags;

		/// <summary>
		/// The constructor tags are not put into the hash set here. They are loaded the first
		/// time Add or Contains runs.
		/// </summary>
		public TagSet(params DS.TPropertyTag[] tags)
		{
			_Tags = tags;
		}

		/// <summary>
		/// Добавляет указанный тег в множество
		/// </summary>
		/// <param name="tag">Добавляемый тег</param>
		/// <returns>возвращает true, если тег отсутствовал во множестве и был добавлен, иначе false</returns>
		public Boolean Add(DS.TPropertyTag tag)
		{
			// The set is created from the constructor tags here when it does not yet exist.
			if (_TagsSet == null)
			{
				_TagsSet = new HashSet<DS.TPropertyTag>(PropertyTag.EqualityComparer.Instance);
				if (_Tags != null && _Tags.Length != 0)
					foreach (DS.TPropertyTag t in _Tags)
						_TagsSet.Add(t);
			}
			return _TagsSet.Add(tag);
		}

		/// <summary>
		/// Конвертирует множество в массив тегов
		/// </summary>
		public DS.TPropertyTag[] ToArray()
		{
			// Returns an empty array, never null, when nothing has been added.
			if (_TagsSet == null || _TagsSet.Count == 0)
				return new DS.TPropertyTag[0];

			DS.TPropertyTag[] tags = new DS.TPropertyTag[_TagsSet.Count];
			_TagsSet.CopyTo(tags);
			return tags;
		}

		/// <summary>
		/// Проверяет наличие тага в списке
		/// </summary>
		public Boolean Contains(DS.TPropertyTag tag)
		{
			// The first Contains call builds the set from the constructor tags. Tags are compared
			// with PropertyTag.EqualityComparer.
			if (_TagsSet == null)
			{
				_TagsSet = new HashSet<DS.TPropertyTag>(PropertyTag.EqualityComparer.Instance);
				if (_Tags != null && _Tags.Length != 0)
					foreach (DS.TPropertyTag t in _Tags)
						_TagsSet.Add(t);
			}
			return _TagsSet.Contains(tag);
		}
	}
}
