/*
 * Wraps a string given at construction and returns it unchanged from ToString.
 */
namespace FendafenInterface
{
	public class Field<T>
	{
		private readonly string _str;

		public Field(string str)
		{
			_str = str;
		}

		public override string ToString()
		{
			return _str;
		}
	}
}
