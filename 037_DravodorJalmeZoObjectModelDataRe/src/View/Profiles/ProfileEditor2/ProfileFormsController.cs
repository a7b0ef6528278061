/*
 * A profile properties page with no control of its own. It lazily loads the object's stored
 * profile and passes it to each hosted inplace form that persists profile data, the first time
 * that form is active. On save, dirty forms write into the shared profile first. If the profile is
 * then dirty, the old body property is deleted for existing objects and the profile is rewritten
 * into the "Profile body" stream. `Dirty` combines the loaded forms with the base state, and
 * `Shutdown` unsubscribes and drops the cached profile and forms.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Windows.Forms;

 namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2
{
	/// <summary>
	/// Контролер для систем зберігання за "ItemProfiles", які можуть завантажувати власні форми 
	/// для їх відображення
	/// </summary>
	[System.ComponentModel.Browsable (false)]
	[System.ComponentModel.ToolboxItem (false)]
	class ProfileFormsController : BasePropertiesControl
	{
		/// <summary>
		/// Унікальна назва нашої форми At profile properties page
		/// </summary>
		public static readonly string UniqName = "{5F3ED718-87F6-4722-B809-9B613BEF4D6C}";
		/// <summary>
		/// The property removed before the profile body is rewritten on save.
		/// </summary>
		static readonly DS.TPropertyTag ProfileBodyTag = PropertyTag.FromString ("0x81AE0102");

		// зберігаємо коллекцію форм, які вже завантажені.
		Dictionary<IPersistProfileForm, object> _Forms = new Dictionary<IPersistProfileForm, object> ();

		// зберігаємо коллекцію форм, які попередньо активовані. При першому імпорті - форми активуються
		Dictionary<IPersistProfileForm, object> _ActivatedForms = new Dictionary<IPersistProfileForm, object> ();

		protected override string FormUniqueName
		{
			get
			{
				return UniqName;
			}
		}

		public override void InstallInContainerComplete (IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete (inplaceFormView);
			// `Shutdown` removes this handler with a new delegate for the same target and method;
			// delegate equality makes that removal match.
			InplaceFormCollectionContainer.ActiveFormChanged += new EventHandler (InplaceFormCollectionContainer_ActiveFormChanged);
		}

		void InplaceFormCollectionContainer_ActiveFormChanged (object sender, EventArgs e)
		{
			foreach (IInplaceFormView iform in InplaceFormCollectionContainer.ActiveFormViews)
			{
				IPersistProfileForm pform = iform.InplaceForm as IPersistProfileForm;
				// `_Forms` is used as a set with null values. A form is loaded only once, so
				// switching back to it does not overwrite unsaved edits with a reload.
				if (pform != null && !_Forms.ContainsKey (pform))
				{
					pform.Load (CurrentProfile);
					_Forms[pform] = null;
				}
			}
		} 

		public Profile CurrentProfile
		{
			get
			{
				// Built once and cached. A new object gets an empty profile without reading
				// storage; the early return still leaves `_Profile` set.
				if (_Profile == null)
				{
					_Profile = new Profile ();
					try
					{
						if (ObjectHolder.IsNew)
						{
							return _Profile;
						}
						using (System.IO.Stream stream = ObjectHolder.Session.ProfilesManager.OpenProfileData (ObjectHolder.Id, BinaryStreamAccessMode.Read))
						{
							_Profile.Load (stream);
						}
					}
					catch (ArgumentException)
					{ // неможливо завантажити данні
					}
				}
				return _Profile;
			}
		}

		private Profile _Profile;

		/// <summary>
		/// Contained control
		/// </summary>
		/// <value></value>
		public override Control Control
		{
			get
			{
				// Null because the page's content is provided by the inplace forms in the
				// container.
				return null;
			}
		}

		/// <summary>
		/// Зберігаємо данні
		/// </summary>
		protected override void SaveRoutine()
		{
			// Forms write into the profile before its `Dirty` flag is checked below, so their
			// changes are included in this save.
			foreach (KeyValuePair<IPersistProfileForm, object> form in _Forms)
			{
				if (form.Key.Dirty)
				{
					form.Key.Save (CurrentProfile);
				}
			}
			if (CurrentProfile.Dirty)
			{
				// An existing object has its old body property deleted first, then a fresh stream
				// is created for the new body.
				if (!IsNew)
				{
					ObjectHolder.Session.ObjectDataManager.DeleteProperties (new DS.OID[] {ObjectHolder.Id}, new DS.TPropertyTag[][] {new DS.TPropertyTag[] {ProfileBodyTag}});
				}
				using (System.IO.Stream stream = ObjectHolder["Profile body"].OpenStream (BinaryStreamAccessMode.CreateAndReadWrite, false))
				{
					CurrentProfile.Save (stream);
				}
			}

			base.SaveRoutine();
		}

		public override void SaveCompleted()
		{
			// Every loaded form is notified, dirty or not.
			foreach (KeyValuePair<IPersistProfileForm, object> form in _Forms)
			{
				form.Key.SaveCompleted();
			} 
			 
			base.SaveCompleted();
		}

		public override bool Dirty
		{
			get
			{
				// Forms that were never activated are not in `_Forms` and do not count here.
				foreach (KeyValuePair<IPersistProfileForm, object> form in _Forms)
				{
					if (form.Key.Dirty)
					{
						return true;
					}
				}
				return base.Dirty;
			}
		}

		public override void Shutdown()
		{
			InplaceFormCollectionContainer.ActiveFormChanged -= new EventHandler (InplaceFormCollectionContainer_ActiveFormChanged);
			// After this, `CurrentProfile` reloads from storage on next access, and forms are
			// loaded again when activated.
			_Profile = null;
			_Forms.Clear();
			base.Shutdown();
		}
	}
}
