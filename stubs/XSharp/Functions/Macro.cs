// Stands in for the X# runtime: the macro compiler (Evaluate, MCompile, MExec, &cExpr) for VO expressions as the
// program builds them at run time: literals, memvars, function calls (runtime functions and the program's own),
// operators (+ - * / % ** = == != <> # < > <= >= $ .AND. .OR. .NOT. !), :=, iif(), arrays {..} and x[n],
// o:ivar / o:method(...) late bound, and codeblocks {|a,b| expr, expr}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace XSharp.RT
{
    public static partial class Functions
    {
        /// <summary>Evaluate(cExpr): compiles and runs the expression; a runtime error goes to the error block.</summary>
        public static __Usual Evaluate(string expr)
        {
            Macro.Node node;
            try { node = Macro.Parse(expr); }
            catch (Exception e) { return RaiseError(e); }
            try { return node.Eval(null); }
            catch (Internal.WrappedException) { throw; }
            catch (Exception e) { return RaiseError(e); }
        }
        /// <summary>MCompile(cExpr): the expression as a codeblock; a codeblock literal "{|x| ...}" is that block.</summary>
        public static Codeblock MCompile(string expr) => Macro.Compile(expr);
    }

    /// <summary>Parser and tree of the macro language.</summary>
    internal static class Macro
    {
        internal static Codeblock Compile(string expr)
        {
            var node = Parse(expr);
            if (node is BlockNode b) return new MacroBlock(b, null);
            return new MacroBlock(new BlockNode(new string[0], new List<Node> { node }), null);
        }

        // ---------------- the tree ----------------
        internal sealed class Scope
        {
            readonly Dictionary<string, __Usual> _vars = new Dictionary<string, __Usual>(StringComparer.OrdinalIgnoreCase);
            readonly Scope _outer;
            public Scope(Scope outer) { _outer = outer; }
            public void Declare(string n, __Usual v) => _vars[n] = v;
            public bool TryGet(string n, out __Usual v) { if (_vars.TryGetValue(n, out v)) return true; return _outer != null && _outer.TryGet(n, out v); }
            public bool TrySet(string n, __Usual v) { if (_vars.ContainsKey(n)) { _vars[n] = v; return true; } return _outer != null && _outer.TrySet(n, v); }
        }

        internal abstract class Node { public abstract __Usual Eval(Scope s); }
        sealed class Lit : Node { readonly __Usual _v; public Lit(__Usual v) { _v = v; } public override __Usual Eval(Scope s) => _v; }
        sealed class Var : Node
        {
            public readonly string Name; public Var(string n) { Name = n; }
            public override __Usual Eval(Scope s)
            {
                if (s != null && s.TryGet(Name, out var v)) return v;
                if (Functions.TryMemVarGet(Name, out v)) return v;
                throw new Error("variable does not exist: " + Name.ToUpperInvariant()) { GenCode = Error.EG_NOVAR, FuncSym = new __Symbol(Name), SubSystem = "BASE" };
            }
        }
        sealed class Assign : Node
        {
            readonly Node _target, _value;
            public Assign(Node t, Node v) { _target = t; _value = v; }
            public override __Usual Eval(Scope s)
            {
                var v = _value.Eval(s);
                switch (_target)
                {
                    case Var var:
                        if (s == null || !s.TrySet(var.Name, v)) Functions.__MemVarPut(var.Name, v);
                        return v;
                    case Index ix:
                        var arr = ix.Target.Eval(s); var i = ix.Position.Eval(s);
                        arr[(int)i.ToInt64() - 1] = v; return v;
                    case Member m:
                        return LateBind.Put(m.Target.Eval(s).ToObject(), m.Name, v);
                    default: throw new Error("invalid assignment target") { GenCode = Error.EG_SYNTAX };
                }
            }
        }
        sealed class Index : Node
        {
            public readonly Node Target, Position;
            public Index(Node t, Node p) { Target = t; Position = p; }
            public override __Usual Eval(Scope s)
            {
                var a = Target.Eval(s); long i = Position.Eval(s).ToInt64();
                if (a.IsArray && (i < 1 || i > ((__Array)a).Length))
                    throw new Error("array index out of bounds") { GenCode = Error.EG_BOUND, SubSystem = "BASE" };
                return a[(int)i - 1];
            }
        }
        sealed class Member : Node
        {
            public readonly Node Target; public readonly string Name; public readonly List<Node> Args;
            public Member(Node t, string n, List<Node> args) { Target = t; Name = n; Args = args; }
            public override __Usual Eval(Scope s)
            {
                var o = Target.Eval(s).ToObject();
                if (Args == null) return LateBind.Get(o, Name);
                return LateBind.Call(o, Name, Args.Select(a => a.Eval(s)).ToArray());
            }
        }
        sealed class ArrayLit : Node
        {
            readonly List<Node> _items; public ArrayLit(List<Node> items) { _items = items; }
            public override __Usual Eval(Scope s) => new __Array(_items.Select(n => n == null ? __Usual._NIL : n.Eval(s)).ToArray());
        }
        sealed class Unary : Node
        {
            readonly string _op; readonly Node _a; public Unary(string op, Node a) { _op = op; _a = a; }
            public override __Usual Eval(Scope s)
            {
                var v = _a.Eval(s);
                switch (_op)
                {
                    case "-": return -v;
                    case "+": return v;
                    default: return !v.ToBool();
                }
            }
        }
        sealed class Binary : Node
        {
            readonly string _op; readonly Node _a, _b;
            public Binary(string op, Node a, Node b) { _op = op; _a = a; _b = b; }
            public override __Usual Eval(Scope s)
            {
                if (_op == ".AND.") return _a.Eval(s).ToBool() && _b.Eval(s).ToBool();
                if (_op == ".OR.") return _a.Eval(s).ToBool() || _b.Eval(s).ToBool();
                var a = _a.Eval(s); var b = _b.Eval(s);
                switch (_op)
                {
                    case "+": return a + b;
                    case "-": return a - b;
                    case "*": return a * b;
                    case "/":
                        if (b.ToDouble() == 0) throw new Error("zero divide") { GenCode = Error.EG_ZERODIV, SubSystem = "BASE", Operation = "/" };
                        return a / b;
                    case "%": return a % b;
                    case "**": return new __Usual(Math.Pow(a.ToDouble(), b.ToDouble()));
                    case "=": return __Usual.__InexactEquals(a, b);
                    case "==": return __Usual.ExactEquals(a, b);
                    case "!=": return __Usual.__InexactNotEquals(a, b);
                    case "<": return Functions.Less(a, b);
                    case ">": return Functions.Less(b, a);
                    case "<=": return !Functions.Less(b, a);
                    case ">=": return !Functions.Less(a, b);
                    case "$": return Core.Functions.Instr((string)a, (string)b);
                    default: throw new Error("unknown operator " + _op) { GenCode = Error.EG_SYNTAX };
                }
            }
        }
        sealed class IifNode : Node
        {
            readonly Node _c, _t, _f; public IifNode(Node c, Node t, Node f) { _c = c; _t = t; _f = f; }
            public override __Usual Eval(Scope s) => _c.Eval(s).ToBool() ? (_t?.Eval(s) ?? __Usual._NIL) : (_f?.Eval(s) ?? __Usual._NIL);
        }
        sealed class Call : Node
        {
            readonly string _name; readonly List<Node> _args;
            public Call(string name, List<Node> args) { _name = name; _args = args; }
            public override __Usual Eval(Scope s)
            {
                var args = _args.Select(a => a == null ? __Usual._NIL : a.Eval(s)).ToArray();
                var ms = FindFunction(_name);
                if (ms.Length == 0)
                    throw new Error("missing function " + _name.ToUpperInvariant()) { GenCode = Error.EG_NOFUNC, FuncSym = new __Symbol(_name), SubSystem = "BASE" };
                return LateBind.CallWith(ms, null, args, _name);
            }
        }
        internal sealed class BlockNode : Node
        {
            public readonly string[] Params; public readonly List<Node> Body;
            public BlockNode(string[] p, List<Node> body) { Params = p; Body = body; }
            public override __Usual Eval(Scope s) => new MacroBlock(this, s);
        }

        /// <summary>A codeblock compiled from text: its parameters are locals of a new scope; the last expression is the result.</summary>
        sealed class MacroBlock : Codeblock
        {
            readonly BlockNode _node; readonly Scope _outer;
            public MacroBlock(BlockNode node, Scope outer) : base(node.Params.Length) { _node = node; _outer = outer; }
            public override __Usual Eval(params __Usual[] args)
            {
                var scope = new Scope(_outer);
                for (int i = 0; i < _node.Params.Length; i++) scope.Declare(_node.Params[i], args != null && i < args.Length ? args[i] : __Usual._NIL);
                __Usual r = __Usual._NIL;
                foreach (var n in _node.Body) r = n.Eval(scope);
                return r;
            }
        }

        // ---------------- functions by name ----------------
        static readonly Dictionary<string, MethodInfo[]> FunctionCache = new Dictionary<string, MethodInfo[]>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The runtime's functions first (RT, Core, VO), then the program's own (static methods of its Functions classes).</summary>
        static MethodInfo[] FindFunction(string name)
        {
            lock (FunctionCache)
            {
                if (FunctionCache.TryGetValue(name, out var found)) return found;
                var flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase;
                Func<Type, MethodInfo[]> of = t => t.GetMethods(flags).Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)
                    && !m.ContainsGenericParameters && !m.GetParameters().Any(p => p.ParameterType.IsByRef)).ToArray();
                found = of(typeof(Functions));
                if (found.Length == 0) found = of(typeof(Core.Functions));
                if (found.Length == 0) found = of(typeof(VO.Functions));
                if (found.Length == 0)
                {
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (asm.IsDynamic || asm == typeof(Functions).Assembly) continue;
                        string an = asm.GetName().Name;
                        if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an.StartsWith("Mono") || an.StartsWith("xunit")) continue;
                        Type[] types;
                        try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                        foreach (var t in types)
                            if (t.Name == "Functions" && t.IsAbstract && t.IsSealed)
                            {
                                found = of(t);
                                if (found.Length > 0) break;
                            }
                        if (found.Length > 0) break;
                    }
                }
                FunctionCache[name] = found;
                return found;
            }
        }

        // ---------------- the parser ----------------
        internal static Node Parse(string text)
        {
            var p = new Parser(Lex(text ?? ""), text);
            var n = p.Expression();
            if (!p.AtEnd) throw p.Fail("unexpected " + p.Peek.Text);
            return n;
        }

        enum K { Num, Str, Id, Op, End }
        struct Tok { public K Kind; public string Text; public __Usual Value; public override string ToString() => Text; }

        static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    int st = i; bool dot = false;
                    while (i < s.Length && (char.IsDigit(s[i]) || (s[i] == '.' && !dot && i + 1 < s.Length && char.IsDigit(s[i + 1])))) { if (s[i] == '.') dot = true; i++; }
                    string t = s.Substring(st, i - st);
                    __Usual v = dot ? new __Usual(double.Parse(t, CultureInfo.InvariantCulture), -1, t.Length - t.IndexOf('.') - 1)
                                    : (__Usual)long.Parse(t, CultureInfo.InvariantCulture);
                    if (!dot && v.ToInt64() <= int.MaxValue) v = (int)v.ToInt64();
                    list.Add(new Tok { Kind = K.Num, Text = t, Value = v });
                    continue;
                }
                // [text] is a string where an operand is expected (after an operand it is an index)
                bool afterOperand = list.Count > 0 && (list[list.Count - 1].Kind != K.Op || list[list.Count - 1].Text == ")" || list[list.Count - 1].Text == "]" || list[list.Count - 1].Text == "}");
                if (c == '"' || c == '\'' || (c == '[' && !afterOperand))
                {
                    char close = c == '[' ? ']' : c;
                    int end = s.IndexOf(close, i + 1);
                    if (end < 0) throw new Error("unterminated string in macro: " + s) { GenCode = Error.EG_SYNTAX };
                    list.Add(new Tok { Kind = K.Str, Text = s.Substring(i, end - i + 1), Value = s.Substring(i + 1, end - i - 1) });
                    i = end + 1; continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '@')
                {
                    int st = i; i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    string id = s.Substring(st, i - st).TrimStart('@');
                    // alias -> field: take the field name (there are no work areas)
                    if (i + 1 < s.Length && s[i] == '-' && s[i + 1] == '>') { i += 2; continue; }
                    list.Add(new Tok { Kind = K.Id, Text = id });
                    continue;
                }
                if (c == '.')
                {
                    int end = s.IndexOf('.', i + 1);
                    if (end > i)
                    {
                        string w = s.Substring(i, end - i + 1).ToUpperInvariant();
                        if (w == ".T." || w == ".Y.") { list.Add(new Tok { Kind = K.Num, Text = w, Value = true }); i = end + 1; continue; }
                        if (w == ".F." || w == ".N.") { list.Add(new Tok { Kind = K.Num, Text = w, Value = false }); i = end + 1; continue; }
                        if (w == ".AND." || w == ".OR." || w == ".NOT.") { list.Add(new Tok { Kind = K.Op, Text = w }); i = end + 1; continue; }
                    }
                }
                // Of VO's compound assignments only += and -= are lexed; *=, /= and %= split into
                // two operators and end in a syntax error here, while VO accepts them.
                string[] ops = { ":=", "==", "!=", "<>", "<=", ">=", "**", "+=", "-=", "||" };
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                if (ops.Contains(two))
                {
                    list.Add(new Tok { Kind = K.Op, Text = two == "<>" ? "!=" : two });
                    i += 2; continue;
                }
                if ("+-*/%^=<>#$!():,{}|[]".IndexOf(c) >= 0)
                {
                    string t = c == '#' ? "!=" : c == '^' ? "**" : c.ToString();
                    list.Add(new Tok { Kind = K.Op, Text = t });
                    i++; continue;
                }
                throw new Error("invalid character '" + c + "' in macro: " + s) { GenCode = Error.EG_SYNTAX };
            }
            list.Add(new Tok { Kind = K.End, Text = "<end>" });
            return list;
        }

        sealed class Parser
        {
            readonly List<Tok> _t; readonly string _src; int _p;
            public Parser(List<Tok> t, string src) { _t = t; _src = src; }
            public Tok Peek => _t[_p];
            public bool AtEnd => _t[_p].Kind == K.End;
            bool IsOp(string op) => _t[_p].Kind == K.Op && _t[_p].Text == op;
            bool Accept(string op) { if (IsOp(op)) { _p++; return true; } return false; }
            void Expect(string op) { if (!Accept(op)) throw Fail("expected " + op + " but found " + Peek.Text); }
            public Error Fail(string what) => new Error("syntax error in macro \"" + _src + "\": " + what) { GenCode = Error.EG_SYNTAX, SubSystem = "MACRO" };

            public Node Expression()
            {
                var left = Or();
                if (Accept(":=")) return new Assign(left, Expression());
                if (Accept("+=")) return new Assign(left, new Binary("+", left, Expression()));
                if (Accept("-=")) return new Assign(left, new Binary("-", left, Expression()));
                return left;
            }
            Node Or() { var a = And(); while (Accept(".OR.")) a = new Binary(".OR.", a, And()); return a; }
            Node And() { var a = Not(); while (Accept(".AND.")) a = new Binary(".AND.", a, Not()); return a; }
            Node Not() { if (Accept(".NOT.") || Accept("!")) return new Unary("!", Not()); return Rel(); }
            Node Rel()
            {
                var a = Add();
                while (true)
                {
                    string op = null;
                    foreach (var o in new[] { "==", "=", "!=", "<=", ">=", "<", ">", "$" }) if (IsOp(o)) { op = o; break; }
                    if (op == null) return a;
                    _p++;
                    a = new Binary(op, a, Add());
                }
            }
            Node Add()
            {
                var a = Mul();
                while (true)
                {
                    if (Accept("+")) a = new Binary("+", a, Mul());
                    else if (Accept("-")) a = new Binary("-", a, Mul());
                    else return a;
                }
            }
            Node Mul()
            {
                var a = Pow();
                while (true)
                {
                    if (Accept("*")) a = new Binary("*", a, Pow());
                    else if (Accept("/")) a = new Binary("/", a, Pow());
                    else if (Accept("%")) a = new Binary("%", a, Pow());
                    else return a;
                }
            }
            Node Pow() { var a = UnaryMinus(); if (Accept("**")) return new Binary("**", a, Pow()); return a; }
            Node UnaryMinus()
            {
                if (Accept("-")) return new Unary("-", UnaryMinus());
                if (Accept("+")) return UnaryMinus();
                if (Accept("!") || Accept(".NOT.")) return new Unary("!", UnaryMinus());
                return Postfix();
            }
            Node Postfix()
            {
                var n = Primary();
                while (true)
                {
                    if (Accept("["))
                    {
                        do { n = new Index(n, Expression()); } while (Accept(","));
                        Expect("]");
                    }
                    else if (Accept(":"))
                    {
                        var id = Peek; if (id.Kind != K.Id) throw Fail("name expected after ':'");
                        _p++;
                        n = Accept("(") ? new Member(n, id.Text, Args(")")) : new Member(n, id.Text, null);
                    }
                    else return n;
                }
            }
            List<Node> Args(string close)
            {
                var list = new List<Node>();
                if (Accept(close)) return list;
                do { list.Add(IsOp(",") || IsOp(close) ? null : Expression()); } while (Accept(","));
                Expect(close);
                return list;
            }
            Node Primary()
            {
                var t = Peek;
                switch (t.Kind)
                {
                    case K.Num: case K.Str: _p++; return new Lit(t.Value);
                    case K.Id:
                        _p++;
                        string up = t.Text.ToUpperInvariant();
                        if (up == "NIL") return new Lit(__Usual._NIL);
                        if (up == "TRUE") return new Lit(true);
                        if (up == "FALSE") return new Lit(false);
                        if (Accept("("))
                        {
                            var args = Args(")");
                            if (up == "IIF" || up == "IF")
                                return new IifNode(args.Count > 0 ? args[0] : new Lit(false), args.Count > 1 ? args[1] : null, args.Count > 2 ? args[2] : null);
                            return new Call(t.Text, args);
                        }
                        return new Var(t.Text);
                    case K.Op:
                        if (Accept("("))
                        {
                            var n = Expression();
                            while (Accept(",")) n = Expression();   // (a, b) gives b
                            Expect(")");
                            return n;
                        }
                        if (Accept("{"))
                        {
                            if (Accept("|"))
                            {
                                var ps = new List<string>();
                                if (!Accept("|"))
                                {
                                    do
                                    {
                                        var id = Peek; if (id.Kind != K.Id) throw Fail("parameter name expected");
                                        _p++; ps.Add(id.Text);
                                    } while (Accept(","));
                                    Expect("|");
                                }
                                else if (IsOp("|")) _p++;
                                var body = new List<Node>();
                                if (!IsOp("}")) do { body.Add(Expression()); } while (Accept(","));
                                Expect("}");
                                return new BlockNode(ps.ToArray(), body);
                            }
                            if (IsOp("||")) { _p++; var body = new List<Node>(); if (!IsOp("}")) do { body.Add(Expression()); } while (Accept(",")); Expect("}"); return new BlockNode(new string[0], body); }
                            return new ArrayLit(Args("}"));
                        }
                        if (Accept("&"))
                            return Primary();
                        break;
                }
                throw Fail("unexpected " + t.Text);
            }
        }
    }

    public static partial class Functions
    {
        /// <summary>VO's "&lt;" on two values: strings by __StringCompare (SetExact), others by the USUAL order.</summary>
        internal static bool Less(__Usual a, __Usual b)
        {
            if (a.IsString && b.IsString) return __StringCompare((string)a, (string)b) < 0;
            return __Usual.Compare(a, b) < 0;
        }
    }
}
