/*
 * Finds the fee database name for a year code by reading the paramsam row whose kod is "DBPOPL"
 * followed by prok. It queries the global connection oSpojenie1 and returns the trimmed hodnota.
 * It returns an empty string when the query fails, when no row exists, or when the value begins
 * with "NASTAV".
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Parametre
{
    public static partial class Functions
    {
        /// <summary>
        /// na zaklade kodu roka zistime ake je meno poplatkovej databazy
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "prok", "psql_uct" })]
        static public XSharp.__Usual GDPR_ZistiMenoPoplatkovejDatabazy(params XSharp.__Usual[] u)
        {
            int pocet = (u == null ? 0 : u.Length);
            XSharp.__Usual prok = (pocet < 1 ? XSharp.__Usual._NIL : u[0]);
            XSharp.__Usual psql_uct = (pocet < 2 ? XSharp.__Usual._NIL : u[1]);


            System.String sqlexec = "", mc = "";
            
            // prok has its single quotes doubled before being added to the kod literal. For
            // example, prok "X1" looks up kod 'DBPOPLX1'.
            sqlexec = (System.String)("select hodnota from " + psql_uct + ".dbo.paramsam where kod='DBPOPL" + XSharp.RT.Functions.StrTran(prok, "'", "''") + "'");

            // The connection is the global oSpojenie1 rather than one passed in, unlike the lookup
            // above.
            VO.SQLSelect select = new VO.SQLSelect(UTILDZN.Functions.SQLO(sqlexec), Global.Functions.oSpojenie1);
            select.Execute();
            if (!XSharp.__Usual.__InexactEquals(select.Status, XSharp.__Usual._NIL))
            {
                XSharp.RT.Functions.Send(select.ErrInfo, "ShowErrorMsg");
                select = null;
                return "";
            }
            if ((bool)select.BoF && (bool)select.EoF)
            {
                select.Close();
                return "";
            }
            mc = XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._hodnota));
            // Only the first six characters are uppercased and compared, so "Nastavit" and
            // "NASTAV" both yield an empty name.
            if (XSharp.Core.Functions.Upper(XSharp.Core.Functions.Left(mc, 6u)) == "NASTAV")
            {
                mc = "";
            }
            select.Close();
            return mc;
        }
        
    }
}
