/*
 * Holds each English text as a settable string property whose initializer is its default, and
 * derives from Sunny.UI's BaseConfig of its own type. Most property names match a control of the
 * two forms' designers, and the names alone pair a text with its control.
 */
namespace Obsalin
{
	/// <summary>
	/// The English texts of the forms and the log.
	/// </summary>
	public class TranslationStrings : Sunny.UI.BaseConfig<TranslationStrings>
	{
		/// <summary>
		/// The names from here to Actions match controls of the main form, such as Category,
		/// LimitResults, SaveToList, IsDebug and IsLoadImages, or their labels and buttons, such as
		/// LblData and BtnExportToExcel.
		/// </summary>
		public string Category { get; set; } = "Category";
		public string LimitResults { get; set; } = "Limit results";
		public string Data { get; set; } = "Data";
		public string SaveToList { get; set; } = "Save to list";
		public string Options { get; set; } = "Options";
		public string IsDebug { get; set; } = "Debug";
		public string IsLoadImages { get; set; } = "Load images";
		public string Start { get; set; } = "Start";
		public string Stop { get; set; } = "Stop";
		public string Continue { get; set; } = "Continue";
		public string ExportToExcel { get; set; } = "Export to Excel";
		public string OtherOptions { get; set; } = "Other options";
		public string Actions { get; set; } = "Actions";
		public string ClearCache { get; set; } = "Clear cache";
		public string Test { get; set; } = "Test";
		public string Process { get; set; } = "Process";
		public string Results { get; set; } = "Results";
		public string Logs { get; set; } = "Logs";
		public string Filters { get; set; } = "Filters";
		public string Login { get; set; } = "Login";
		public string Username { get; set; } = "Username";
		public string Password { get; set; } = "Password";
		/// <summary>
		/// Named like the IsSaveOnlyHasPhone setting, which AppSettings leaves off by default.
		/// </summary>
		public string IsSaveOnlyHasPhone { get; set; } = "Save only leads with a phone";
		public string Interval { get; set; } = "Interval";
		public string GetList { get; set; } = "Get list";
		public string GetDetail { get; set; } = "Get detail";
		public string NextPage { get; set; } = "Next page";
		/// <summary>
		/// Goes after each min-max pair of interval boxes. AppSettings' defaults give 3 to 5 for
		/// the list and next page and 2 to 4 for the detail.
		/// </summary>
		public string Seconds { get; set; } = "seconds";
		public string FilterBlockedUrls { get; set; } = "Blocked URLs, one a line, each but the last ending with a comma";
		public string ResetDefault { get; set; } = "Reset default";
		public string PhoneInitial { get; set; } = "Phone initials, separated by commas";

		/// <summary>
		/// From here on the texts are status and prompt messages, not control captions.
		/// SessionNotCompleted is phrased as a yes-or-no question.
		/// </summary>
		public string ReadyToStart { get; set; } = "Ready to start";
		public string Starting { get; set; } = "Starting";
		public string StopByUser { get; set; } = "Stopped by user";
		public string NoResultStop { get; set; } = "No results found: the run stops";
		public string SelectListBeforeStart { get; set; } = "Choose a list in Save to list before you start.";
		public string SessionNotCompleted { get; set; } = "The last run did not finish. Continue it?";
	}
}
