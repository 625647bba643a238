/*
 * Defers running a factory until the value is first needed, then keeps the result. JitStats counts
 * one creation per instance and one load per factory run.
 */
using System;

namespace Draravo.Repositories.Fendafen
{
    public class Jit<T>
    {
        private readonly object _lockThis = new object();
        private readonly Func<T> _function;
        private T _model;

        public Jit(Func<T> function)
        {
            _function = function;
            JitStats.AddObjectCreated(typeof(T).Name);
        }

        public T Get()
        {
            // Double-checked: the outer test skips the lock once a value is loaded, and the inner
            // test stops a second waiting thread from running the factory again. A null result is
            // not kept, so the next Get runs the factory again.
            if (_model == null)
            {
                lock (_lockThis)
                {
                    if (_model == null)
                    {
                        _model = _function.Invoke();
                        JitStats.AddObjectLoaded(typeof(T).Name);
                    }
                }
            }

            return _model;
        }
    }
}
