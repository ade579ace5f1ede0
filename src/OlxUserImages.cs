/*
 * Describes one user image by its ids, pixel height and location string, as plain get/set
 * properties over debugger-hidden fields; no width is stored, and nothing checks that height is
 * positive or that url is set.
 */
using System.Diagnostics;

namespace Obsalin
{
	public class OlxUserImages
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _externalId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _height;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _url;

		public string external_id
		{
			get
			{
				return this._externalId;
			}
			set
			{
				this._externalId = value;
			}
		}

		public int height
		{
			get
			{
				return this._height;
			}
			set
			{
				this._height = value;
			}
		}

		public long id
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

		public string url
		{
			get
			{
				return this._url;
			}
			set
			{
				this._url = value;
			}
		}
	}
}
