namespace Obsalin.Properties
{
	internal sealed class Settings
	{
		public static Settings Default { get; } = new Settings();

		public string Success { get; } = "Success";

		/// <summary>
		/// A stage ({0}) and its error message ({1}).
		/// </summary>
		public string RedacPageRuEn { get; } = "{0}: {1}";
	}
}
