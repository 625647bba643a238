/*
 * Forwards each fatal error to a new ErrorHandling.FatalErrorAdapter, passing the error type as
 * its integer value.
 */
using Draravo.Repositories.Fendafen;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class FatalErrorReporter : IFatalErrorReporter
    {
        public void FatalError(int errorCode, string errorMessage, FatalErrorType errorType)
        {
            new ErrorHandling.FatalErrorAdapter().FatalError(errorCode, errorMessage, (int) errorType);
        }
    }
}
