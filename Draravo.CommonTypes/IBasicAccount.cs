/*
 * Minimal account contract exposing only an ID and a name.
 */
namespace Draravo.CommonTypes
{
	public interface IBasicAccount
	{
		          string Id { get; }
		          string Name { get; }
	}
}
