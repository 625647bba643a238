using System.Reflection;

namespace FendafenInterface
{
	public class Transfer
	{
		public string Name { get; set; }
		public PropertyInfo PropertyInfo { get; set; }

		// Ignorera om inte kolumnen finns.
		public bool IgnoreIfMissing { get; set; }
	}
}
