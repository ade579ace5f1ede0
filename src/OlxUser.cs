/*
 * Wraps an OlxUserData instance in a settable Data property.
 */
namespace Obsalin
{
    public class OlxUser
	{
		public OlxUserData Data { get; set; }
	}
}
