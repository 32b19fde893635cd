/*
 * Builds a SQL filter condition from the column or category under the cursor, lets the user edit
 * it in a FilterOkno window, and stores the result in shared globals. State passes through
 * Global.Functions fields: PodmFilter carries the column or table name in and the edited condition
 * out, SG_TYPE and SG_LEN describe the field, and FilterBUTTON is preset to END and read back
 * after the window is shown. Evidence windows (caption starting "[EVID") only get EvidFilter
 * written before the method returns true. Other windows get UnicavoFilter and are closed and
 * reopened through Fevid_OpenPoplatokOkno.
 */
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using G = Global.Functions;

public partial class EvidOknoBr : VO.DataWindow
{
    [ClipperCallingConvention(new string[] { "p_caption", "p_parcela", "pNenastavenaPolozka" })]
    public virtual __Usual _Filter(params __Usual[] args)
    {
        // Arguments arrive Clipper-style and any of them may be missing; absent ones become NIL,
        // so with no caption argument the window's own Caption is used.
        int argCount = args == null ? 0 : args.Length;
        __Usual pCaption = argCount < 1 ? __Usual._NIL : args[0];
        __Usual pParcela = argCount < 2 ? __Usual._NIL : args[1];
        __Usual pNenastavenaPolozka = argCount < 3 ? __Usual._NIL : args[2];

        int fieldLength = 0;
        __Usual value;
        bool isBrowseView = (__Symbol)CurrentView == FieldSymbols._browseview;
        __Usual caption = pCaption.IsNil ? (__Usual)this.Caption : pCaption;

        // Preset so that if the filter window leaves it unchanged, the check after Show returns
        // false without touching any filter.
        G.FilterBUTTON = "END";

        // field or category the filter applies to
        if (RT.__StringEquals(G.pFokusMenoDBFPrem, "UNI"))
        {
            // For category codes PodmFilter names a table rather than a column: UNI uses the first
            // G_FORMAT entry, and PES, AUP and AUN use a sub_ prefixed table. The EvidFilter
            // branches later build a count(*) subquery over these tables.
            G.PodmFilter = (string)G.G_FORMAT[0];
        }
        else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "PES"))
        {
            G.PodmFilter = "sub_" + G.G_DBPES;
        }
        else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "AUP"))
        {
            G.PodmFilter = "sub_" + G.G_DBAUTPRED;
        }
        else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "AUN"))
        {
            G.PodmFilter = "sub_" + G.G_DBAUTNEVYH;
        }
        else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "BYT"))
        {
            G.PodmFilter = G.G_DBBYT;
        }
        else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "STA"))
        {
            G.PodmFilter = G.G_DBSTAVBY;
        }
        else if (G.pFokusMenoDBFPrem == "POZ")
        {
            G.PodmFilter = G.G_DBPOZEMKY;
        }
        else if (__Usual.__InexactEquals(caption, "DOP_PARCELY"))
        {
            G.PodmFilter = "Parcela";
        }
        else
        {
            // For any other code the column comes from the browser's current column name in browse
            // view, or from pFokusMenoDBFPrem itself otherwise.
            __Usual columnName = isBrowseView
                ? RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(Browser), "CurrentColumn")), "Name")
                : (__Usual)G.pFokusMenoDBFPrem;
            G.PodmFilter = (string)columnName;
        }

        FilterOkno filterWindow = new FilterOkno(this.Owner, caption);

        // type and initial value of the filter field
        bool isCategory = RT.__StringEquals(G.pFokusMenoDBFPrem, "UNI")
            || RT.__StringEquals(G.pFokusMenoDBFPrem, "PES")
            || RT.__StringEquals(G.pFokusMenoDBFPrem, "AUP")
            || RT.__StringEquals(G.pFokusMenoDBFPrem, "AUN")
            || RT.__StringEquals(G.pFokusMenoDBFPrem, "BYT")
            || RT.__StringEquals(G.pFokusMenoDBFPrem, "STA")
            || G.pFokusMenoDBFPrem == "POZ";

        if (isCategory)
        {
            // X marks a category count filter; "1" is only the starting text shown in the window.
            G.SG_TYPE = "X";
            value = "1";
        }
        else if (__Usual.__InexactEquals(caption, "DOP_PARCELY"))
        {
            G.SG_TYPE = "N";
            value = pParcela;
        }
        else
        {
            bool fieldMissing = true;
            // The server is queried only when the pNenastavenaPolozka flag is NIL or false. When
            // it is true, fieldMissing stays true and the empty-filter path runs without the
            // warning.
            if (pNenastavenaPolozka.IsNil || !(bool)pNenastavenaPolozka)
            {
                // A field counts as present only if FIELDInfo returns non-NIL for the name with 3
                // and then with 2.
                if (!RT.Send(Server, "FIELDInfo", 3, G.PodmFilter).IsNil)
                {
                    fieldMissing = RT.Send(Server, "FIELDInfo", 2, G.PodmFilter).IsNil;
                }
            }

            if (fieldMissing)
            {
                bool itemNotSet = !pNenastavenaPolozka.IsNil && (bool)pNenastavenaPolozka;
                if (!itemNotSet)
                {
                    AssessmentUtils.Functions.OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
                }
                // With no usable field the window still opens, but with a hidden button, an empty
                // condition and type C.
                filterWindow.Hidebtn();
                G.PodmFilter = "";
                value = "";
                G.SG_TYPE = "C";
            }
            else
            {
                G.SG_TYPE = (string)RT.Send(Server, "FIELDInfo", 2, G.PodmFilter);
                G.SG_LEN = (uint)RT.Send(Server, "FIELDInfo", 3, G.PodmFilter);
                // The local copy of the length drives the date test below.
                fieldLength = (int)RT.Send(Server, "FIELDInfo", 3, G.PodmFilter);
                value = RT.Send(Server, "FIELDGET", G.PodmFilter);
                // A NIL field value is shown as an empty character value; fieldLength 0 also rules
                // out the date conversion.
                if (value.IsNil)
                {
                    value = "";
                    G.SG_TYPE = "C";
                    fieldLength = 0;
                }
            }
        }

        if (G.SG_TYPE == "X")
        {
            filterWindow.SetText(value);
        }
        else if (G.SG_TYPE == "C" && fieldLength == 10 && RT.CToD((string)value) != __Date.NullDate())
        {
            G.SG_TYPE = "D";
            G.PodmFilter = " convert(datetime," + G.PodmFilter + ",103)";
            filterWindow.SetText(value);
        }
        else if (G.SG_TYPE == "C")
        {
            filterWindow.SetText(value);
        }
        else if (G.SG_TYPE == "N")
        {
            // Numeric values are turned into text with Str before being put in the window.
            filterWindow.SetText(RT.Str(value));
        }
        else if (G.SG_TYPE == "L")
        {
            // Logical fields are compared through LTOC on the column, and the window shows the
            // current value in the same LTOC form.
            G.PodmFilter = "LTOC(" + G.PodmFilter + ")";
            filterWindow.SetText(Core.LTOC((bool)value));
        }
        else
        {
            // Any type not handled above warns through the owner and returns false before the
            // window is shown.
            RT.Send(Owner, "WarningMessage", G.SG_TYPE, "Neplatný typ poľa");
            return false;
        }

        // The checks below read FilterBUTTON, PodmFilter and UpdateFilter after Show returns, as
        // the window left them.
        filterWindow.Show();

        // A pending UpdateFilter statement runs on the shell connection. If it fails, it is
        // cleared and rolled back, and NIL is returned, which skips all filter changes; if it
        // succeeds, it is committed and cleared.
        if (RT.Len(G.UpdateFilter) != 0)
        {
            __Usual executed = G.oShellOkno.StmtExec(G.UpdateFilter);
            if (!(bool)executed)
            {
                G.UpdateFilter = "";
                G.oShellOkno.Rollback();
                return __Usual._NIL;
            }
            G.oShellOkno.Commit();
            G.UpdateFilter = "";
        }

        if (G.FilterBUTTON == "END")
        {
            return false;
        }

        // Evidence windows are recognised by the caption's first five characters in upper case, so
        // a caption starting "[evid" also matches.
        bool isEvidWindow = RT.__StringEquals(Core.Upper(RT.SubStr(caption, 1, 5)), "[EVID");

        // Clearing is signalled through PodmFilter, not FilterBUTTON, and is tested before the add
        // branch.
        if (G.PodmFilter == "_Zrus_filter")
        {
            if (isEvidWindow)
            {
                G.EvidFilter = "";
                G.VymercFilter = "";
                return true;
            }

            // Other windows clear UnicavoFilter, then end and reopen through
            // Fevid_OpenPoplatokOkno with the saved view mode, showing the oHodinyOkno info around
            // the reopen.
            G.UnicavoFilter = "";
            G.oHodinyOkno.Info("Zruš", "filter");
            EndWindow(true);
            EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, isBrowseView);
            G.oHodinyOkno.Hide();
            return true;
        }

        if (G.FilterBUTTON == "_Pridaj_filter")
        {
            if (isEvidWindow)
            {
                if (RT.__StringEquals(G.pFokusMenoDBFPrem, "UNI"))
                {
                    // PodmFilter holds the comparison appended straight after count(*), so ">1"
                    // yields "having count(*)>1". When adding, only UNI gets the subquery; the
                    // other category codes add PodmFilter as it stands.
                    string countCondition = "rodcis in (select rodcis from " + (string)G.G_FORMAT[0] + " group by rodcis having count(*)" + G.PodmFilter + ")";
                    if (RT.Len(Core.AllTrim(G.EvidFilter)) == 0)
                    {
                        G.EvidFilter = countCondition;
                    }
                    else
                    {
                        G.EvidFilter = G.EvidFilter + " and " + countCondition;
                    }
                }
                else
                {
                    // A blank EvidFilter is replaced outright; otherwise the new condition is
                    // joined with " and ", so repeated adds narrow the filter.
                    if (RT.Len(Core.AllTrim(G.EvidFilter)) == 0)
                    {
                        G.EvidFilter = Core.AllTrim(G.PodmFilter);
                    }
                    else
                    {
                        G.EvidFilter = G.EvidFilter + " and " + Core.AllTrim(G.PodmFilter);
                    }
                }
                G.VymercFilter = "";
                return true;
            }

            // Blankness is tested on the trimmed value, but PodmFilter is stored untrimmed here,
            // unlike in the EvidFilter branches.
            if (RT.Len(Core.AllTrim(G.UnicavoFilter)) == 0)
            {
                G.UnicavoFilter = G.PodmFilter;
            }
            else
            {
                G.UnicavoFilter = G.UnicavoFilter + " and " + G.PodmFilter;
            }
            G.oHodinyOkno.Info("Filter", "");
            EndWindow(true);
            EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, isBrowseView);
            G.oHodinyOkno.Hide();
            return true;
        }

        if (isEvidWindow)
        {
            // Both checks must hold for the PSC and FAX special cases; otherwise those codes fall
            // through to the plain condition at the end.
            bool isWasteVersion = RT.__StringEquals(G.G_VERSION, "Velrifen") && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "ODPADY");

            if (RT.__StringEquals(G.pFokusMenoDBFPrem, "PSC") && isWasteVersion)
            {
                // The condition is first wrapped as a subquery over the first G_FORMAT table.
                // Answering yes swaps the text PSC for LOZKOKAP in the whole string, and answering
                // no drops the subquery in favour of the plain condition.
                G.EvidFilter = "rodcis in (select rodcis from " + (string)G.G_FORMAT[0] + " where " + G.PodmFilter + ")";
                if ((bool)AssessmentUtils.Functions.OznamOtazka("Filter", "Chceš filtrovať ID nádoby ?"))
                {
                    G.EvidFilter = RT.StrTran(G.EvidFilter, "PSC", "LOZKOKAP");
                }
                else
                {
                    G.EvidFilter = Core.AllTrim(G.PodmFilter);
                }
            }
            else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "FAX") && isWasteVersion)
            {
                // Same pattern as PSC, with FAX swapped for CIP when the question is answered yes.
                G.EvidFilter = "rodcis in (select rodcis from " + (string)G.G_FORMAT[0] + " where " + G.PodmFilter + ")";
                if ((bool)AssessmentUtils.Functions.OznamOtazka("Filter", "Chceš filtrovať ČIP nádoby ?"))
                {
                    G.EvidFilter = RT.StrTran(G.EvidFilter, "FAX", "CIP");
                }
                else
                {
                    G.EvidFilter = Core.AllTrim(G.PodmFilter);
                }
            }
            else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "UNI"))
            {
                // Unlike the add branch, each category code here builds its own count(*) subquery
                // and replaces EvidFilter entirely.
                G.EvidFilter = "rodcis in (select rodcis from " + (string)G.G_FORMAT[0] + " group by rodcis having count(*)" + G.PodmFilter + ")";
            }
            else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "PES"))
            {
                G.EvidFilter = "rodcis in (select rodcis from sub_" + G.G_DBPES + " group by rodcis having count(*)" + G.PodmFilter + ")";
            }
            else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "AUP"))
            {
                G.EvidFilter = "rodcis in (select rodcis from sub_" + G.G_DBAUTPRED + " group by rodcis having count(*)" + G.PodmFilter + ")";
            }
            else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "AUN"))
            {
                G.EvidFilter = "rodcis in (select rodcis from sub_" + G.G_DBAUTNEVYH + " group by rodcis having count(*)" + G.PodmFilter + ")";
            }
            else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "BYT"))
            {
                G.EvidFilter = "rodcis in (select rodcis from " + G.G_DBBYT + " group by rodcis having count(*)" + G.PodmFilter + ")";
            }
            else if (RT.__StringEquals(G.pFokusMenoDBFPrem, "STA"))
            {
                G.EvidFilter = "rodcis in (select rodcis from " + G.G_DBSTAVBY + " group by rodcis having count(*)" + G.PodmFilter + ")";
            }
            else if (G.pFokusMenoDBFPrem == "POZ")
            {
                G.EvidFilter = "rodcis in (select rodcis from " + G.G_DBPOZEMKY + " group by rodcis having count(*)" + G.PodmFilter + ")";
            }
            else
            {
                G.EvidFilter = Core.AllTrim(G.PodmFilter);
            }
            G.VymercFilter = "";
            return true;
        }

        // Without the add button, a non-evidence window's UnicavoFilter is replaced rather than
        // extended before the window is reopened.
        G.UnicavoFilter = G.PodmFilter;
        G.oHodinyOkno.Info("Filter", "");
        EndWindow(true);
        EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, isBrowseView);
        G.oHodinyOkno.Hide();
        return true;
    }
}
