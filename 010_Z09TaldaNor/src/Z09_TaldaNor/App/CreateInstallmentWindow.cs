/*
 * Fills one column of the table behind the window with an expression in a single SQL UPDATE, and
 * runs search, filter and column-sum commands against the same server. Each command reads the
 * field to act on from the current view: the browser's current column, or the focused form field
 * held in the global pFokusMenoDBFPrem. The owner window supplies the WHERE clause through
 * ZistiWhere, and for updates it also runs the statement through StmtExec, Commit and Rollback.
 * After an update or a successful filter, the code can close this window and open a new one
 * through F_OpenPoplatokOkno, passing the browse/form state captured on entry.
 */
using System;
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword

public partial class CreateInstallmentWindow : DataWindow
{
    /// <summary>
    /// Builds "UPDATE &lt;table&gt; set &lt;field&gt;=&lt;value&gt; [where &lt;filter&gt;]" from
    /// the field found by ZistiMenoPola and the condition in the global PodmVypln set by the
    /// VyplnOkno dialog. It runs the statement through the owner and commits on success or rolls
    /// back on failure. It refuses the table named by G_DBUHRADY and the RODCIS, PRIEZVISKO, KS and
    /// POCET fields, and asks for confirmation before overwriting P_DAN.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Vyplň(params __Usual[] x)
	{
        System.String VypFieldMeno = "";
        VO.TextBox oOtazka;
        System.String PsSqlString2 = "";
        // These values are captured before EndWindow runs further down, because the reopen logic
        // needs them afterwards.
        __Usual vykaz = (__Symbol)CurrentView == ControlSymbols._browseview;
        System.String PsSqlString1 = "";
        __Usual PsSqlFilter = IVarGet(__Usual.ToObject(Server), "SQLString");
        System.String PsSqlWhere = "";
        String TextHlaciek;

        // The caption is saved now because JePomocna checks it after the update, when the window
        // may be ending.
        TextHlaciek = Caption;

        __Usual VypTyp;
        VyplnOkno oVyplnOkno;
        System.Boolean PlVykonane;

        // The global is reset before the dialog opens, so only a value other than "END" left by
        // the dialog lets the method continue.
        Global.Functions.VyplnBUTTON = "END";
        VypFieldMeno = (System.String)UtilityFunctions.Functions.ZistiMenoPola((XSharp.__Usual)(this));
        if (__StringEquals(Upper((System.String)IVarGet(__Usual.ToObject(Server), "Name")), Upper(Global.Functions.G_DBUHRADY)))
        {
            UtilityFunctions.Functions.OZT((XSharp.__Usual)(VypFieldMeno), (XSharp.__Usual)("Tabuľku " + IVarGet(__Usual.ToObject(Server), "Name") + " nie je možné meniť príkazom Vyplň"));
            return __Usual._NIL;
        }
        if (VypFieldMeno == "RODCIS" || VypFieldMeno == "PRIEZVISKO" || VypFieldMeno == "KS" || VypFieldMeno == "POCET")
        {
            UtilityFunctions.Functions.OZT((XSharp.__Usual)(VypFieldMeno), (XSharp.__Usual)("Položku nie je možné meniť príkazom Vyplň"));
            return __Usual._NIL;
        }
        if (VypFieldMeno == "P_DAN")
        {
            if (!UtilityFunctions.Functions.OznamOtazka((XSharp.__Usual)(VypFieldMeno), (XSharp.__Usual)("Položka obsahuje vypočítanú daň, chceš ju naozaj vyplniť zadaným výrazom?")))
            {
                return __Usual._NIL;
            }
        }
        // The field's type code is fetched here; "C" later decides whether the value is quoted.
        VypTyp = Send(Server, "FIELDInfo", (XSharp.__Usual)(2), (XSharp.__Usual)(VypFieldMeno));
        oVyplnOkno = new VyplnOkno(Global.Functions.oShellOkno);
        Send(oVyplnOkno, "SetText", (XSharp.__Usual)(VypFieldMeno));
        Send(oVyplnOkno, "show");

        if (Global.Functions.VyplnBUTTON == "END")
        {
            return __Usual._NIL;
        }

        // urci podmienku pre vypln
        if (Left(Global.Functions.PodmVypln, 1) == "&")
        {
            PsSqlString1 = (System.String)Evaluate(SubStr(Global.Functions.PodmVypln, 2));
        }
        else
        {
            if (Left(Global.Functions.PodmVypln, 1) == "(")
            {
                PsSqlString1 = SubStr(Global.Functions.PodmVypln, 2, At(")", Global.Functions.PodmVypln) - 2);
            }
            else
            {
                PsSqlString1 = Global.Functions.PodmVypln;
            }

        }

        // The literal "Euro" condition skips the expression path and asks to confirm rounding mode
        // and decimal places instead.
        if (__StringEquals(Global.Functions.PodmVypln, "Euro"))
        {
            oOtazka = new VO.TextBox(Global.Functions.oShellOkno, "Prepočet pola " + VypFieldMeno + " na Euro", "Zaokrúhlenie:" + IVarGet(oVyplnOkno, "E_Zaokruhlenie") + " Počet miest:" + AllTrim(Str(IVarGet(oVyplnOkno, "E_PocetMiest"))) + " - Pokračovať ?");

        }
        else
        {
            oOtazka = new VO.TextBox(Global.Functions.oShellOkno, "Vyplnenie poľa výrazom " + PsSqlString1, "Pokračovať ?");

        }

        IVarPut(oOtazka, "Type", 36);

        // The update goes ahead only when the confirmation box returns 6.
        if (Send(oOtazka, "show") != 6)
        {
            return __Usual._NIL;
        }

        PsSqlString2 = "UPDATE " + (System.String)IVarGet(__Usual.ToObject(Server), "NAME") + " set ";
        PsSqlString2 += VypFieldMeno;
        PsSqlString2 += "=";

        if (__StringEquals(Global.Functions.PodmVypln, "Euro"))
        {
            // "M" uses SQL round; "D" truncates through convert(int, x*10^n)/10^n; "H" rounds up
            // with ceiling. D and H only handle 2, 3 or 4 places. For a field value of 100 with 2
            // places, 100/30.126 is about 3.3194, so M gives 3.32, D gives 3.31 and H gives 3.32.
            if (IVarGet(oVyplnOkno, "E_Zaokruhlenie") == "M")
            {
                PsSqlString2 = PsSqlString2 + "round(" + VypFieldMeno + "/30.126," + AllTrim(Str(IVarGet(oVyplnOkno, "E_PocetMiest"))) + ")";
            }
            else
            {
                if (IVarGet(oVyplnOkno, "E_Zaokruhlenie") == "D")
                {
                    if (IVarGet(oVyplnOkno, "E_PocetMiest") == 2)
                    {
                        PsSqlString2 = PsSqlString2 + "convert(int,(" + VypFieldMeno + "/30.126)*100)/100.00";
                    }
                    else
                    {
                        if (IVarGet(oVyplnOkno, "E_PocetMiest") == 3)
                        {
                            PsSqlString2 = PsSqlString2 + "convert(int,(" + VypFieldMeno + "/30.126)*1000)/1000.00";
                        }
                        else
                        {
                            if (IVarGet(oVyplnOkno, "E_PocetMiest") == 4)
                            {
                                PsSqlString2 = PsSqlString2 + "convert(int,(" + VypFieldMeno + "/30.126)*10000)/10000.00";
                            }

                        }
                    }

                }
                else
                {
                    if (IVarGet(oVyplnOkno, "E_Zaokruhlenie") == "H")
                    {
                        if (IVarGet(oVyplnOkno, "E_PocetMiest") == 2)
                        {
                            PsSqlString2 = PsSqlString2 + "convert(int,ceiling((" + VypFieldMeno + "/30.126)*100))/100.00";
                        }
                        else
                        {
                            if (IVarGet(oVyplnOkno, "E_PocetMiest") == 3)
                            {
                                PsSqlString2 = PsSqlString2 + "convert(int,ceiling((" + VypFieldMeno + "/30.126)*1000))/1000.00";
                            }
                            else
                            {
                                if (IVarGet(oVyplnOkno, "E_PocetMiest") == 4)
                                {
                                    PsSqlString2 = PsSqlString2 + "convert(int,ceiling((" + VypFieldMeno + "/30.126)*10000))/10000.00";
                                }
                            }
                        }
                    }

                }

            }
        }
        else
        {
            // Character fields are wrapped in single quotes and embedded quotes are doubled, so
            // O'Neil becomes 'O''Neil'. A null condition becomes an empty string. Other types
            // insert the condition text as raw SQL.
            if (VypTyp == "C")
            {
                PsSqlString2 += "'";
            }

            PsSqlString2 = PsSqlString2 + (VypTyp == "C" ? (PsSqlString1 ?? "").Replace("'", "''") : PsSqlString1);
            if (VypTyp == "C")
            {
                PsSqlString2 += "'";
            }

        }

        PsSqlString2 += " ";
        // -- pridaj filter z browsea ak je potrebne
        PsSqlWhere = (System.String)Send(this.Owner, "ZistiWhere", PsSqlFilter);
        if (Len(PsSqlWhere) != 0)
        {
            PsSqlString2 = PsSqlString2 + "where " + PsSqlWhere;
        }

        Global.Functions.oInfoOkno.info("Vyplň:" + VypFieldMeno, "[" + PsSqlString1 + "]");
        PlVykonane = (System.Boolean)Send(this.Owner, "StmtExec", PsSqlString2, (XSharp.__Usual)(false));
        Global.Functions.oInfoOkno.Hide();
        // On failure the statement text is shown to the user before rollback, so the faulty
        // expression can be seen.
        if (!PlVykonane)
        {
            WarningMessage("Chybný výraz", PsSqlString2);
            Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        Send(this.Owner, "Commit");
        Global.Functions.oInfoOkno.Hide();

        // When JePomocna returns something non-empty for the saved caption, the owner reopens this
        // window at the current RODCIS value and the rest is skipped.
        if (!Empty(UtilityFunctions.Functions.JePomocna((XSharp.__Usual)(TextHlaciek))))
        {
            Send(this.Owner, "ReopenOkno", (XSharp.__Usual)(this), IVarGet(__Usual.ToObject(Server), "RODCIS"));
            return __Usual._NIL;
        }
        this.EndWindow(true);
        // A new window is opened only when the shell reports no object named by the lowercased
        // first entry of G_FORMAT.
        if (Send(Global.Functions.oShellOkno, "JeObjekt", Lower((System.String)Global.Functions.G_FORMAT[0])))
        {
            return __Usual._NIL;
        }
        Z09_TaldaNor.Functions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, vykaz);
        return __Usual._NIL;
    }

