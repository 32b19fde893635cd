// Stands in for the VO class library's OLEAutoObject (an OLE automation client). There is no COM here: an object of a
// ProgID the vs2012lib stand-in serves ("vs2012lib.X.Y") is that stand-in object; any other ProgID (Word, Excel,
// vs2008lib...) is not registered on this machine, and the object reports so as VO does, with finit false.
using System;

namespace VO
{
    public class OleAutoObject
    {
        public OleAutoObject(string progId)
        {
            ProgId = progId ?? "";
            try { Server = new vs2012lib.Fenrevia.Fenrevia().CreateObject(ProgId); }
            catch (ArgumentException) { Server = null; }
        }

        public string ProgId { get; }
        /// <summary>The object behind (a vs2012lib stand-in), or null when the ProgID is not registered.</summary>
        public object Server { get; }
        /// <summary>True when the OLE object was created.</summary>
        public bool finit => Server != null;
    }
}
