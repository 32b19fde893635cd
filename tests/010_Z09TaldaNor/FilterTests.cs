// Tests of the filter tool (008's FilterOkno through Utilities._Filter) on a fee window of 010: the
// fee window's menu "Filter" -> _Filter -> FilterOkno on the current column -> the window opens again through
// F_OpenPoplatokOkno (003's Fevid_OpenPoplatokOkno -> 008's OpenPOplatokOknoSelect) with the rows of the filter
// (helpers in PoplatkyTests.cs / PoplatkyTests.OwnerPrintColumns.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using XSharp;
using VO;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.Z09TaldaNor
{
    public partial class PoplatkyJobs
    {
        // the fee window b's menu "Filter" on the browse column cStlpec while a person answers FilterOkno with cOper and
        // cHodnota and presses cTlacidlo; returns the fee window that opened in its place
        static W_SpravPopl8 FiltrujOkno(W_SpravPopl8 b, string cStlpec, string cOper, string cHodnota, string cTlacidlo)
        {
            W_SpravPopl8 nove = null;
            // This proves FilterOkno really appeared; without it, a missing dialog would pass
            // unnoticed.
            bool lOkno = false;
            SModalom(d =>
            {
                if (d is FilterOkno)
                {
                    lOkno = true;
                    // With no operator, only the button is pressed, as for cancelling.
                    if (cOper != null)
                    {
                        ((ComboBox)d.GetControl("ComboBox1")).TextValue = cOper;
                        d.GetControl("SingleLineEdit1").TextValue = cHodnota;
                    }
                    d.PressButton(cTlacidlo);
                }
            }, () =>
            {
                // Table view, so the filter works on the browse column chosen next.
                b.ViewTable();
                StlpecPrehladu(b, cStlpec);
                // The old window closes and a new one opens, so the new one is the one not in this
                // snapshot.
                var pred = Window.OpenWindows.ToList();
                b.ChooseMenuItem("_Filter");
                nove = Window.OpenWindows.OfType<W_SpravPopl8>().LastOrDefault(w => !pred.Contains(w));
            });
            Assert.True(lOkno);
            Assert.NotNull(nove);
            return nove;
        }

        // the tmst of the rows the fee window shows (its server back on the first row, as a person sees it)
        static List<string> RiadkyOkna(DataWindow w)
        {
            var l = new List<string>();
            DapSession.Run(() =>
            {
                // The rows are walked from the top to EoF, and the server is put back on the first
                // row afterwards.
                object s = __Usual.ToObject(w.Server);
                RT.Send(s, "GoTop");
                while (!(bool)RT.IVarGet(s, "EoF"))
                {
                    l.Add(RT.AsString(RT.IVarGet(s, "tmst")).Trim());
                    RT.Send(s, "Skip");
                }
                RT.Send(s, "GoTop");
            });
            // Sorted, so the checks don't depend on the server's order.
            l.Sort(StringComparer.Ordinal);
            return l;
        }

        // filter of a fee window: "Filter" on the column P_DAN (= 25) leaves the taxpayer's row with 25 only; "Pridaj
        // podmienku" adds a condition to it (AND); "Zruš filter" shows all rows again
        [Fact]
        public void Filter_okna_poplatku_a_zrusenie()
        {
            AkoPoplatok("spravpopl8", cTab =>
            {
                // abs() also removes rows stored with a negative rodcis.
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                VlozSpravPopl(cTab, "T010-F1", VS, 10);
                VlozSpravPopl(cTab, "T010-F2", VS, 25);
                VlozSpravPopl(cTab, "T010-F3", VS, 40);
                try
                {
                    var b = Prehlad<W_SpravPopl8>(VS);
                    Assert.Equal(new[] { "T010-F1", "T010-F2", "T010-F3" }, RiadkyOkna(b));

                    var f = FiltrujOkno(b, "P_DAN", "=", "25", "btnfilter");
                    // The condition the window was reopened with.
                    Assert.Equal("P_DAN = 25", G.UnicavoFilter.Trim().ToUpperInvariant());
                    Assert.DoesNotContain(b, Window.OpenWindows);           // the old window made way for the filtered one
                    Assert.Equal(new[] { "T010-F2" }, RiadkyOkna(f));

                    var f2 = FiltrujOkno(f, "P_DAN", ">", "5", "btnfilter");      // a new filter replaces the old one
                    Assert.Equal(new[] { "T010-F1", "T010-F2", "T010-F3" }, RiadkyOkna(f2));
                    // Added with AND to > 5, so only 10 and 25 remain.
                    var f3 = FiltrujOkno(f2, "P_DAN", "<", "30", "btnaddfilter");  // an added condition narrows it
                    Assert.Equal(new[] { "T010-F1", "T010-F2" }, RiadkyOkna(f3));

                    // No operator or value, only "Zruš filter".
                    var v = FiltrujOkno(f3, "P_DAN", null, null, "OnCancel");
                    Assert.Equal("", G.UnicavoFilter);
                    Assert.Equal(new[] { "T010-F1", "T010-F2", "T010-F3" }, RiadkyOkna(v));
                }
                finally
                {
                    G.UnicavoFilter = "";
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // a filter the database refuses (letters for a number): the error is shown, the fee window opens all the same
        // (empty), and its "Zruš filter" (form view: no field needed) brings the rows back
        [Fact]
        public void Chybny_filter_okna_poplatku_a_zrusenie()
        {
            AkoPoplatok("spravpopl8", cTab =>
            {
                string cFokus = G.pFokusMenoDBFPrem;
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                VlozSpravPopl(cTab, "T010-E1", VS, 10);
                try
                {
                    var b = Prehlad<W_SpravPopl8>(VS);
                    W_SpravPopl8 f = null;
                    // BoxesOf collects the message boxes shown while the filter runs; the database
                    // error arrives as one starting "SQLSelect |".
                    var boxy = DapSession.BoxesOf(() => f = FiltrujOkno(b, "P_DAN", "=", "abc", "btnfilter"));
                    Assert.Contains(boxy, x => x.StartsWith("SQLSelect |"));
                    Assert.Empty(RiadkyOkna(f));
                    W_SpravPopl8 v = null;
                    SModalom(d => { if (d is FilterOkno) d.PressButton("OnCancel"); }, () =>
                    {
                        // In form view with a focused field, cancelling needs no browse column.
                        f.ViewForm();
                        G.pFokusMenoDBFPrem = "P_DAN";
                        var pred = Window.OpenWindows.ToList();
                        f.ChooseMenuItem("_Filter");
                        v = Window.OpenWindows.OfType<W_SpravPopl8>().LastOrDefault(w => !pred.Contains(w));
                    });
                    Assert.Equal("", G.UnicavoFilter);
                    Assert.NotNull(v);
                    Assert.Equal(new[] { "T010-E1" }, RiadkyOkna(v));
                }
                finally
                {
                    G.UnicavoFilter = "";
                    // The focused field is restored, since FilterRegistra in part 008 also reads
                    // it.
                    G.pFokusMenoDBFPrem = cFokus;
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }
    }
}
