/*
 * Holds a category, display text, action name and a parameterless callback as plain get/set
 * properties with no validation.
 */
using System;

namespace Dravodor.JalmeZo.GalviNor.Plugin.SmoothRepresentation.FriendlyBlob
{
	internal class Blobby
	{
		public BlobbyCategory Category
		{
			get { return _Category; }
			set { _Category = value; }
		}
		private BlobbyCategory _Category;

		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}
		private string _Text;

		public string ActionName
		{
			get { return _ActionName; }
			set { _ActionName = value; }
		}
		private string _ActionName;


		public delegate void ActionDelegate();
		/// <summary>
		/// Null until assigned, so invoking it unset throws NullReferenceException.
		/// </summary>
		internal ActionDelegate Action
		{
			get { return _Action; }
			set { _Action = value; }
		}
		private ActionDelegate _Action;
	}
}