    /// <summary>
    /// Search runs only when a searchable field is chosen. In form view, a focus on one of the four
    /// listed pseudo-fields, or on any name starting with "SINGLE_", is rejected with a message.
    /// Browse view is never checked. The browser gets focus before _Hladaj runs against this window
    /// and its server.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Hľadaj(params __Usual[] x)
	{
		__Usual vykaz = (__Symbol)CurrentView == ControlSymbols._browseview;

		__Array PsPole = new __Array(new __Usual[] {
			"RODCISHLADAJ",
			"PRIEZVHLADAJ",
			"RCHLADAJ",
			"ZOZNAM"
			});


		if (!vykaz)
		{
			if ((AScanExact(PsPole, Upper(Global.Functions.pFokusMenoDBFPrem)) > 0) || (Upper(Left(Global.Functions.pFokusMenoDBFPrem, 7)) == "SINGLE_"))
			{

				UtilityFunctions.Functions.OZT((XSharp.__Usual)("Nenastavená vyhľadávacia položka"), (XSharp.__Usual)("Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!"));
				return __Usual._NIL;
			}
		}
		Send(Browser, "SetFocus");

		UtilityFunctions.Functions._Hladaj((XSharp.__Usual)(this), (XSharp.__Usual)(Server));
		return (XSharp.__Usual)this;
	}

