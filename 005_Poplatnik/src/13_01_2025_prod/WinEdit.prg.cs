/*
 * Looks up a person in an external population register before a new record is entered on this data
 * window, and, when a match is accepted, fills the form from it and locks the identity fields. The
 * register table sits in the database named by G_EVIDOBYV and is queried over oSpojenie1. The
 * search uses the birth number if one is typed, otherwise a surname prefix narrowed by first name
 * and address. If several rows match, a ZoznamPopl dialog lets the user choose one through
 * G_PRIEZV. P_EvidObyv records whether a match was already taken.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
#pragma warning disable 0162
#pragma warning disable 0219

using XSharp;
using static Global.Functions;
using static Utilities.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
public partial class WinEdit : VO.DataWindow
{

    /// <summary>
    /// Returns a status string. "found" means a register row was taken, "go" means entry continues
    /// without one, and "return" means the query failed.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "podkial" })]
    public virtual __Usual HladajEvidObyv(params __Usual[] f)
    {
        string vsql;
        string vr_c;
        string vpriezvisko;
        // The lookup runs only when a register database is configured, the oDCprav box is
        // unchecked and pAKCIA is "N". Otherwise the method returns "go" at the end.
        if (!Empty(G_EVIDOBYV) && !(bool)oDCprav.Value && pAKCIA == "N")
        {
            // Once a match has been taken, later calls skip the query.
            if (P_EvidObyv)
            {
                return "found";
            }
            vr_c = AllTrim((string)BirthNumberEdit.CurrentText);
            vpriezvisko = AllTrim((string)oDCPriezvisko.CurrentText);
            oInfoOkno.info("Hľadám v Evidencii obyvateľstva", vr_c);
            vsql = "Select * from " + G_EVIDOBYV + ".DBO.EVIDOBYV ";
            // A lone "/" counts as no birth number. Slashes are stripped on both sides, so
            // "123456/7890" matches a stored "1234567890".
            if (vr_c.Length > 0 && vr_c != "/")
            {
                vsql += " where replace(rodcis,'/','')='" + SqlText((string)StrTran(vr_c, "/", "")) + "'";
            }
            else
            {
                // Surname, name and street use prefix matching with a trailing %.
                vsql += "where priezvisko LIKE '";
                vsql += SqlText(vpriezvisko) + "%'";
                if (AllTrim((string)oDCMeno.CurrentText).Length != 0)
                {
                    vsql += " AND rtrim(ltrim(meno)) LIKE '";
                    vsql += SqlText(AllTrim((string)oDCMeno.CurrentText)) + "%'";
                }
                // G_CISULIC selects whether street and house number are matched as separate
                // columns or as one combined string.
                if (G_CISULIC)
                {
                    if (AllTrim((string)oDCulica.CurrentText).Length != 0)
                    {
                        vsql += " AND trv_ulica LIKE '";
                        vsql += SqlText(AllTrim((string)oDCulica.CurrentText)) + "%'";
                    }
                    if (AllTrim((string)oDCcisul.CurrentText).Length != 0)
                    {
                        vsql += " AND rtrim(ltrim(str(trv_cislo_or))) LIKE '";
                        vsql += SqlText(AllTrim((string)oDCcisul.CurrentText)) + "%'";
                    }
                }
                else
                {
                    if (AllTrim((string)oDCulica.CurrentText).Length != 0)
                    {
                        vsql += " AND rtrim(trv_ulica)+' '+rtrim(ltrim(str(trv_cislo_or))) LIKE '";
                        // For street "Hlavna" and number "12", the pattern is 'Hlavna 12%'. With
                        // no number it becomes 'Hlavna %'.
                        vsql = vsql + SqlText(AllTrim((string)oDCulica.CurrentText)) + " " + SqlText(AllTrim((string)oDCcisul.CurrentText)) + "%'";
                    }
                }
            }
            VO.SQLSelect sql = new VO.SQLSelect(vsql, oSpojenie1);
            sql.Execute();
            // On a query error, the info window is hidden and the caller gets "return".
            if (!(bool)ShowSelError_xide(false, false, sql))
            {
                oInfoOkno.Hide();
                return "return";
            }
            else
            {
                oInfoOkno.Hide();
            }
            // Both BoF and EoF set means no rows were found.
            if ((bool)sql.BoF && (bool)sql.EoF)
            {
                sql.Close();
                return "go";
            }
            else if (sql.RecCount > 1)
            {
                // G_PRIEZV is cleared so that the ZoznamPopl dialog can store the chosen person's
                // birth number in it.
                sql.Close();
                G_PRIEZV = "";
                ZoznamPopl oDlgPonuka = new ZoznamPopl(oShellOkno, "evidobyv");
                oDlgPonuka.PridajListBoxyEvidObyv(vsql);
                oDlgPonuka.Origin = new VO.Point(5, 20);
                oDlgPonuka.Show();
                // An empty G_PRIEZV after the dialog means nothing was chosen.
                if (Empty(G_PRIEZV))
                {
                    P_EvidObyv = false;
                    return "go";
                }
                else
                {
                    // The chosen birth number is looked up again to load that single row.
                    vsql = "Select * from " + G_EVIDOBYV + ".DBO.EVIDOBYV ";
                    vsql += " where replace(rodcis,'/','')='" + SqlText((string)StrTran(G_PRIEZV, "/", "")) + "'";
                    sql = new VO.SQLSelect(vsql, oSpojenie1);
                    sql.Execute();
                    if (!(bool)ShowSelError_xide(false, false, sql))
                    {
                        oInfoOkno.Hide();
                        return "return";
                    }
                    NasielEvObyv(sql);
                    sql.Close();
                    P_EvidObyv = true;
                    BirthNumberEdit.Disable();
                    oDCPriezvisko.Disable();
                    oDCMeno.Disable();
                    oDCulica.Disable();
                    return "found";
                }
            }
            else
            {
                // NasielEvObyv(sql) is evaluated as an argument, so the form is filled before the
                // question is shown, whatever the answer.
                if (!(bool)OznamOtazka("Chceš doplniť poplatníka z Evidencie obyvateľstva do tvojej evidencie poplatníkov?", NasielEvObyv(sql)))
                {
                    sql.Close();
                    P_EvidObyv = false;
                    return "go";
                }
                else
                {
                    sql.Close();
                    P_EvidObyv = true;
                    BirthNumberEdit.Disable();
                    oDCPriezvisko.Disable();
                    oDCMeno.Disable();
                    oDCulica.Disable();
                    return "found";
                }
            }
        }
        else
        {
            return "go";
        }
    }
}
