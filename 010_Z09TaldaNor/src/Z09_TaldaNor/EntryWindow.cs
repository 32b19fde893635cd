/*
 * Adds record handlers to a data-entry window. Rôzne_Nová_veta asks the owner for a filter, takes
 * the highest rodcis1 under it and inserts a copy numbered one higher. It then commits or rolls
 * back through the owner and opens an editing window through Rôzne_Oprava. ShowHideZanik toggles a
 * group of controls by a checkbox.
 */
using XSharp;
using RT = XSharp.RT.Functions;
using G = Global.Functions;
using U = Utilities.Functions;

#pragma warning disable 1591

public partial class EntryWindow : VO.DataWindow
{
    public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
    {
        string cCislo = "";
        string cPopis = "";
        __Usual cSqlWhere;
        VO.SQLSelect oSQLSelect;
        int nPocetViet;

        // The owner builds the filter from the server's current SQL string, so MAX covers only the
        // current selection.
        cSqlWhere = RT.Send(this.Owner, "ZistiWhere", RT.IVarGet(__Usual.ToObject(Server), "SQLString"));

        cPopis = (string)oDCComboPopis.Value;

        #region Vyhladat MAX(Rodcis1) v tabulke vjazdy
        oSQLSelect = new VO.SQLSelect("select POcetViet=Max(rodcis1) from " + G.G_FORMAT[0] + " where " + cSqlWhere, new __Usual((object)G.oSpojenie1));
        oSQLSelect.Execute();
        #endregion
        // When ShowSelError_xide reports failure, the query error is shown and nothing is
        // inserted.
        if (!(bool)U.ShowSelError_xide(false, false, new __Usual((object)oSQLSelect)))
        {
            U.OZT("Chyba pri hľadaní max.rodcis1", cSqlWhere);
            return __Usual._NIL;
        }
        else
        {
            // The new number is the maximum plus one; for example, a maximum of 41 gives 42.
            nPocetViet = (int)(oSQLSelect.FIELDGET(ControlSymbols._pocetviet) + 1);
            oSQLSelect.Close();
            RT.Send(new __Usual((object)G.oHodinyOkno), "Info", G.G_FORMAT[0], "Nová veta");

            RT.Send(this.Owner, "ZistiIdentUdaje", RT.IVarGet(__Usual.ToObject(Server), "ks"));
            cCislo = (string)this.InsVjazdKopia(nPocetViet);
            // An empty string from InsVjazdKopia means the insert failed, so the owner's
            // transaction is rolled back. A non-empty number is committed and passed on.
            if (RT.Len(cCislo) == 0)
            {
                RT.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            else
            {
                RT.Send(this.Owner, "Commit");
                U.SP4_ReOpenPoplatokOkno(__Usual._NIL, cCislo, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual((object)this));
                if (G.GVjazd5)
                {
                    // Only this exact combo text sets GBolaKopia5 and hides G.oHodinyOkno at this
                    // point; any other text sets GBolaKopia.
                    if (cPopis == "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov")
                    {
                        G.GBolaKopia5 = true;
                        RT.Send(new __Usual((object)G.oHodinyOkno), "Hide");
                    }
                    else
                    {
                        G.GBolaKopia = true;
                    }
                }
                this.Rôzne_Oprava();
                RT.Send(new __Usual((object)G.oHodinyOkno), "Hide");
            }
        }

        return __Usual._NIL;
    }

    public virtual __Usual Rôzne_Oprava(params __Usual[] x)
    {
        object oWin;

        // The server is empty only when BOF and EOF are both true, so no window opens.
        if ((bool)RT.IVarGet(__Usual.ToObject(Server), "BOF") && (bool)RT.IVarGet(__Usual.ToObject(Server), "EOF"))
        {
            U.OZT("Oznam", "Prázdny výber");
            return __Usual._NIL;
        }

        // This window is passed to the new EntryWindow, and StavRiadok also receives it after
        // Show.
        oWin = new EntryWindow(this.Owner, __Usual._NIL, __Usual._NIL, new __Usual((object)this));
        RT.IVarPut(oWin, "Size", new __Usual((object)G.G_POPL_SIZE));
        RT.IVarPut(oWin, "Origin", new __Usual((object)new VO.Point(1, 1)));
        RT.Send(new __Usual(oWin), "EnableVjazd");
        RT.Send(new __Usual(oWin), "Show");
        RT.Send(new __Usual(oWin), "StavRiadok", new __Usual((object)this));
        RT.Send(new __Usual(oWin), "EnableSystemMenu", false);
        RT.Send(new __Usual(oWin), "EnableMinBox", false);

        return __Usual._NIL;
    }

    public virtual __Usual ShowHideZanik(params __Usual[] x)
    {
        // All six controls follow the checkbox together.
        if ((bool)oDCchkZanik.Value)
        {
            oDCPoplatokPredZanikom.Show();
            oDCtxtPoplatokPredZanikom.Show();
            oDCdatumDoPredZanikom.Show();
            oDCtxtDatumDoPredZanikom.Show();
            oDCdatumOznameniaZaniku.Show();
            oDCtxtDatumOznameniaZaniku.Show();
        }
        else
        {
            oDCPoplatokPredZanikom.Hide();
            oDCtxtPoplatokPredZanikom.Hide();
            oDCdatumDoPredZanikom.Hide();
            oDCtxtDatumDoPredZanikom.Hide();
            oDCdatumOznameniaZaniku.Hide();
            oDCtxtDatumOznameniaZaniku.Hide();
        }
        return __Usual._NIL;
    }
}
