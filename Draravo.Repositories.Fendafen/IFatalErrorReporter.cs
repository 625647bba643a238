namespace Draravo.Repositories.Fendafen
{
    public interface IFatalErrorReporter
    {
        /// <summary>
        /// Skickar ett F90fatal till fendafen och laddar om programmet.
        /// </summary>
        /// <param name="errorCode">errorCode ska vara enligt Fendafen konvention men saknar påverkan på programmets beteende.
        /// Vi använder alltså vår egen ordning här. (och dokumenterar dom i utvecklardokumentationen)</param>
        /// <param name="errorType">errorType ska vara enligt Fendafen konvention men saknar påverkan på programmets beteende.
        /// Vi använder alltså vår egen ordning här. (och dokumenterar dom i utvecklardokumentationen)</param>
        /// <param name="errorMessage">Så småningom visas detta i en F90Fatal-ruta för användaren.</param>
        void FatalError(int errorCode, string errorMessage, FatalErrorType errorType);
    }
}
