/*
 * Implemented by record types; DraravoConvertible.FromTable calls SetDefaults after copying a
 * row's values into the record.
 */
namespace FendafenInterface
{
	public interface IDefaultSetter
	{
		void SetDefaults();
	}
}