	/// <summary>
	/// Uses the same field check as _Hľadaj, but an invalid focus does not stop the command: it
	/// sets PlAutomaticky, which is passed to _Filter. When _Filter returns true, any open
	/// oVymerOkno is ended and its global cleared before a new window opens. InfoDokladyListview
	/// runs for G_RODCIS whatever the filter result.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual _Filter(params __Usual[] x)
	{
		__Usual vykaz = (__Symbol)CurrentView == ControlSymbols._browseview;

		__Array PsPole = new __Array(new __Usual[] {
			"RODCISHLADAJ",
			"PRIEZVHLADAJ",
			"RCHLADAJ",
			"ZOZNAM"
			});

		Boolean PlAutomaticky = false;

		if (!vykaz)
		{
			if ((AScanExact(PsPole, Upper(Global.Functions.pFokusMenoDBFPrem)) > 0) || (Upper(Left(Global.Functions.pFokusMenoDBFPrem, 7)) == "SINGLE_"))
			{
				UtilityFunctions.Functions.OZT((XSharp.__Usual)("Nenastavená filtrovacia položka"), (XSharp.__Usual)("Nastav kurzor na položku, podľa ktorej chceš filtrovať!"));
				PlAutomaticky = true;
			}
		}
		Send(Browser, "SetFocus");

		if (UtilityFunctions.Functions._Filter((XSharp.__Usual)(this.Caption), __Usual._NIL, (XSharp.__Usual)(PlAutomaticky), (XSharp.__Usual)(this)))
		{

			if (Global.Functions.oVymerOkno != null)
			{

				Send(Global.Functions.oVymerOkno, "EndWindow", (XSharp.__Usual)(true));
				Global.Functions.oVymerOkno = null;
			}


			Z09_TaldaNor.Functions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, vykaz);
		}

