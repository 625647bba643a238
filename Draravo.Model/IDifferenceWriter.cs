/*
 * Callback for new, updated and removed values with the job result; the contravariant T lets a
 * base-type writer serve derived types.
 */
namespace Draravo.Model
{
    public interface IDifferenceWriter<in T>
    {
        bool New(T newValue, IJobResult jobResult);
        bool Updated(T oldValue, T newValue, IJobResult jobResult);
        bool Removed(T oldValue, IJobResult jobResult);
    }
}
