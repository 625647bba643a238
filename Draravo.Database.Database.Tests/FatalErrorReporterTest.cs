/*
 * Checks that FatalErrorReporter.FatalError writes the code, the type as a number and the message
 * to standard error. It does this by swapping Console.Error for a StringWriter during the call.
 */
namespace Draravo.Database.Database.Tests
{
    using System;
    using System.IO;

    using global::Draravo.Repositories.Fendafen;
    using global::Draravo.ServiceLayer.Domain.Implementations;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class FatalErrorReporterTest
    {
        [TestMethod]
        public void FatalError_ReachesTheHostAdapterWithCodeTypeAndMessage()
        {
            var standardError = Console.Error;
            var captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                new FatalErrorReporter().FatalError(42, "Skivan är full", FatalErrorType.SKIVAN_FULL);
            }
            finally
            {
                // Restoring Console.Error in finally keeps a throwing FatalError from leaving
                // later tests writing into the captured writer.
                Console.SetError(standardError);
            }

            StringAssert.Contains(captured.ToString(), "kod 42 typ 8: Skivan är full");
        }
    }
}
