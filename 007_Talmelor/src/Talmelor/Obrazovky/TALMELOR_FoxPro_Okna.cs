/*
 * Rebuilds the table dbo.PesZverejnenie from the joined evidpopl and sub_ tables and can then
 * export it to Excel. The method drops and recreates the table and calls VytvorPesZverejnenieId
 * before the select, because the select keeps only ids found in dbo.PesZverejnenieId. For each
 * selected row it sums splzvysok from splatky and subtracts that from predpis. It then inserts one
 * row and commits it on its own. Afterwards it compares the total of the inserted predpis values
 * with the sum over rows marked aktualny='A' and warns if they differ.
 */
using System;
using XSharp;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

using TALMELOR;
    public partial class TalmelorOkno : DataWindow
    {
        /// <summary>
        /// The arguments in x are never read. The method returns false on any failure and true
        /// otherwise, including when the user declines the Excel step.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual __Usual PesZverejneniePB(params __Usual[] x)
        {
            string vdmi;
            SQLSelect vtab;
            int podium, zatial_rcislo, cobdobie_datum, vsplatka_pes;
            string vpriezvisko, zrc, vsph, vpohlavie, vsfarby, vsplemeno, vsadr1;
            __Float scelkovapredpisy, cPesDenne, predpis_pes, zostava_pes, skusobny;

            // Any memvars created after this mark are released in the finally block, on every
            // return path.
            int nMemVar = RT.__MemVarInit();
            try
            {
                vdmi = "drop table dbo.PesZverejnenie";
                // The result of the drop is not checked, so a missing table does not stop the
                // rebuild.
                ShellSend("StmtExec", vdmi, false);

                vdmi = "create table dbo.PesZverejnenie(";
                vdmi = vdmi + "[id] [int],";
                vdmi = vdmi + "[rodcis] [int] not null,";
                vdmi = vdmi + "[rodcis1] [int] not null,";
                vdmi = vdmi + "[poplatnik1] [char](60) not null,";
                vdmi = vdmi + "[rcico] [char](11) not null,";
                vdmi = vdmi + "[ulica] [char](60) not null,";
                vdmi = vdmi + "[znamka] [char](10) not null,";
                vdmi = vdmi + "[plemeno] [char](40) not null,";
                vdmi = vdmi + "[farba] [char](30) not null,";
                vdmi = vdmi + "[pohlavie] [char](4) not null,";
                vdmi = vdmi + "[p_dan] [numeric](12,2) not null,";
                vdmi = vdmi + "[uhrp_dan] [numeric](12,2) not null,";
                vdmi = vdmi + "[zvysp_dan] [numeric](12,2) not null";
                vdmi = vdmi + ") ON [PRIMARY]";
                // The insert statement later in the method gives no column list. Its values must
                // therefore follow the column order defined here.
                if (!(bool)ShellSend("StmtExec", vdmi))
                {
                    ShellSend("Rollback");
                    return false;
                }
                ShellSend("Commit");
                TALMELOR.Functions.VytvorPesZverejnenieId();

                Global.Functions.G_TALMELOR_RP2HLAV = "Zostava pre zverejnenie psa";
                Global.Functions.oInfoOkno.info("PES - Zverejnenie", "Čakaj - pracujem");

                // This reference total counts every current row, not only the ids picked for the
                // list. It is compared with the running total after the loop.
                scelkovapredpisy = (__Float)UtilityFunctions.Functions.SelectValueNumeric("sub_" + Global.Functions.G_DBPES, "sum(predpis) as predpis", "aktualny='A'");

                // When G_DAP_GDPR contains "rcico", the rc value is passed through the Crypt
                // function in the GCryptZdroj database. Otherwise it is read as stored. Either way
                // it is aliased so that the RC field read below exists.
                if (Core.At("rcico", Global.Functions.G_DAP_GDPR) != 0)
                {
                    vdmi = "select a.rodcis,a.priezvisko,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(a.rc),31) as RC,a.ulica,b.rodcis1,b.farba,b.pohlavie,b.znamka,b.druh as rasa,b.predpis,b.splatka,b.id";
                }
                else
                {
                    vdmi = "select a.rodcis,a.priezvisko,a.rc,a.ulica,b.rodcis1,b.farba,b.pohlavie,b.znamka,b.druh as rasa,b.predpis,b.splatka,b.id";
                }

                vdmi = vdmi + " from evidpopl a, sub_" + Global.Functions.G_DBPES + " b where a.rodcis=b.rodcis";

                vdmi = vdmi + " and b.id in (select id from dbo.PesZverejnenieId)";

                // The first key is the text up to the first space in ulica. The second key
                // left-pads the trimmed address with dots to 32 characters, so shorter values sort
                // first. For example, "Hlavna 5" gets 24 dots and "Hlavna 12" gets 23. Because '.'
                // sorts before 'H', "Hlavna 5" comes first.
                vdmi = vdmi + " ORDER BY substring(a.ulica,1,charindex(' ',a.ULICA)),Replicate('.',32-Len(RTrim(a.ULICA)))+RTrim(a.ULICA)";

                vtab = new SQLSelect(vdmi, new __Usual((object)Global.Functions.oSpojenie1));
                vtab.Execute();
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)vtab)))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }

                // EoF and BoF both true means the result set is empty. The SQL text is shown to
                // the user.
                if ((bool)vtab.EoF && (bool)vtab.BoF)
                {
                    Global.Functions.oInfoOkno.Hide();
                    UtilityFunctions.Functions.OZT("Chyba-žiaden záznam", vdmi);
                    vtab.Close();
                    return false;
                }
                cPesDenne = 0;
                while (!(bool)vtab.EoF)
                {
                    podium = (int)vtab.FIELDGET(ControlSymbols._id);
                    zatial_rcislo = (int)vtab.FIELDGET(ControlSymbols._rodcis);
                    cobdobie_datum = (int)vtab.FIELDGET(ControlSymbols._rodcis1);
                    vsplatka_pes = (int)vtab.FIELDGET(ControlSymbols._splatka);
                    vpriezvisko = Core.AllTrim((string)vtab.FIELDGET(ControlSymbols._priezvisko));
                    zrc = Core.AllTrim((string)vtab.FIELDGET(ControlSymbols._rc));
                    // The two branches differ only in the pov_rodcis filter. A splatka of 0 uses
                    // pov_rodcis=2, while any other value filters on itself. In both cases the
                    // remainder is predpis minus the summed splzvysok.
                    if (vsplatka_pes == 0)
                    {
                        predpis_pes = (__Float)vtab.FIELDGET(ControlSymbols._predpis);
                        skusobny = (__Float)UtilityFunctions.Functions.SelectValueNumeric("splatky", "sum(splzvysok) as zvysok", "rodcis=" + Core.AllTrim(RT.Str(zatial_rcislo)) + " and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and pov_rodcis=2");
                        zostava_pes = predpis_pes - skusobny;
                    }
                    else
                    {
                        predpis_pes = (__Float)vtab.FIELDGET(ControlSymbols._predpis);
                        skusobny = (__Float)UtilityFunctions.Functions.SelectValueNumeric("splatky", "sum(splzvysok) as zvysok", "rodcis=" + Core.AllTrim(RT.Str(zatial_rcislo)) + " and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and pov_rodcis=" + Core.AllTrim(RT.Str(vsplatka_pes)));
                        zostava_pes = predpis_pes - skusobny;
                    }
                    // Only predpis is accumulated here. It must match scelkovapredpisy after the
                    // loop.
                    cPesDenne = cPesDenne + predpis_pes;

                    vsph = (string)vtab.FIELDGET(ControlSymbols._znamka);
                    vsph = Core.AllTrim(vsph);
                    // A znamka of "0" is stored as an empty string.
                    if (RT.__StringEquals(vsph, "0"))
                    {
                        vsph = "";
                    }
                    vpohlavie = Core.AllTrim((string)vtab.FIELDGET(ControlSymbols._pohlavie));
                    vsfarby = (string)vtab.FIELDGET(ControlSymbols._farba);
                    vsfarby = Core.AllTrim(vsfarby);
                    vsplemeno = (string)vtab.FIELDGET(ControlSymbols._rasa);
                    vsplemeno = Core.AllTrim(vsplemeno);
                    vsadr1 = (string)vtab.FIELDGET(ControlSymbols._ulica);
                    vsadr1 = Core.AllTrim(vsadr1);
                    // The values follow the table's column order. The three numbers go to p_dan,
                    // uhrp_dan and zvysp_dan as predpis, predpis minus splzvysok, and splzvysok.
                    vdmi = "insert into dbo.peszverejnenie values(";
                    vdmi = vdmi + Core.AllTrim(RT.Str(podium));
                    vdmi = vdmi + ",";
                    vdmi = vdmi + Core.AllTrim(RT.Str(zatial_rcislo));
                    vdmi = vdmi + ",";
                    vdmi = vdmi + Core.AllTrim(RT.Str(cobdobie_datum));
                    vdmi = vdmi + ",'" + SqlText(vpriezvisko) + "'";
                    vdmi = vdmi + ",'" + SqlText(zrc) + "'";
                    vdmi = vdmi + ",'" + SqlText(vsadr1) + "'";
                    vdmi = vdmi + ",'" + SqlText(vsph) + "'";
                    vdmi = vdmi + ",'" + SqlText(vsplemeno) + "'";
                    vdmi = vdmi + ",'" + SqlText(vsfarby) + "'";
                    vdmi = vdmi + ",'" + SqlText(vpohlavie) + "'";
                    // Any decimal comma produced by Str is replaced with a dot so that SQL reads
                    // the value as a number. For example, "  1234,50" becomes "  1234.50".
                    vdmi = vdmi + "," + RT.StrTran(RT.Str(predpis_pes, 12, 2), ",", ".");
                    vdmi = vdmi + "," + RT.StrTran(RT.Str(zostava_pes, 12, 2), ",", ".");
                    vdmi = vdmi + "," + RT.StrTran(RT.Str(skusobny, 12, 2), ",", ".") + ")";
                    // Each insert is committed separately. If a later insert fails, the rows
                    // committed before it stay in the table when false is returned.
                    if (!(bool)ShellSend("StmtExec", vdmi))
                    {
                        ShellSend("Rollback");
                        return false;
                    }
                    ShellSend("Commit");
                    vtab.Skip();
                }
                vtab.Close();
                Global.Functions.oInfoOkno.Hide();

                // The totals are compared as 12.2 formatted strings, which ignores differences
                // below a cent. A mismatch only shows a message, and processing continues.
                if (RT.Str(scelkovapredpisy, 12, 2) != RT.Str(cPesDenne, 12, 2))
                {
                    UtilityFunctions.Functions.OZT("Chyba",
                        "Suma PES " + RT.Str(scelkovapredpisy, 12, 2) +
                        " sa nerovná suma zoznamu pre zverejnenie " + RT.Str(cPesDenne, 12, 2));
                }
                // Declining here still returns true, because the table is already filled.
                if (!(bool)UtilityFunctions.Functions.OznamOtazka("Vytvorenie súboru Excel", "Chceš naozaj ?"))
                {
                    return true;
                }

                // The export runs only when G_ExportDoExcel is set, even after the user confirms.
                if (Global.Functions.G_ExportDoExcel)
                {
                    UtilityFunctions.Functions.SQLExportDoExcel();
                }

                return true;
            }
            finally
            {
                RT.__MemVarRelease(nMemVar);
            }
        }
    }
