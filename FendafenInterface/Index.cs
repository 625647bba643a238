/*
 * Takes an index number at construction; the class stores nothing and has no other members.
 */
namespace FendafenInterface
{
	public class Index
	{
		public Index(int indexno)
		{
		}
	}
}
