/*
 * Receives progress steps for a company, with or without a message.
 */
namespace Draravo.Model
{
    public interface IStepListener
    {
        void Step(Company company, string message);
        void Step(Company company);
    }
}
