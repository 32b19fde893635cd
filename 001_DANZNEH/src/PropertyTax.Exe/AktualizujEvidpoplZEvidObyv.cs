/*
 * Two routines compare taxpayer rows in evidpopl with resident rows in the evidobyv table of the
 * database named by G_EVIDOBYV. AktualizujEvidpoplZEvidObyv lists taxpayers whose linked resident
 * has pobyt 'Z' while their rcmanzel does not start with 'Úmrtie', and shows that list in an
 * InfoPanel. AktualizujEvidpoplZEvidObyv_OP loads joined rows into parallel arrays, then clears
 * rcmanzel row by row, committing after each row. It can also build a before/after text that it
 * hands back through its first argument. Both stop at once when the global G_IbaCitanie is set.
 */
using System;
using System.Linq;
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;
using Utilities;
using static Global.Functions;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {

        /// <summary>
        /// Returns false when G_IbaCitanie is set or no cursor is created. Returns NIL when
        /// Val(G_ROK) is below Year(GToDay), or when G_DANZNEHN is off; with G_ROK one less than
        /// the current year, nothing is queried. Otherwise returns true, whether or not any rows
        /// were listed.
        /// </summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
        public static __Usual AktualizujEvidpoplZEvidObyv(params __Usual[] g)
        {
            SQLSelect ocue;
            string cSql = "";
            string cMsg = "";
            string cRc = "";
            string cRodcis = "";
            string cPriezvisko = "";
            string cMeno = "";
            string cTitul = "";
            string cUlica = "";

            if (G_IbaCitanie)
            {
                return false;
            }
            if (Val(G_ROK) < Year(GToDay))
            {
                return __Usual._NIL;
            }

            cMsg = "";

            if (G_DANZNEHN)
            {
                // The subquery reads a year-specific table named e_skratka followed by the G_ROK
                // text. It keeps rows with ks '02' and rozdel equal to the trimmed G_ROZDEL.
                cSql = "select * FROM evidpopl WHERE prav='.F.' and rodcis IN (SELECT rodcis FROM e_skratka" + G_ROK + " WHERE ks='02' and rozdel=" + AllTrim(Str(G_ROZDEL)) + ")";
            }
            else
            {
                return __Usual._NIL;
            }
            // These conditions are appended after the branch, so they extend the only query that
            // can be built here. The rc test links evidpopl.rc to evidobyv.rodcis in the other
            // database.
            cSql += " and rcmanzel  not like  'Úmrtie%'";
            cSql += " and rc IN (select rodcis FROM " + G_EVIDOBYV + ".dbo.evidobyv WHERE pobyt='Z')";

            ocue = new SQLSelect(cSql, oSpojenie1);
            if (ocue == null)
            {
                return false;
            }

            // EoF and BoF both true means an empty result; the loop is skipped and cMsg stays
            // empty.
            if (!((bool)ocue.EoF && (bool)ocue.BoF))
            {
                while (!(bool)ocue.EoF)
                {
                    cRc = AllTrim((string)ocue.FIELDGET(SymbolTable._rc));
                    // rodcis is read as a number, so Str turns it into text before trimming; the
                    // other fields are cast to string.
                    cRodcis = AllTrim(Str(ocue.FIELDGET(SymbolTable._rodcis)));
                    cPriezvisko = AllTrim((string)ocue.FIELDGET(SymbolTable._priezvisko));
                    cMeno = AllTrim((string)ocue.FIELDGET(SymbolTable._meno));
                    cTitul = AllTrim((string)ocue.FIELDGET(SymbolTable._titul));
                    cUlica = AllTrim((string)ocue.FIELDGET(SymbolTable._ulica));

                    // Each row becomes one line of space-separated fields ending in CRLF.
                    cMsg = cMsg + cRc + " " + cRodcis + " " + cPriezvisko + " " + cMeno + " " + cTitul + " " + cUlica + " " + "\r\n"; // novy riadok

                    ocue.Skip();
                }
            }
            ocue.Close();

            // The panel is created only when at least one row was listed; the heading and a blank
            // line are prepended once.
            if (!Empty(cMsg))
            {
                cMsg = "Zoznam obyvateľov v evidencii obyvateľstva s označením Pobyt=Z (Zomretý) neoznačených ako Úmrtie v evidenciI poplatníkov \r\n\r\n" + cMsg;
                // The panel is kept in the global oInfoPanel with oShellOkno as owner. It is
                // filled through the late-bound "napln" call before "show".
                oInfoPanel = new InfoPanel(oShellOkno);
                Send(oInfoPanel, "napln", "Help", cMsg);
                Send(oInfoPanel, "show");
            }

            return true;
        }

        /// <summary>
        /// The optional first argument, lbuf, receives the accumulated text in the finally block.
        /// Returns false when G_IbaCitanie is set, when no cursor is created, or when an UPDATE
        /// fails after Rollback; otherwise returns true.
        /// </summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "lbuf" })]
        public static __Usual AktualizujEvidpoplZEvidObyv_OP(params __Usual[] g)
        {
            // When g is null or empty, cMsg starts as NIL and nothing is written back.
            int nParams = g == null ? 0 : g.Length;
            __Usual cMsg = nParams >= 1 ? g[0] : __Usual._NIL;
            SQLSelect ocue;
            string cSql = "";
            string cRc = "";
            string cTemp = "";
            string cStaryS = "";
            int nRodcis;

            try
            {
                if (G_IbaCitanie)
                {
                    return false;
                }

                // These arrays run in parallel: position i in every array describes the same
                // fetched row. The length of a_e_rodcis drives the update loop.
                __Array a_e_rc = new __Array();
                __Array a_e_rodcis = new __Array();
                __Array a_tmst = new __Array();
                __Array a_telefon = new __Array();
                __Array a_fax = new __Array();
                __Array a_pozn = new __Array();

                __Array a_priezvisko = new __Array();
                __Array a_meno = new __Array();
                __Array a_titul = new __Array();

                __Array a_ulica = new __Array();
                __Array a_psc = new __Array();
                __Array a_mesto = new __Array();
                __Array a_obec = new __Array();
                __Array a_statt = new __Array();
                __Array a_o_pobyt = new __Array();

                __Array a_o_priezvisko = new __Array();
                __Array a_o_meno = new __Array();
                __Array a_o_titul = new __Array();

                __Array a_o_ulica = new __Array();
                __Array a_o_psc = new __Array();
                __Array a_o_mesto = new __Array();
                __Array a_o_cislo_or = new __Array();
                __Array a_o_cislo_or1 = new __Array();
                __Array a_o_cislo_sup = new __Array();
                __Array a_o_dat_umrtia = new __Array();
                __Array a_rcmanzel = new __Array();
                __Array a_datum_prihlasenia = new __Array();

                cSql = "select a.tmst as tmst,a.rc as e_rc,a.rodcis as e_rodcis,a.telefon as telefon,a.fax as fax,a.pozn as pozn";
                cSql += ",a.priezvisko as priezvisko,a.meno as meno,a.titul as titul,a.ulica as ulica";
                cSql += ",a.psc as psc,a.nazov as mesto,a.obec as obec,a.statt as statt,rcmanzel as rcmanzel";
                cSql += ",b.pobyt as o_pobyt";
                cSql += ",b.priezvisko as o_priezvisko,b.meno as o_meno,b.titul_pred as o_titul";

                cSql += ",b.trv_ulica as o_ulica,b.trv_cislo_or as o_cislo_or,b.trv_cislo_or1 as o_cislo_or1,b.trv_cislo_sup as o_cislo_sup";
                cSql += ",b.trv_psc as o_psc,b.trv_mesto as o_mesto,b.dat_umrtia as o_dat_umrtia";
                cSql += ",convert(char(10),dat_prihlasenia,104) as datum_prihlasenia";
                cSql += " from evidpopl a," + G_EVIDOBYV + ".dbo.evidobyv b";
                // FEvidPodm holds a filter fragment containing "rodcis in". StrTran qualifies it
                // as a.rodcis, because evidobyv (alias b) also has a rodcis column.
                cSql += " where a.prav='.F.' and " + StrTran(FEvidPodm, "rodcis in", "a.rodcis in");

                // Only residents whose pobyt is neither 'T' nor 'Z' are joined on a.rc=b.rodcis,
                // and only taxpayers with a non-empty rcmanzel are kept.
                cSql += " and b.pobyt not in ('T','Z')";

                cSql += " and a.rc=b.rodcis";
                cSql += " and len(a.rcmanzel)>0";

                // This cursor comes from SQLSel, not from a SQLSelect on oSpojenie1 as in the
                // first routine.
                ocue = (SQLSelect)SQLSel(cSql);
                if (ocue == null)
                {
                    return false;
                }

                if (!((bool)ocue.EoF && (bool)ocue.BoF))
                {
                    while (!(bool)ocue.EoF)
                    {
                        cRc = AllTrim((string)ocue.FIELDGET(SymbolTable._e_rc));
                        nRodcis = (int)ocue.FIELDGET(SymbolTable._e_rodcis);
                        AAdd(a_e_rc, cRc);
                        AAdd(a_e_rodcis, nRodcis);

                        AAdd(a_tmst, ocue.FIELDGET(SymbolTable._tmst));
                        AAdd(a_rcmanzel, AllTrim((string)ocue.FIELDGET(SymbolTable._rcmanzel)));
                        AAdd(a_telefon, AllTrim((string)ocue.FIELDGET(SymbolTable._telefon)));
                        AAdd(a_fax, AllTrim((string)ocue.FIELDGET(SymbolTable._fax)));
                        AAdd(a_pozn, AllTrim((string)ocue.FIELDGET(SymbolTable._pozn)));

                        // evidpopl
                        AAdd(a_priezvisko, AllTrim((string)ocue.FIELDGET(SymbolTable._priezvisko)));
                        AAdd(a_meno, AllTrim((string)ocue.FIELDGET(SymbolTable._meno)));
                        AAdd(a_titul, AllTrim((string)ocue.FIELDGET(SymbolTable._titul)));

                        AAdd(a_ulica, AllTrim((string)ocue.FIELDGET(SymbolTable._ulica)));
                        AAdd(a_psc, ocue.FIELDGET(SymbolTable._psc));
                        AAdd(a_mesto, AllTrim((string)ocue.FIELDGET(SymbolTable._mesto)));
                        AAdd(a_obec, ocue.FIELDGET(SymbolTable._obec));
                        AAdd(a_statt, AllTrim((string)ocue.FIELDGET(SymbolTable._statt)));

                        AAdd(a_o_pobyt, AllTrim((string)ocue.FIELDGET(SymbolTable._o_pobyt)));

                        AAdd(a_o_priezvisko, AllTrim((string)ocue.FIELDGET(SymbolTable._o_priezvisko)));
                        AAdd(a_o_meno, AllTrim((string)ocue.FIELDGET(SymbolTable._o_meno)));
                        AAdd(a_o_titul, AllTrim((string)ocue.FIELDGET(SymbolTable._o_titul)));

                        AAdd(a_o_ulica, AllTrim((string)ocue.FIELDGET(SymbolTable._o_ulica)));
                        AAdd(a_o_mesto, AllTrim((string)ocue.FIELDGET(SymbolTable._o_mesto)));

                        // Spaces are removed from the postal code. An empty code becomes "0", so
                        // rightJustify later always receives text.
                        cTemp = StrTran(AllTrim((string)ocue.FIELDGET(SymbolTable._o_psc)), " ", "");
                        if (Empty(cTemp))
                        {
                            cTemp = "0";
                        }
                        AAdd(a_o_psc, cTemp);

                        // House numbers are numeric and stored as trimmed text, so a value of 0
                        // becomes "0". The address rules below test for exactly that.
                        AAdd(a_o_cislo_or, AllTrim(Str(ocue.FIELDGET(SymbolTable._o_cislo_or))));
                        AAdd(a_o_cislo_or1, AllTrim((string)ocue.FIELDGET(SymbolTable._o_cislo_or1)));

                        AAdd(a_o_cislo_sup, AllTrim(Str(ocue.FIELDGET(SymbolTable._o_cislo_sup))));
                        AAdd(a_o_dat_umrtia, AllTrim((string)ocue.FIELDGET(SymbolTable._o_dat_umrtia)));
                        AAdd(a_datum_prihlasenia, AllTrim((string)ocue.FIELDGET(SymbolTable._datum_prihlasenia)));

                        ocue.Skip();
                    }
                }
                ocue.Close();

                // The counter is 1-based to match Len, so every array access uses nPocFor - 1.
                for (int nPocFor = 1; nPocFor <= Len(a_e_rodcis); nPocFor++)
                {
                    string cUlica = (string)a_o_ulica[nPocFor - 1];

                    // The address is chosen in this order. A street without "mesto drarolia stred
                    // a" whose two numbers are both "0" keeps the street alone. "mliečany" or
                    // "čotfa" streets get only the sup number. "mesto drarolia stred a" keeps the
                    // street alone. All others get street sup/or plus or1; for example street
                    // "Hlavná", sup "12", or "3" and or1 "a" give "Hlavná 12/3a".
                    if (!Lower(cUlica).Contains("mesto drarolia stred a") && (string)a_o_cislo_or[nPocFor - 1] == "0" && (string)a_o_cislo_sup[nPocFor - 1] == "0")
                    {
                        cStaryS = AllTrim(cUlica);
                    }
                    else
                    {
                        if (Lower(cUlica).Contains("mliečany") || Lower(cUlica).Contains("čotfa"))
                        {
                            cStaryS = AllTrim(cUlica) + " " + (string)a_o_cislo_sup[nPocFor - 1];
                        }
                        else
                        {
                            if (Lower(cUlica).Contains("mesto drarolia stred a"))
                            {
                                cStaryS = AllTrim(cUlica);
                            }
                            else
                            {
                                cStaryS = AllTrim(cUlica + " " + (string)a_o_cislo_sup[nPocFor - 1] + "/" + (string)a_o_cislo_or[nPocFor - 1] + (string)a_o_cislo_or1[nPocFor - 1]);
                            }
                        }
                    }

                    // The report is built only when GEvidobyvTest is set. Each row produces an
                    // original line, a new line and a separator of 113 dashes. The 17 spaces on
                    // the new line match the 5-wide rodcis, one space and the 11-wide rc, so the
                    // names line up.
                    if (GEvidobyvTest)
                    {
                        cMsg += " Pôvodné: ";
                        cMsg += Str(a_e_rodcis[nPocFor - 1], 5, 0) + " " + rightJustify(a_e_rc[nPocFor - 1], 11);
                        cMsg += " " + AllTrim((string)a_priezvisko[nPocFor - 1] + " " + (string)a_meno[nPocFor - 1] + " " + (string)a_titul[nPocFor - 1]);
                        cMsg += "," + AllTrim((string)a_ulica[nPocFor - 1]);
                        cMsg += " " + Str(a_psc[nPocFor - 1], 6);
                        cMsg += " " + AllTrim((string)a_mesto[nPocFor - 1]);
                        cMsg += " Pobyt:" + AllTrim((string)a_rcmanzel[nPocFor - 1]) + "\r\n";

                        cMsg += "    Nové: ";
                        cMsg += Space(17);
                        cMsg += " " + AllTrim((string)a_o_priezvisko[nPocFor - 1] + " " + (string)a_o_meno[nPocFor - 1] + " " + (string)a_o_titul[nPocFor - 1]);
                        cMsg += "," + AllTrim(cStaryS);
                        cMsg += " " + rightJustify(a_o_psc[nPocFor - 1], 6);
                        cMsg += " " + AllTrim((string)a_o_mesto[nPocFor - 1]);
                        cMsg += " Pobyt:" + "\r\n";

                        cMsg += Replicate("-", 113) + "\r\n";
                    }

                    // Every fetched row has its rcmanzel cleared by rodcis, whether or not the
                    // report is built.
                    cSql = "update evidpopl set rcmanzel=''";
                    cSql += " where rodcis=" + AllTrim(Str(a_e_rodcis[nPocFor - 1]));

                    // A failed statement triggers Rollback and ends the routine. Rows handled
                    // earlier were already committed, because Commit runs after each row.
                    if (!(bool)Send(oShellOkno, "StmtExec", cSql))
                    {
                        Send(oShellOkno, "Rollback");
                        return false;
                    }

                    ocue.Close();
                    Send(oShellOkno, "Commit");
                }

                return true;
            }
            finally
            {
                // Because this sits in finally, cMsg is stored into g[0] on every exit path,
                // including the early false returns.
                if (nParams >= 1)
                {
                    g[0] = cMsg;
                }
            }
        }
    }
}
