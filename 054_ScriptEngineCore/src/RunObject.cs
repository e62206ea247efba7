/*
 * Wraps a compiled method so callers can invoke it with a params list, failing early when no
 * method was given.
 */
using System;

namespace ScriptEngineCore
{
    public class RunObject
    {
        protected CalcMethod _Calc;
        public RunObject(CalcMethod Calc)
        {
            _Calc = Calc;
        }

        public virtual void Run(params object[] args)
        {
            if (_Calc == null)
                throw new NullReferenceException("Calc is null");

            DynamicCompiler.Run(_Calc, args);
        }
    }
}
