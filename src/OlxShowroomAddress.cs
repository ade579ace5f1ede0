/*
 * Holds a showroom's postal and map location as eight string properties, each a plain get/set over
 * a private field with no checks or conversion. Every field starts as null until assigned, and the
 * debugger is told to hide the fields so only the properties appear when an instance is inspected.
 */
using System.Diagnostics;

namespace Obsalin
{
	public class OlxShowroomAddress
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _pincode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _addressLine1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _addressLine2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _locality;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _city;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _state;

		/// <summary>
		/// Coordinates are kept as text, not numbers, so nothing here parses or range-checks them;
		/// a caller needing degrees must convert and handle unparsable or null values itself.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _latitude;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _longitude;

		public string Pincode
		{
			get
			{
				return this._pincode;
			}
			set
			{
				this._pincode = value;
			}
		}

		public string addressLine1
		{
			get
			{
				return this._addressLine1;
			}
			set
			{
				this._addressLine1 = value;
			}
		}

		public string addressLine2
		{
			get
			{
				return this._addressLine2;
			}
			set
			{
				this._addressLine2 = value;
			}
		}

		public string locality
		{
			get
			{
				return this._locality;
			}
			set
			{
				this._locality = value;
			}
		}

		public string city
		{
			get
			{
				return this._city;
			}
			set
			{
				this._city = value;
			}
		}

		public string state
		{
			get
			{
				return this._state;
			}
			set
			{
				this._state = value;
			}
		}

		public string latitude
		{
			get
			{
				return this._latitude;
			}
			set
			{
				this._latitude = value;
			}
		}

		public string longitude
		{
			get
			{
				return this._longitude;
			}
			set
			{
				this._longitude = value;
			}
		}
	}
}
