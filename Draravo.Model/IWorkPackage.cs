/*
 * Stepped work unit: declares its step count, takes a progress listener, runs into a job result
 * and can be stopped.
 */
namespace Draravo.Model
{
    public interface IStepAble
    {
        int NumberOfSteps { get; }
        void SetStepListener(IStepListener stepListener);
    }

    public interface IWorkPackage : IStepAble
    {
        void Work(IJobResult result);
        void Stop();
    }
}
