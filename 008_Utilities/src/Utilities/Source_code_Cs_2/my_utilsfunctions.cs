/*
 * Looks up an employee's description with a SQL query and opens a dialog with a caller-supplied
 * caption. The lookup joins an address table with two organisation-structure tables and returns
 * the joined text. When the error check rejects the query or no row matches, it returns an empty
 * string.
 */
using System.Runtime.CompilerServices;
using System;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows.Forms;

using VO;
// using VOSYSEXTENSIONS;  (nothing of it is used)
using static System.Runtime.CompilerServices.RuntimeHelpers;

using XSharp;

using Global;
using static Global.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "id_zam" })]
        public static __Usual SElectPopis(params __Usual[] x)
        {
            // A missing or null argument list yields NIL rather than an index error.
            var idZam = x == null || x.Length < 1 ? __Usual._NIL : x[0];
            string sql = string.Empty;
            string popisZAM = string.Empty;
            sql = @"select idzam=RTrim(POPIS_ZAM)+', '+RTrim(b.POPIS)+', '+RTrim(c.popis) from " +
                     G_POSTA_DATABAZA + @".dbo.r_adresy A," + G_POSTA_DATABAZA + @".dbo.r_orgstr1 B," +
                     G_POSTA_DATABAZA + @".dbo.r_orgstr2 C";
            // Doubling single quotes keeps the id inside the string literal, so a'b becomes
            // 'a''b'.
            sql += " where a.ORGSTR1=b.id and a.ORGSTR2=c.id and ID_ZAM='" + XSharp.RT.Functions.AsString(idZam).Replace("'", "''") + "'";
            // Requires the second-level unit C to belong to unit B.
            sql += " and C.orgstr1=B.id";
            var serverSel = new SQLSelect(sql, oSpojenie1);

            serverSel.Execute();
            if (!ShowSelError_xide(false, false, serverSel))
                return "";
            // BoF and EoF both true means the result set is empty.
            if ((bool)serverSel.EoF && (bool)serverSel.BoF)
            {
                serverSel.Close();
                OZT("ID_ZAM:" + idZam, "Nenašiel sa popis " + G_POSTA_DATABAZA + @".dbo.r_adresy");
                return "";
            }

            // Only the current, first row is read.
            popisZAM = (string)serverSel.FIELDGET(ControlSymbols.IdEmployee);
            serverSel.Close();
            return popisZAM;
        }

        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "lparam1", "lparam2", "lparam3" })]
        public static __Usual fdialogdovod(params __Usual[] x)
        {
            var lparam1 = x == null || x.Length < 1 ? __Usual._NIL : x[0];
            var lparam2 = x == null || x.Length < 2 ? __Usual._NIL : x[1];
            var lparam3 = x == null || x.Length < 3 ? __Usual._NIL : x[2];
            var oMenu = new DialogDovod(oShellOkno);

            oMenu.Caption = lparam1;
            // The box is filled before Show, so the dialog opens with its content.
            oMenu.NaplnBox();
            oMenu.Show();
            return __Usual._NIL;
        }
    }
}
