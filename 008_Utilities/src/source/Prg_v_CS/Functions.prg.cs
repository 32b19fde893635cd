/*
 * Three Clipper-convention functions each take a window object as their first argument and work on
 * the data server reached through its Server property. _Pokračuj continues a search from the
 * current row, evaluating the condition text in PodmHladaj on each row after copying the field
 * named PodmMeno into a memvar of that name, and moves back to the saved record if nothing
 * matches. _Suma totals the focused numeric column, either through an SQL SUM over the server's
 * table or by scanning the server row by row, and passes the total to a SumaDlg. _Tlač only resets
 * G_TLACOPRAVA and calls OZT. They share state through Global.Functions fields such as PodmHladaj,
 * PodmMeno, PodmSuma and the helper windows oInfoOkno, oHodinyOkno and oShellOkno.
 */
using System;
using System.Linq;
using VO;
using XSharp;
using XSharp.RDD;
// using XSharp.RDD.Enums;  (nothing of it is used)
using XSharp.RT;

using ISSAMO.ProgramModules;




namespace Utilities
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oOkno" })]
        public static XSharp.__Usual _Pokračuj(params XSharp.__Usual[] x)
        {
            XSharp.__Usual result = default(XSharp.__Usual);
            // If no argument is passed, oOkno becomes NIL, and the later IVarGet on its Server has
            // nothing to work on.
            XSharp.__Usual oOkno = (x != null && x.Length >= 1) ? x[0] : XSharp.__Usual._NIL;
            // The starting record number is kept so that both "not found" paths can GoTo back to
            // it.
            XSharp.__Usual nRec = XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server"))), ("RecNo"));
            System.Boolean lPrejde = true;
            // Both tests must pass before searching: the condition must not be blank, and PodmMeno
            // must occur in PodmHladaj, because At returns 0 when it does not. For example,
            // PodmMeno "CENA" with PodmHladaj "CENA > 100" passes, while a blank PodmHladaj stops
            // here.
            if ((XSharp.RT.Functions.Len((XSharp.__Usual)XSharp.Core.Functions.AllTrim(Global.Functions.PodmHladaj)) == 0U) || XSharp.Core.Functions.At(Global.Functions.PodmMeno, Global.Functions.PodmHladaj) == 0U)
            {
                OZT((XSharp.__Usual)("Pokračuj v hľadaní"), (XSharp.__Usual)("Podmienka hľadania nie je nastavená"));
                return XSharp.__Usual._NIL;
            }
            // The search begins one row past the current one, so a row that already matched is not
            // found again.
            XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("skip"));
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server"))), ("EOF")))
            {
                XSharp.RT.Functions.Send((XSharp.__Usual)(Global.Functions.oShellOkno), ("WarningMessage"), (XSharp.__Usual)Global.Functions.PodmHladaj, (XSharp.__Usual)("Ďaľšia veta sa nenašla"));
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("GoTo"), nRec);
                return XSharp.__Usual._NIL;
            }
            try
            {
                try
                {
                    // The Enter/ExitBeginSequence pair wraps a trial evaluation on the first
                    // candidate row. Any exception there is caught below and sets lPrejde to
                    // false, so a bad condition is reported once instead of failing inside the
                    // loop.
                    XSharp.Internal.CompilerServices.EnterBeginSequence();
                    // The condition refers to the memvar named by PodmMeno, so that memvar must
                    // hold this row's field value before Evaluate runs.
                    XSharp.RT.Functions.MAssign(Global.Functions.PodmMeno, XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), "FIELDGET", (XSharp.__Usual)Global.Functions.PodmMeno));
                    result = XSharp.RT.Functions.Evaluate(Global.Functions.PodmHladaj);
                }
                finally
                {
                    XSharp.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch (Exception)
            {
                lPrejde = false;
                OZT((XSharp.__Usual)("Pokračuj v hľadaní"), (XSharp.__Usual)("Podmienka hľadania je chybne nastavená"));
            }
            if (!lPrejde)
            {
                return XSharp.__Usual._NIL;
            }
            // The loop casts each result to bool, so the trial result must have type "L". A
            // condition such as "CENA + 1", which gives a number, stops here.
            if ((XSharp.RT.Functions.ValType(result) != "L"))
            {
                OZT((XSharp.__Usual)("Pokračuj v hľadaní"), (XSharp.__Usual)("Podmienka hľadania je chybne nastavená"));
                return XSharp.__Usual._NIL;
            }
            Global.Functions.oInfoOkno.info((XSharp.__Usual)("Pokračuj"), (XSharp.__Usual)Global.Functions.PodmHladaj);
            // Notification is suspended for the whole scan and reset after it, and the info window
            // stays up until the loop ends.
            XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("SuspendNotification"));
            // The first candidate row is evaluated again here, because the trial result is not
            // reused. The loop stops on the first row that gives true and leaves the server there;
            // otherwise it runs until EOF.
            while (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server"))), ("EOF")))
            {
                XSharp.RT.Functions.MAssign(Global.Functions.PodmMeno, XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), "FIELDGET", (XSharp.__Usual)Global.Functions.PodmMeno));
                if ((bool)XSharp.RT.Functions.Evaluate(Global.Functions.PodmHladaj))
                {
                    break;
                }
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("skip"));
            }
            XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("ResetNotification"));
            ((VO.Window)Global.Functions.oInfoOkno).Hide();
            // Reaching EOF means no row matched, so the user is warned and the server goes back to
            // the saved record.
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server"))), ("EOF")))
            {
                XSharp.RT.Functions.Send((XSharp.__Usual)(Global.Functions.oShellOkno), ("WarningMessage"), (XSharp.__Usual)Global.Functions.PodmHladaj, (XSharp.__Usual)("Ďaľšia veta sa nenašla"));
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("GoTo"), nRec);
            }
            // Both branches end with no net movement. If skip -1 lands on BOF, skip and then skip
            // -1 return to the same row instead.
            XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("skip"), (XSharp.__Usual)(-1));
            if (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server"))), ("BOF")))
            {
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("skip"));
            }
            else
            {
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("skip"));
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server")), ("skip"), (XSharp.__Usual)(-1));
            }
            // The status row is refreshed on a window chosen by the server's name: EVIDPOPL goes
            // to oEvidOkno, a name equal to the upper-cased G_VYMERC goes to oVymerOkno, and any
            // other name goes to oOkno itself.
            if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server"))), ("name")), ("EVIDPOPL")))

            {

                XSharp.RT.Functions.Send((XSharp.__Usual)(Global.Functions.oEvidOkno), ("StavRiadok"));

            }
            else

            {

                if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Server"))), ("name")), XSharp.Core.Functions.Upper(Global.Functions.G_VYMERC)))

                {

                    XSharp.RT.Functions.Send((XSharp.__Usual)(Global.Functions.oVymerOkno), ("StavRiadok"));

                }

                else
                {

                    XSharp.RT.Functions.Send(oOkno, ("StavRiadok"));

                }

            }
            // The function always returns NIL; the result of the search is the server's position.
            return XSharp.__Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oOkno" })]
        public static XSharp.__Usual _Suma(params XSharp.__Usual[] x)
        {
            XSharp.__Usual oOkno = (x != null && x.Length >= 1) ? x[0] : XSharp.__Usual._NIL;
            XSharp.__Usual nSuma = 0;
            XSharp.__Usual pFokusMenoDBF;
            VO.SQLSelect oSQLSelect;

            string SQLString = "";
            XSharp.__Usual nRec;
            SumaDlg oSumaDlg;
            string PodmSQLString = "";
            // PodmSuma is cleared first. If the view is neither browse nor form, it stays empty
            // and the FIELDInfo check below decides what happens.
            Global.Functions.PodmSuma = "";
            // In browse view the column is the browser's current column. In form view it is the
            // name kept in pFokusMenoDBFPrem.
            if ((__Symbol)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("CurrentView")) == ControlSymbols._browseview)
            {
                Global.Functions.PodmSuma = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("Browser"))), ("CurrentColumn"))), ("Name"));
            }

            else
            {

                if ((__Symbol)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("CurrentView")) == ControlSymbols._formview)

                {

                    Global.Functions.PodmSuma = Global.Functions.pFokusMenoDBFPrem;

                }
            }
            pFokusMenoDBF = Global.Functions.PodmSuma;
            // FIELDInfo with 2 gives the field's type. Anything other than "N" stops the function
            // through OZT.
            if (__Usual.__InexactNotEquals(XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server")), ("FIELDInfo"), (XSharp.__Usual)2, (XSharp.__Usual)Global.Functions.PodmSuma), ("N")))
            {
                OZT((XSharp.__Usual)("Upozornenie"), (XSharp.__Usual)("Nenumerické pole"));
                return XSharp.__Usual._NIL;
            }
            // With column CENA on a server named POPL, the text becomes "select PoplSuma =
            // SUM(CENA) from POPL". The " where " part is added only when ZistiWhere returns a
            // non-empty string.
            PodmSQLString = (string)((XSharp.__Usual)"select PoplSuma = SUM(" + pFokusMenoDBF + (XSharp.__Usual)") from ");
            PodmSQLString = (string)((XSharp.__Usual)PodmSQLString + XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server"))), ("Name")));
            // The owner's ZistiWhere receives the server's own SQLString and returns the condition
            // text.
            SQLString = (string)XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("owner")), ("ZistiWhere"), XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server"))), ("SQLString")));
            if (XSharp.RT.Functions.Len((XSharp.__Usual)SQLString) != 0U)
            {
                PodmSQLString = string.Concat(PodmSQLString, " where ", SQLString);
            }
            // oHodinyOkno is shown only while the select executes and is hidden right after.
            XSharp.RT.Functions.Send((XSharp.__Usual)(Global.Functions.oHodinyOkno), ("info"), (XSharp.__Usual)("Suma"), pFokusMenoDBF);
            oSQLSelect = (VO.SQLSelect)(new VO.SQLSelect((XSharp.__Usual)PodmSQLString, (XSharp.__Usual)Global.Functions.oSpojenie1));
            oSQLSelect.Execute();
            XSharp.RT.Functions.Send((XSharp.__Usual)(Global.Functions.oHodinyOkno), ("hide"));
            // When ShowSelError_xide returns true, the aliased column PoplSuma is read. A NIL
            // value leaves nSuma at 0.
            if ((bool)ShowSelError_xide((XSharp.__Usual)(false), (XSharp.__Usual)(false), (XSharp.__Usual)oSQLSelect))
            {
                if (__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(oSQLSelect, ("PoplSuma")), XSharp.__Usual._NIL))
                {
                    nSuma = XSharp.RT.Functions.IVarGet(oSQLSelect, ("PoplSuma"));
                }
            }

            else
            {

                // Otherwise the total is built by scanning every row from the top. For example,
                // values 2, 3 and 5 give 10. Afterwards the server returns to the saved record,
                // and notification is reset.
                nRec = XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server"))), ("REcNO"));
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server")), ("gotop"));
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server")), ("SuspendNotification"));
                while (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server"))), ("EOF")))
                {
                    nSuma = nSuma + XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server")), ("GetData"), pFokusMenoDBF);
                    XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server")), ("skip"));
                }

                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server")), ("goto"), (XSharp.__Usual)(int)nRec);
                XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oOkno), ("server")), ("ResetNotification"));

            }
            // The select object is closed in both branches.
            oSQLSelect.Close();
            oSQLSelect = null;
            // The dialog is created with oOkno, gets the total through SetText and is shown, and
            // then oOkno refreshes its own status row.
            oSumaDlg = (SumaDlg)(new SumaDlg(oOkno));
            XSharp.RT.Functions.Send((XSharp.__Usual)(oSumaDlg), ("SetText"), nSuma);
            XSharp.RT.Functions.Send((XSharp.__Usual)(oSumaDlg), ("show"));

            XSharp.RT.Functions.Send(oOkno, ("StavRiadok"));

            // Unlike _Pokračuj, this function returns oOkno.
            return oOkno;
        }
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oOkno" })]
        public static XSharp.__Usual _Tlač(params XSharp.__Usual[] x)
        {
            XSharp.__Usual oOkno = (x != null && x.Length >= 1) ? x[0] : XSharp.__Usual._NIL;
            // G_TLACOPRAVA is cleared before OZT is called, and oOkno is returned unchanged.
            Global.Functions.G_TLACOPRAVA = false;
            OZT((XSharp.__Usual)("Hlavny _Tlač"), (XSharp.__Usual)("tlač pomocne alebo poplatok - nie je zapojené lebo v partial_ existuje method _Talmelor "));
            return oOkno;
        }



    }
}
