namespace Obsalin
{
	internal static class Module1
	{
		/// <summary>
		/// Hands its argument back: the hidden strings are read as they are, and nothing decodes them.
		/// </summary>
		public static string SERT(string value, int key) => value;
	}
}
