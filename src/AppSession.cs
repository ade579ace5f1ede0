/*
 * Holds the mutable state of one run: identifying code and name, search inputs, paging and scroll
 * counters, processing flags, the shared settings object, lists of targets, results, logs and ids,
 * and insert, update and ignored counts. The constructor fills every field with a default, so no
 * list starts out null. SetData later swaps in whole result and log lists.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
	public class AppSession
	{
		public string Code { get; set; }
		public string Name { get; set; }

		public string LastProcess { get; set; }
		public string SearchKeyword { get; set; }
		public string Category { get; set; }

		public int TargetLimit { get; set; }

		public bool IsDebug { get; set; }
		public bool IsLoadImage { get; set; }
		public int Page { get; set; }
		public int ScrollKe { get; set; }

		public bool IsProcessing { get; set; }
		public bool IsStopScroll { get; set; }

		public AppSettings Config { get; set; }
		public List<LeadTarget> Targets { get; set; }
		public List<Lead> Results { get; set; }
		public List<Log> Logs { get; set; }

		public List<string> ListIds { get; set; }
		public List<string> ListIdsStr { get; set; }

		public int JmlInsert { get; set; }
		public int JmlUpdate { get; set; }
		public int JmlIgnored { get; set; }

		public DateTime LastUpdate { get; set; }

		public AppSession(string code, string name, AppSettings cfg)
        {
			Code = code;
			Name = name;

			// Set default values
			LastProcess = "";
			SearchKeyword = "";
			Category = "";
			// Defaults to 10 until a caller sets another limit.
			TargetLimit = 10;
			IsDebug = false;
			IsLoadImage = false;
			Page = 1;
			ScrollKe = 1;
			IsProcessing = false;
			IsStopScroll = false;

			// Create Object
			Config = cfg;
			Targets = new List<LeadTarget>();
			Results = new List<Lead>();
			Logs = new List<Log>();
			ListIds = new List<string>();
			ListIdsStr = new List<string>();

			JmlInsert = 0;
			JmlUpdate = 0;
			JmlIgnored = 0;

			LastUpdate = DateTime.UtcNow;
		}

		/// <summary>
		/// Stores the given list references as they are, without copying, so later changes by the
		/// caller show up here; a null argument leaves that property null. LastUpdate is re-stamped
		/// in UTC like the constructor's value.
		/// </summary>
		public void SetData(List<Lead> results, List<Log> logs)
		{
			Results = results;
			Logs = logs;
			LastUpdate = DateTime.UtcNow;
		}
	}
}
