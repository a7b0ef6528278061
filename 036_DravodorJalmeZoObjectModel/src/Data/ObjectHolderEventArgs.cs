using System;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	/// <summary>
	/// Provides information just before the object holder is been saved.
	/// </summary>
	public class BeforeSaveObjectHolderEventArgs : BaseObjectHolderEventArgs
	{
		/// <summary>
		/// Initializes an instance of BeforeSaveObjectHolderEventArgs.
		/// </summary>
		/// <param name="savingToServer">Bool which determines whether it is 
		/// a server side situation.</param>
		public BeforeSaveObjectHolderEventArgs(bool savingToServer) :
								base(savingToServer)
		{
		}
	}

	/// <summary>
	/// Provides information just after the object holder is been saved.
	/// </summary>
	public class AfterSaveObjectHolderEventArgs : BaseObjectHolderEventArgs
	{
		/// <summary>
		/// Fixed when the args are built, so every handler of one save sees the same outcome.
		/// </summary>
		private readonly bool _Succeeded;

		/// <summary>
		/// Returns true when saving of Object succeeded.
		/// </summary>
		public bool Succeeded
		{
			get
			{
				return _Succeeded;
			}
		}

		/// <summary>
		/// Initializes an instance of AfterSaveObjectHolderEventArgs.
		/// </summary>
		/// <param name="savingToServer">Bool which determines wheather it is 
		/// a server side situation.</param>
		/// <param name="succeeded">Bool to indicate whether saving of Object succeeded.</param>
		public AfterSaveObjectHolderEventArgs(bool savingToServer, bool succeeded) :
								base(savingToServer)
		{
			_Succeeded = succeeded;
		}
	}

	/// <summary>
	/// Base class for all event args provided from a ObjectHolder.
	/// </summary>
	public class BaseObjectHolderEventArgs : EventArgs
	{
		/// <summary>
		/// Read-only after construction; the internal constructor means only this assembly can
		/// create these args.
		/// </summary>
		private readonly bool _SavingToServer;

		/// <summary>
		/// Returns true if the object is saved on the server.
		/// Usefull when object operations are depending on client/server side situation.
		/// </summary>
		public virtual bool SavingToServer
		{
			get
			{
				return _SavingToServer;
			}
		}

		/// <summary>
		/// Constructor of BaseObjectHolderEventArgs.
		/// </summary>
		/// <param name="savingToServer">Bool which determines wheather it is 
		/// a server side situation.</param>
		internal BaseObjectHolderEventArgs(bool savingToServer)
		{
			_SavingToServer = savingToServer;
		}
	}

	/// <summary>
	/// Object which holds OID and Display Name
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(ObjectDescriptorConverter))]
	public class ObjectDescriptor : System.IComparable
	{
		/// <summary>
		/// Identity of the descriptor: equality and hashing use only this OID, never the display
		/// name.
		/// </summary>
		OID _OID;

		/// <summary>
		/// The constructor overwrites this initializer, so a null display name passed in is kept as
		/// null.
		/// </summary>
		string _DisplayName = string.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ObjectDescriptor(OID oid, string displayName)
		{
			_OID = oid;
			_DisplayName = displayName;
		}

		/// <summary>
		/// OID
		/// </summary>
		public OID OID
		{
			get
			{
				return _OID;
			}
		}

		/// <summary>
		/// Display Name
		/// </summary>
		public string DisplayName
		{
			get
			{
				return _DisplayName;
			}
		}

		/// <summary>
		/// ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return DisplayName;
		}

		/// <summary>
		/// operator ==
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool operator ==(ObjectDescriptor a, ObjectDescriptor b)
		{
			// If they are the same instance or both are null, 
			// return true.
			if (object.ReferenceEquals(a, b))
				return true;

			// If one is null but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			// Reached only when both sides are non-null and different instances, so Equals never
			// sees a null argument here.
			return a.Equals(b);
		}

		/// <summary>
		/// operator !=
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool operator !=(ObjectDescriptor a, ObjectDescriptor b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// The operator below is used with an explicit null cast, so the null test goes through
			// the overloaded operator and ends at ReferenceEquals.
			ObjectDescriptor fd = obj as ObjectDescriptor;
			if (fd == (ObjectDescriptor)null)
				return base.Equals(obj);

			// Two descriptors with the same OID are equal even if their display names differ.
			return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(OID, fd.OID);
		}

		/// <summary>
		/// GetHashCode
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Hashes the same OID that Equals compares, so equal descriptors always land in the
			// same hash bucket.
			return Dravodor.JalmeZo.ApplicationServer.Converters.OID.GetHashCode(OID);
		}

		#region IComparable Members

		/// <summary>
		/// CompareTo
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			// Ordering is by display name while equality is by OID, so two descriptors can compare
			// as 0 yet not be equal.
			ObjectDescriptor fd = (ObjectDescriptor)obj;

			return string.Compare(DisplayName, fd.DisplayName);
		}

		#endregion
	}

	/// <summary>
	/// Type converter for ObjectDescriptor.
	/// </summary>
	public class ObjectDescriptorConverter :
		System.ComponentModel.TypeConverter
	{
		/// <summary>
		/// ConvertTo
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
		   object value, Type destinationType)
		{
			// Do string conversion for the new type
			if (destinationType == typeof(string))
			{
				// String conversion yields the display name, matching what ToString returns for
				// list and grid display.
				ObjectDescriptor descriptor = value as ObjectDescriptor;
				if ((object)descriptor != null)
					return descriptor.ToString();
			}

			// Call the base version to perform all other conversions
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
