/*
 * Thrown by Transaction.Commit when its lock retries run out; it carries no message.
 */
using System;

namespace Draravo.Repositories.Fendafen
{
    public class DraravoLockFailedException : Exception
    {
        public DraravoLockFailedException()
        {

        }
    }
}
