/*
 * Resolves an address ID to a rodcis value from the fee database through a chain of SQL queries on
 * connection pspojenie. The queries use the accounting database named by psql_uct and the fee
 * database named by psql_popl. It reads the GDPR setting and compares the address's dap_rodcis
 * with the fee record whose idca equals the ID. If those agree it returns that value. Otherwise it
 * loads the address row and searches the fee records, first by the RC column and then by name,
 * street and postal code. A failed query shows its error and returns 0.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Parametre
{
    public static partial class Functions
    {/// <summary>
    /// prevedenie DPAOfficeRC na CetaOfficeRC
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pspojenie", "pID", "rok", "psql_popl", "psql_uct" })]
        static public XSharp.__Usual GDPR_Prehlad_HladajRodcisCezID(params XSharp.__Usual[] u) {
            // Missing positional arguments become NIL, so a call with only three arguments leaves
            // psql_popl and psql_uct as NIL.
            int pocet = (u == null ? 0 : u.Length);
            XSharp.__Usual pspojenie = (pocet < 1? XSharp.__Usual._NIL : u[0]);
            XSharp.__Usual pID = (pocet < 2? XSharp.__Usual._NIL : u[1]);
            XSharp.__Usual rok = (pocet < 3? XSharp.__Usual._NIL : u[2]);
            XSharp.__Usual psql_popl = (pocet < 4? XSharp.__Usual._NIL : u[3]);
            XSharp.__Usual psql_uct = (pocet < 5? XSharp.__Usual._NIL : u[4]);
            int pvysledok, predc, prodcis;
            System.String pdruh = "", plastrc = "", pmeno = "", ppriezvisko = "", pulica = "", ppsc = "", sqlexec = "", modulgdpr = "";
            VO.SQLSelect select;
            pvysledok = 0;
            predc = 0;
            prodcis = 0;
            modulgdpr = "";
            // The paramsam value for kod 'GDPR' later chooses between the two address queries.
            // modulgdpr stays "" when no row exists.
            sqlexec = (System.String)("select hodnota from " + psql_uct + ".dbo.paramsam where kod='GDPR'");
            select = new VO.SQLSelect(UTILDZN.Functions.SQLO(sqlexec), pspojenie);
            select.Execute();
            // A non-NIL Status means the query failed. The error is shown and 0 is returned, and
            // every later query follows this same pattern.
            if (!XSharp.__Usual.__InexactEquals(select.Status, XSharp.__Usual._NIL)) {
                XSharp.RT.Functions.Send(select.ErrInfo, "ShowErrorMsg");
                select = null;
                return 0;
            }
            // BoF and EoF both true means an empty result set, so the field is only read when a
            // row exists.
            if (!((bool)select.BoF && (bool)select.EoF)) {
                modulgdpr = (System.String)select.FIELDGET(ControlSymbols._hodnota);
            }
            select.Close();
            // pID is formatted with Str and trimmed, so an ID of 42 is embedded as "42" with no
            // padding.
            sqlexec = (System.String)("select dap_rodcis from " + psql_uct + ".dbo.adresar where id_adr=" + XSharp.RT.Functions.Str(pID).Trim());
            select = new VO.SQLSelect(UTILDZN.Functions.SQLO(sqlexec), pspojenie);
            select.Execute();
            if (!XSharp.__Usual.__InexactEquals(select.Status, XSharp.__Usual._NIL)) {
                XSharp.RT.Functions.Send(select.ErrInfo, "ShowErrorMsg");
                select = null;
                return 0;
            }
            if (!((bool)select.BoF && (bool)select.EoF)) {
                // predc stays 0 when the address has no row, which rules out the shortcut below.
                predc = (int)select.FIELDGET(ControlSymbols._dap_rodcis);
            }
            select.Close();
            sqlexec = (System.String)("select rodcis from " + psql_popl + ".dbo.evidpopl where idca=" + XSharp.RT.Functions.Str(pID).Trim());
            select = new VO.SQLSelect(UTILDZN.Functions.SQLO(sqlexec), pspojenie);
            select.Execute();
            if (!XSharp.__Usual.__InexactEquals(select.Status, XSharp.__Usual._NIL)) {
                XSharp.RT.Functions.Send(select.ErrInfo, "ShowErrorMsg");
                select = null;
                return 0;
            }
            if (!((bool)select.BoF && (bool)select.EoF)) {
                // prodcis stays 0 when no fee record has idca equal to the ID.
                prodcis = (int)select.FIELDGET(ControlSymbols._rodcis);
            }
            select.Close();
            // The result is returned without further queries only when both values are nonzero and
            // equal. For example, 15 and 15 returns 15, while 15 and 0 falls through to the
            // searches.
            if (predc > 0 && prodcis > 0 && predc == prodcis) {
                pvysledok = predc;
                return pvysledok;
            }
            // The comparison is ordinal and case-sensitive. When the value starts with "ANO",
            // adresar is joined to kirt on kiri = id_adr*3, so ID 7 needs a kirt row with kiri 21.
            // ubc is aliased to ulica_bc so the field reads below work for both queries.
            if (modulgdpr != null && modulgdpr.StartsWith("ANO", StringComparison.Ordinal)) {
                sqlexec = (System.String)("select druh,rodcis,titul_pred,meno,priezvisko,ubc as ulica_bc,cislo_or,psc,mesto from " + psql_uct + ".dbo.adresar a," + psql_uct + ".dbo.kirt k where id_adr=" + XSharp.RT.Functions.Str(pID).Trim());
                sqlexec = sqlexec + " and k.kiri=a.id_adr*3";
            } else {
                sqlexec = (System.String)("select druh,rodcis,titul_pred,meno,priezvisko,ulica_bc,cislo_or,psc,mesto from " + psql_uct + ".dbo.adresar  where id_adr=" + XSharp.RT.Functions.Str(pID).Trim());
            }
            select = new VO.SQLSelect(UTILDZN.Functions.SQLO(sqlexec), pspojenie);
            select.Execute();
            if (!XSharp.__Usual.__InexactEquals(select.Status, XSharp.__Usual._NIL)) {
                XSharp.RT.Functions.Send(select.ErrInfo, "ShowErrorMsg");
                select = null;
                return 0;
            }
            // A missing address row returns an empty string rather than 0, so callers get a
            // different type in this case.
            if ((bool)select.BoF && (bool)select.EoF) {
                select.Close();
                return "";
            }
            pdruh = XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._druh));
            // The street is joined with one space, so "Hlavna" and "12" give "Hlavna 12", matching
            // the format compared against the ulica column later.
            pulica = XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._ulica_bc)) + " " + XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._cislo_or));
            // All spaces are removed from the postal code, so "811 01" becomes "81101".
            ppsc = XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._psc)), " ", "");
            // Slashes are stripped so the value matches the RC column, which the next query also
            // trims and strips of slashes.
            plastrc = XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._rodcis)), "/", "");
            ppriezvisko = XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._priezvisko));
            // For druh "P" the first name is blank, so the fallback search then matches only fee
            // records with an empty meno.
            if (pdruh != "P") {
                pmeno = XSharp.Core.Functions.AllTrim((System.String)select.FIELDGET(ControlSymbols._meno));
            } else {
                pmeno = "";
            }
            select.Close();
            // Single quotes in plastrc are doubled before the value is placed inside the SQL
            // string literal.
            sqlexec = (System.String)("select rodcis from " + psql_popl + ".dbo.evidpopl where replace(rtrim(ltrim(RC)),'/','')='" + XSharp.RT.Functions.StrTran(plastrc, "'", "''") + "'");
            select = new VO.SQLSelect(UTILDZN.Functions.SQLO(sqlexec), pspojenie);
            select.Execute();
            if (!XSharp.__Usual.__InexactEquals(select.Status, XSharp.__Usual._NIL)) {
                XSharp.RT.Functions.Send(select.ErrInfo, "ShowErrorMsg");
                select = null;
                return 0;
            }
            if ((bool)select.BoF && (bool)select.EoF) {
                select.Close();
            } else {
                // Only the first matching row is read, so when several fee records share the RC
                // the result is whichever comes first.
                pvysledok = (int)select.FIELDGET(ControlSymbols._rodcis);
            }
            select.Close();
            // A positive match ends the search here. Zero falls through to the name and address
            // search.
            if (pvysledok > 0) {
                return pvysledok;
            }
            // All four conditions must hold. The fee record's numeric psc is converted with Str
            // and trimmed so it can be compared with the space-free text from the address.
            sqlexec = (System.String)("select rodcis from " + psql_popl + ".dbo.evidpopl where rtrim(ltrim(priezvisko))='" + XSharp.RT.Functions.StrTran(ppriezvisko, "'", "''") + "'");
            sqlexec = sqlexec + " and rtrim(ltrim(meno))='" + XSharp.RT.Functions.StrTran(pmeno, "'", "''") + "'";
            sqlexec = sqlexec + " and rtrim(ltrim(ulica))='" + XSharp.RT.Functions.StrTran(pulica, "'", "''") + "'";
            sqlexec = sqlexec + " and RTrim(LTrim(Str(psc)))='" + XSharp.RT.Functions.StrTran(ppsc, "'", "''") + "'";
            select = new VO.SQLSelect(UTILDZN.Functions.SQLO(sqlexec), pspojenie);
            select.Execute();
            if (!XSharp.__Usual.__InexactEquals(select.Status, XSharp.__Usual._NIL)) {
                XSharp.RT.Functions.Send(select.ErrInfo, "ShowErrorMsg");
                select = null;
                return 0;
            }
            if ((bool)select.BoF && (bool)select.EoF) {
                select.Close();
            } else {
                pvysledok = (int)select.FIELDGET(ControlSymbols._rodcis);
            }
            select.Close();
            // This returns 0 when neither search found a record.
            return pvysledok;
        }
    }
}
