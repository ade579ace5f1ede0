/*
 * Describes one user profile as plain get/set properties over private fields, with no validation
 * and no link between related values: has_phone, is_phone_visible and phone are stored
 * independently, as are name_provided and name. It nests an OlxShowroomAddress and an array of
 * OlxUserImages, both null until assigned, so readers must check for null before walking them.
 * Fields are hidden from the debugger so inspection shows only the properties, whose lowercase and
 * underscored names are kept exactly as written.
 */
using System.Diagnostics;

namespace Obsalin
{
	public class OlxUserData
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _about;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _anonymous;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _hasPhone;

		/// <summary>
		/// Defaults to 0 until set; this id is an int, while the image id in OlxUserImages is a
		/// long.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;

		/// <summary>
		/// The array reference is stored and returned as given, so changing an element through the
		/// getter changes this object's data; it may be null or empty.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private OlxUserImages[] _images;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isBanned;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isBusiness;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isPhoneVisible;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _lang;

		/// <summary>
		/// Typed as object, so any value can be held here and callers must test its runtime type
		/// before use.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object _locations;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _nameProvided;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _phone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private OlxShowroomAddress _showroomAddress;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _verificationStatus;

		public string about
		{
			get
			{
				return this._about;
			}
			set
			{
				this._about = value;
			}
		}

		public bool anonymous
		{
			get
			{
				return this._anonymous;
			}
			set
			{
				this._anonymous = value;
			}
		}

		public bool has_phone
		{
			get
			{
				return this._hasPhone;
			}
			set
			{
				this._hasPhone = value;
			}
		}

		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		public OlxUserImages[] images
		{
			get
			{
				return this._images;
			}
			set
			{
				this._images = value;
			}
		}

		public bool is_banned
		{
			get
			{
				return this._isBanned;
			}
			set
			{
				this._isBanned = value;
			}
		}

		public bool is_business
		{
			get
			{
				return this._isBusiness;
			}
			set
			{
				this._isBusiness = value;
			}
		}

		public bool is_phone_visible
		{
			get
			{
				return this._isPhoneVisible;
			}
			set
			{
				this._isPhoneVisible = value;
			}
		}

		public string lang
		{
			get
			{
				return this._lang;
			}
			set
			{
				this._lang = value;
			}
		}

		public object locations
		{
			get
			{
				return this._locations;
			}
			set
			{
				this._locations = value;
			}
		}

		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		public bool name_provided
		{
			get
			{
				return this._nameProvided;
			}
			set
			{
				this._nameProvided = value;
			}
		}

		public string phone
		{
			get
			{
				return this._phone;
			}
			set
			{
				this._phone = value;
			}
		}

		public OlxShowroomAddress showroom_address
		{
			get
			{
				return this._showroomAddress;
			}
			set
			{
				this._showroomAddress = value;
			}
		}

		public string verification_status
		{
			get
			{
				return this._verificationStatus;
			}
			set
			{
				this._verificationStatus = value;
			}
		}
	}
}
