/*
 * Wraps a factory delegate for reference type T and returns a T.
 */
using System;

namespace Draravo.Repositories.Fendafen
{
    public interface IJitMaker
    {
        T CreateJitWrapperFor<T>(Func<T> func) where T : class;
    }
}
