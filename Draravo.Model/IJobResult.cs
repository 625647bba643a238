/*
 * Records a job's outcome per ModelType (added, updated, removed) plus damaged FHS ids, future
 * invoices and errors, and reports changes, warnings and short summaries.
 */
namespace Draravo.Model
{
    public interface IJobResult
    {
        void Add(ModelType modelType);
        void Update(ModelType modelType);
        void Remove(ModelType modelType);
        void Damaged(string fhsId);
        bool HasChanges { get; }
        bool HasWarnings { get; }
        string ToShortString();
        string ToShortString(ModelType modelType);
        void AddFutureInvoice();
        void Error(string message);
    }
}
