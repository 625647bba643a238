/*
 * Exception type that carries only a message, which it passes to Exception.
 */
using System;

namespace Draravo.Repositories.Fendafen
{
    public class WriteOperationFailedException : Exception
    {
        public WriteOperationFailedException(string s) : base(s)
        {
        }
    }
}
