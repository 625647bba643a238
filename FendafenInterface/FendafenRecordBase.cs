/*
 * Base class giving records an empty, overridable SetDefaults for types that need no defaults.
 */
namespace FendafenInterface
{
	public class FendafenRecordBase
	{
		public virtual void SetDefaults()
		{
		}
	}
}
