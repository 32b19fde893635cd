// Stands in for the X# runtime: the error object (XSharp.Error with the VO fields the code reads), the error block
// (ErrorBlock) and the value a BREAK carries.
using System;
using System.IO;

namespace XSharp
{
    /// <summary>VO's Error object: a .NET exception carrying the VO error fields.</summary>
    public class Error : Exception
    {
        public Error(string description) : base(description ?? "") { _description = description; }
        public Error(Exception inner) : base(inner?.Message ?? "", inner)
        {
            _description = inner?.Message;
            SubSystem = "BASE";
            GenCode = GenCodeOf(inner);
            OSCode = (inner as IOException)?.HResult ?? 0;
        }

        string _description;
        public string Description { get => _description ?? Message; set => _description = value; }
        public string SubSystem { get; set; } = "BASE";
        public uint GenCode { get; set; }
        public uint SubCode { get; set; }
        public __Symbol FuncSym { get; set; }
        public __Symbol CallFuncSym { get; set; }
        public string Operation { get; set; } = "";
        public __Usual MethodSelf { get; set; }
        public int OSCode { get; set; }
        /// <summary>The text a VO error dialog shows.</summary>
        public string ErrorMessage => SubSystem + "/" + GenCode + (SubCode != 0 ? "/" + SubCode : "") + " " + Description
                                      + (FuncSym.IsEmpty ? "" : " (" + FuncSym.Name + ")") + (string.IsNullOrEmpty(Operation) ? "" : " " + Operation);
        public override string ToString() => ErrorMessage;

        // an Error is kept in USUALs (oErr := Error{...}, RECOVER USING oErr)
        public static implicit operator __Usual(Error e) => __Usual.op_Implicit((object)e);
        public static explicit operator Error(__Usual u) => __Usual.ToObject(u) as Error;

        /// <summary>A .NET exception as a VO error (an Error stays what it is).</summary>
        public static Error WrapRawException(Exception ex) => ex as Error ?? new Error(ex);

        // VO's generic codes for the cases the runtime raises
        internal const uint EG_ARG = 1, EG_BOUND = 2, EG_ZERODIV = 5, EG_SYNTAX = 7, EG_NOFUNC = 12, EG_NOMETHOD = 13, EG_NOVAR = 14, EG_OPEN = 21;
        static uint GenCodeOf(Exception e)
        {
            switch (e)
            {
                case DivideByZeroException _: return EG_ZERODIV;
                case IndexOutOfRangeException _: case ArgumentOutOfRangeException _: return EG_BOUND;
                case MissingMemberException _: return EG_NOVAR;
                case IOException _: case UnauthorizedAccessException _: return EG_OPEN;
                case ArgumentException _: case InvalidCastException _: return EG_ARG;
                default: return 0;
            }
        }

        internal static Error ArgError(string func, string arg, string description) =>
            new Error(description) { FuncSym = new __Symbol(func), GenCode = EG_ARG, Operation = arg };
        internal static Error LateBound(string func, string name, string description) =>
            new Error(description) { FuncSym = new __Symbol(func), GenCode = func == "SEND" ? EG_NOMETHOD : EG_NOVAR, Operation = name ?? "" };
    }
}

namespace XSharp.Internal
{
    /// <summary>What BREAK throws: the value given to BREAK, for RECOVER USING.</summary>
    public class WrappedException : Exception
    {
        public __Usual Value { get; }
        public WrappedException(__Usual value) : base("BREAK " + value.ToString()) { Value = value; }
    }
}

namespace XSharp.RT
{
    public static partial class Functions
    {
        static ICodeblock _errorBlock;

        /// <summary>ErrorBlock(block): installs the block that gets the Error object of a runtime error; returns the former block.</summary>
        public static __Usual ErrorBlock(ICodeblock block)
        {
            var old = _errorBlock;
            // Passing null clears the installed block here, while VO's ErrorBlock() with no
            // argument only returns the current block and leaves it installed.
            _errorBlock = block;
            return old == null ? __Usual._NIL : __Usual.op_Implicit(old);
        }

        /// <summary>A runtime error as VO raises it: the installed error block gets it (and usually BREAKs); without one it is thrown.</summary>
        internal static __Usual RaiseError(Exception e)
        {
            if (e is Internal.WrappedException) throw e;
            var err = Error.WrapRawException(e);
            var block = _errorBlock;
            if (block == null)
            {
                if (ReferenceEquals(err, e)) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
                throw err;
            }
            return block.EvalBlock(new __Usual(err));
        }
    }
}
