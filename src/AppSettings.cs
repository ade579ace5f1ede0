namespace Obsalin
{
	/// <summary>
	/// The options of a run. The defaults here are what Reset default restores.
	/// </summary>
	public class AppSettings
	{
		public string Username { get; set; } = "";
		public string Password { get; set; } = "";
		public string PhoneFormat { get; set; } = "0971234567 (0+)";
		public string FilterPhoneInitial { get; set; } = "";
		public bool IsSaveOnlyHasPhone { get; set; } = false;

		public int IntervalListMin { get; set; } = 3;
		public int IntervalListMax { get; set; } = 5;
		public int IntervalNextPageMin { get; set; } = 3;
		public int IntervalNextPageMax { get; set; } = 5;
		public int IntervalDetailMin { get; set; } = 2;
		public int IntervalDetailMax { get; set; } = 4;

		public string FilterUrls { get; set; } = "";
	}
}
