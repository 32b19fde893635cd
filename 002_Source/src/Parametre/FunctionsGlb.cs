/*
 * Builds and runs SQL statements against a database whose name is passed in. The statements run
 * through the shell window object oShellOkno or through an SQLSelect on a given connection.
 * CryptEvidpopl rewrites the text columns of evidpopl rows through a Crypt function in the
 * GCryptZdroj database. NaplnSysObjects lists the user object names in sysobjects after a long
 * exclusion filter. Odkryptuj turns a stored string back into plain text with the VO Crypt
 * routine, and ZistiTabulku maps a window caption to a table name. All functions take
 * Clipper-style arguments, so any missing argument arrives as NIL.
 */
using System;
using XSharp;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using VO;
using static Global.Functions;
namespace Parametre
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "psql_popl", "lrodcis", "p_dap_gdpr" })]
        public static __Usual CryptEvidpopl(params __Usual[] u)
        {
            int count = u != null ? u.Length : 0;
            __Usual psql_popl = count >= 1 ? u[0] : __Usual._NIL;
            __Usual lrodcis = count >= 2 ? u[1] : __Usual._NIL;
            __Usual p_dap_gdpr = count >= 3 ? u[2] : __Usual._NIL;
            string retazec;

            // Each column is right-trimmed and then passed to Crypt in the GCryptZdroj database,
            // with the same second argument 31 for all four columns.
            retazec = (string)("update " + psql_popl + ".dbo.evidpopl set priezvisko=["+GCryptZdroj+"].[dbo].[Crypt](RTrim(priezvisko),31)");
            retazec += ",meno=["+GCryptZdroj+"].[dbo].[Crypt](RTrim(meno),31)";
            retazec += ",ulica=["+GCryptZdroj+"].[dbo].[Crypt](RTrim(ulica),31)";
            retazec += ",nazov=["+GCryptZdroj+"].[dbo].[Crypt](RTrim(nazov),31)";
            // At returns the position of the match or 0, so when p_dap_gdpr contains "rcico" the
            // rc column is left as it is; otherwise rc is encrypted too.
            if (XSharp.Core.Functions.At("rcico", (string)p_dap_gdpr) != 0)
            {
            }
            else
            {
                retazec += ",rc=["+GCryptZdroj+"].[dbo].[Crypt](RTrim(rc),31)";
            }
            // The rodcis filter limits the update to rows with that key value, and lrodcis is
            // placed into the text without quotes.
            retazec += (string)(" where rodcis=" + lrodcis);

            // A failed statement makes the shell window roll back, but the function returns NIL on
            // both paths, so the result doesn't tell a caller whether it succeeded.
            if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", retazec)) { XSharp.RT.Functions.Send(oShellOkno, "Rollback"); return __Usual._NIL; }

            return __Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pspojenie", "psql_popl" })]
        public static __Usual NaplnSysObjects(params __Usual[] u)
        {
            int count = u != null ? u.Length : 0;
            __Usual pspojenie = count >= 1 ? u[0] : __Usual._NIL;
            __Usual psql_popl = count >= 2 ? u[1] : __Usual._NIL;
            string cudaje = "";
            SQLSelect myselect;
            __Array aret = new __Array();

            // Only objects with uid=1 are listed. The conditions below drop named lookup tables,
            // evidpopl itself, and names containing patterns such as sys, crypt or an underscore,
            // which is written [_] because _ is a LIKE wildcard.
            cudaje = (string)("select name from " + psql_popl + ".dbo.sysobjects");
            cudaje += " where uid=1";
            cudaje += " and  name not like '%dennysumar%' and name not like '%filestream%'";
            cudaje += " and  name not in ('cisnedopl','cispenale','cispristup','cisdovpredpis','cisdoklady','cispokuta','cisulic')";
            cudaje += " and  name not in ('ctkrajina','koef','dovoslob','nazku','pravna_forma','dopparcely')";
            cudaje += " and  name not in ('kataster_ico','kniznica','kody','poznamka','preddef_posta','predpisdodokladu','pristup')";
            cudaje += " and  name not in ('program','spec_zurnal','sqfilter','tlaclib','zastupca','zmena_vlastnika','zostposta','zoznam')";
            cudaje += " and  name not in ('paramsamo','pescelkzost','psc','samo','cisverej','ciszml','kataster')";
            cudaje += " and  name not in ('pes_dovod_uhryz','pes_plemena','SplatkovyKalendar','cispredmet','cisrekl','doruc_rajon')";
            cudaje += " and  name not in ('ozttwrite','pes_plemena','BytStaPoz2012','urok_browser_talmelor','urok1tlac')";
            cudaje += " and  name not in ('register','regcis5','sviatky','sadzbaECB','PohladavkyQualario','StavovaZostava','ZostatkyZostava')";
            cudaje += " and  name not in ('pesidzanik','PlatobnyModul','PrenosDoUctovnictva','CelkZost')";
            cudaje += " and  name not in ('bytstapoz','ZmenaVlastnika','subfakt')";
            cudaje += " and  name not in ('evidpopl')";
            cudaje += " and  name not like 'zoznam%'";
            cudaje += " and  name not like '%sys%' and name not like '%que%'";
            cudaje += " and  name not like '%CONSTRAINT%' and name not like '%VIEW%'";
            cudaje += " and  name not like '%COLUMN%' and name not like '%add%'";
            cudaje += " and  name not like '%dt_%' and name not like '%PK_%'";
            cudaje += " and  name not like '%TABLE%' and name not like '%SCHEMA%'";
            cudaje += " and  name not like '%DOMAIN%' and name not like '%[_]%'";
            cudaje += " and  name not like '%crypt%'";
            cudaje += " order by name";

            // SQLO prepares the statement text before it goes to SQLSelect together with the
            // caller's connection.
            myselect = new SQLSelect(new __Usual[] { UTILDZN.Functions.SQLO(cudaje), pspojenie });
            myselect.Execute();
            // A non-null Status means the query failed, so its description is shown through OZT
            // and null is returned.
            if (__Usual.ToObject(myselect.Status) != null) { UTILDZN.Functions.OZT(XSharp.RT.Functions.IVarGet(__Usual.ToObject(myselect.Status), "description")); myselect = null; return (__Array)null; }

            // BoF and EoF both true means no rows came back, and the function returns null rather
            // than an empty array, so callers must check for null.
            if ((bool)myselect.BoF && (bool)myselect.EoF)
            {
                return (__Array)null;
            }

            while (!(bool)myselect.EoF)
            {
                // Names are trimmed of padding, so a value such as "psc   " is added as "psc".
                aret.Add(XSharp.Core.Functions.AllTrim((string)myselect.FIELDGET(ControlSymbols._name)));
                myselect.Skip();
            }

            myselect.Close();
            return aret;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "lheslo" })]
        public static __Usual Odkryptuj(params __Usual[] u)
        {
            int count = u != null ? u.Length : 0;
            __Usual lheslo = count >= 1 ? u[0] : __Usual._NIL;
            try
            {
                // An empty string skips decoding and is returned unchanged.
                if (XSharp.RT.Functions.Len(lheslo) != 0)
                {
                    // The two-character markers are turned back into a quote, a space and a NUL
                    // character, in this order, before Crypt runs on the result.
                    lheslo = XSharp.RT.Functions.StrTran(lheslo, "»»", "'");
                    lheslo = XSharp.RT.Functions.StrTran(lheslo, "««", " ");
                    lheslo = XSharp.RT.Functions.StrTran(lheslo, "[[", "\0");
                    lheslo = XSharp.VO.Functions.Crypt((string)lheslo, "CRYPT_KEY_PLACEHOLDER");
                }
                return lheslo;
            }
            finally
            {
                // Writing the result back into u[0] lets a caller that passed the argument by
                // reference see the decoded value, and the finally block runs even if decoding
                // throws.
                if (count >= 1) { u[0] = lheslo; }
            }
        }



        [XSharp.Internal.ClipperCallingConvention(new string[] { "pCaption" })]
        public static __Usual ZistiTabulku(params __Usual[] u)
        {
            int count = u != null ? u.Length : 0;
            __Usual pCaption = count >= 1 ? u[0] : __Usual._NIL;
            String retval;
            // Only the caption "[ParamSamo]" is recognised, by inexact comparison, and it gives
            // the table "paramsamo". Any other caption shows a message through OZT and returns an
            // empty string.
            if (__Usual.__InexactEquals(pCaption, "[ParamSamo]")) { retval = "paramsamo"; } else
            {
                UTILDZN.Functions.OZT(pCaption,"Neznámy číselník"); return "";
            }
            return retval;
        }
    }
}
