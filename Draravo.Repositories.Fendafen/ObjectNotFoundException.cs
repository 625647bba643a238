/*
 * Thrown by Repository.Get when TryGet reports no match; the message names the type and the id.
 */
using System;

namespace Draravo.Repositories.Fendafen
{
    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException(string s) : base(s)
        {
        }
    }
}