		UtilityFunctions.Functions.InfoDokladyListview((XSharp.__Usual)(Global.Functions.G_RODCIS));

		return __Usual._NIL;
    }

    /// <summary>
    /// Totals the chosen numeric column and shows it in SumaDlg, then calls StavRiadok and returns
    /// this window. The column is the browser's current column in browse view or the focused field
    /// in form view. In any other view PodmSuma stays empty.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Suma(params __Usual[] x)
    {
        __Usual PoplatkovaSuma = 0;
        SQLSelect PoplSuma;
        SumaDlg zoznam;
        System.String SqlString1 = "";
        System.String SqlString2 = "";

        Global.Functions.PodmSuma = "";

        int zznam=0;
        if ((__Symbol)CurrentView == ControlSymbols._browseview)
        {
            Global.Functions.PodmSuma = (System.String)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "CurrentColumn")), "Name");
        }
        else if ((__Symbol)CurrentView == ControlSymbols._formview)
        {
            Global.Functions.PodmSuma = Global.Functions.pFokusMenoDBFPrem;
        }


        __Usual PsFieldName = Global.Functions.PodmSuma;

        // Only fields whose type code is "N" can be summed. Any other type stops with a warning.
        if (Send(Server, "FIELDInfo", (XSharp.__Usual)(2), (XSharp.__Usual)(Global.Functions.PodmSuma)) != "N")
        {
            UtilityFunctions.Functions.OZT((XSharp.__Usual)("Upozornenie"), (XSharp.__Usual)("Nenumerické pole"));
            return __Usual._NIL;
        }
        else
        {

            // The SQL alias PoplSuma becomes the column name read back from the SQLSelect. The
            // query uses the same WHERE clause as the browse filter.
            SqlString2 = (System.String)("select PoplSuma = SUM(" + PsFieldName + ") from ");
            SqlString2 = SqlString2 + (System.String)IVarGet(__Usual.ToObject(Server), "NAME");
            SqlString1 = (System.String)Send(this.Owner, "ZistiWhere", IVarGet(__Usual.ToObject(Server), "SQLString"));

            if (Len(SqlString1) != 0)
            {
                SqlString2 += " where " + SqlString1;
            }

            Send(Global.Functions.oHodinyOkno, "info", "Suma", PsFieldName);

            PoplSuma = new SQLSelect(SqlString2, Global.Functions.oSpojenie1);
            Send(PoplSuma, "execute");
            Send(Global.Functions.oHodinyOkno, "hide");

            // When ShowSelError_xide returns true, the SQL total is used; a NIL result, as SUM
            // gives over no rows, leaves the total at 0. Otherwise the server's records are summed
            // one by one from the top. The record number is saved first and restored afterwards,
            // and notifications stay suspended during the walk so the view does not refresh on
            // every skip.
            if (UtilityFunctions.Functions.ShowSelError_xide(false, false, PoplSuma))
            {
                if (IVarGet(PoplSuma, "PoplSuma") != __Usual._NIL)
                {
                    PoplatkovaSuma = IVarGet(PoplSuma, "PoplSuma");
                }
            }
            else
            {
                zznam = (int)IVarGet(__Usual.ToObject(Server), "REcNO");
                Send(Server, "gotop");
                Send(Server, "SuspendNotification");

                for (; !IVarGet(__Usual.ToObject(Server), "EOF"); Send(Server, "skip"))
                {
                    PoplatkovaSuma = PoplatkovaSuma + Send(Server, "GetData", PsFieldName);
                }


                Send(Server, "goto", zznam);
                Send(Server, "ResetNotification");

            }

            // The select is closed on both paths, including after the record-by-record fallback.
            Send(PoplSuma, "close");
            PoplSuma = null;



            zoznam = new SumaDlg((XSharp.__Usual)(this));
            Send(zoznam, "SetText", PoplatkovaSuma);
            Send(zoznam, "show");

            StavRiadok();
            return this;
        }
    }
}
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
