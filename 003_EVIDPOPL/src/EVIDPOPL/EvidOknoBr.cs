/*
 * Part of a data window that exposes record fields as virtual properties, each reading and writing
 * through FIELDGET/FIELDPUT with a FieldSymbols entry. Two refresh methods check the read-only
 * flags and read a positive key from the oDCRODCIS control. They switch triggering off, send
 * refresh messages by name to the shell window object, switch triggering back on and reapply
 * rights. Another method hides a fixed group of tax, installment and payment controls. DoplnColumn
 * sets up a browser column, adds and opens it in oDCbBrowserDoklady, and writes the incremented
 * position back into its first argument.
 */
#pragma warning disable 1591

using System.Drawing;
using XSharp;


public partial class EvidOknoBr : VO.DataWindow
{
	/// <summary>
	/// Every field property follows this pattern: the getter returns FIELDGET for its symbol and
	/// the setter passes the value to FIELDPUT, so values stay __Usual and get no conversion here.
	/// </summary>
	public virtual __Usual single_spl12
	{
		get { return FIELDGET(FieldSymbols._single_spl12); }
		set { FIELDPUT(FieldSymbols._single_spl12, value); }
	}

	public virtual __Usual single_spl12zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl12zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl12zvysok, value); }
	}

	public virtual __Usual single_spl1zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl1zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl1zvysok, value); }
	}

	public virtual __Usual single_spl2
	{
		get { return FIELDGET(FieldSymbols._single_spl2); }
		set { FIELDPUT(FieldSymbols._single_spl2, value); }
	}

	public virtual __Usual single_spl2zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl2zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl2zvysok, value); }
	}

	public virtual __Usual single_spl3
	{
		get { return FIELDGET(FieldSymbols._single_spl3); }
		set { FIELDPUT(FieldSymbols._single_spl3, value); }
	}

	public virtual __Usual single_spl3zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl3zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl3zvysok, value); }
	}

	public virtual __Usual single_spl4
	{
		get { return FIELDGET(FieldSymbols._single_spl4); }
		set { FIELDPUT(FieldSymbols._single_spl4, value); }
	}

	public virtual __Usual single_spl4zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl4zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl4zvysok, value); }
	}

	public virtual __Usual single_spl5
	{
		get { return FIELDGET(FieldSymbols._single_spl5); }
		set { FIELDPUT(FieldSymbols._single_spl5, value); }
	}

	public virtual __Usual single_spl5zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl5zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl5zvysok, value); }
	}

	public virtual __Usual single_spl6
	{
		get { return FIELDGET(FieldSymbols._single_spl6); }
		set { FIELDPUT(FieldSymbols._single_spl6, value); }
	}

	public virtual __Usual single_spl6zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl6zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl6zvysok, value); }
	}

	public virtual __Usual single_spl7
	{
		get { return FIELDGET(FieldSymbols._single_spl7); }
		set { FIELDPUT(FieldSymbols._single_spl7, value); }
	}

	public virtual __Usual single_spl7zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl7zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl7zvysok, value); }
	}

	public virtual __Usual single_spl8
	{
		get { return FIELDGET(FieldSymbols._single_spl8); }
		set { FIELDPUT(FieldSymbols._single_spl8, value); }
	}

	public virtual __Usual single_spl8zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl8zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl8zvysok, value); }
	}

	public virtual __Usual single_spl9
	{
		get { return FIELDGET(FieldSymbols._single_spl9); }
		set { FIELDPUT(FieldSymbols._single_spl9, value); }
	}

	public virtual __Usual single_spl9zvysok
	{
		get { return FIELDGET(FieldSymbols._single_spl9zvysok); }
		set { FIELDPUT(FieldSymbols._single_spl9zvysok, value); }
	}

	public virtual __Usual single_uhrady
	{
		get { return FIELDGET(FieldSymbols._single_uhrady); }
		set { FIELDPUT(FieldSymbols._single_uhrady, value); }
	}

	public virtual __Usual single_urok
	{
		get { return FIELDGET(FieldSymbols._single_urok); }
		set { FIELDPUT(FieldSymbols._single_urok, value); }
	}

	public virtual __Usual single_urokzvysok
	{
		get { return FIELDGET(FieldSymbols._single_urokzvysok); }
		set { FIELDPUT(FieldSymbols._single_urokzvysok, value); }
	}

	/// <summary>
	/// The property name differs from its field symbol: it reads and writes the field at
	/// FieldSymbols._sta, so a search by field name has to use the symbol.
	/// </summary>
	public virtual __Usual BuildingCategory
	{
		get { return FIELDGET(FieldSymbols._sta); }
		set { FIELDPUT(FieldSymbols._sta, value); }
	}

	public virtual __Usual STATT
	{
		get { return FIELDGET(FieldSymbols._statt); }
		set { FIELDPUT(FieldSymbols._statt, value); }
	}

	public virtual __Usual TELEFON
	{
		get { return FIELDGET(FieldSymbols._telefon); }
		set { FIELDPUT(FieldSymbols._telefon, value); }
	}

	public virtual __Usual TITUL
	{
		get { return FIELDGET(FieldSymbols._titul); }
		set { FIELDPUT(FieldSymbols._titul, value); }
	}

	public virtual __Usual ULICA
	{
		get { return FIELDGET(FieldSymbols._ulica); }
		set { FIELDPUT(FieldSymbols._ulica, value); }
	}

	/// <summary>
	/// As with BuildingCategory, this name maps to a differently named symbol, FieldSymbols._uni.
	/// </summary>
	public virtual __Usual UniversalCategory
	{
		get { return FIELDGET(FieldSymbols._uni); }
		set { FIELDPUT(FieldSymbols._uni, value); }
	}

	public virtual __Usual RCMANZEL
	{
		get { return FIELDGET(FieldSymbols._rcmanzel); }
		set { FIELDPUT(FieldSymbols._rcmanzel, value); }
	}

	/// <summary>
	/// When G_IbaCitanie is set and GParovaniePreIbaCitanie is not, only the rights are reapplied.
	/// Otherwise a key that is NIL or not above zero returns at once, with no shell messages,
	/// trigger change or rights update. A valid key drives the full refresh.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual AktualizujNastavPrav(params __Usual[] args)
	{
		int nMoje;

		if (Global.Functions.G_IbaCitanie)
		{
			if (!Global.Functions.GParovaniePreIbaCitanie)
			{
				NastavPrav(true);
				return __Usual._NIL;
			}
		}

		if (__Usual.__InexactNotEquals(oDCRODCIS.Value, __Usual._NIL) && oDCRODCIS.Value > 0)
		{
			nMoje = (int)oDCRODCIS.Value;
		}
		else
		{
			return __Usual._NIL;
		}

		// Triggering stays off for all of the shell sends below. No try/finally wraps them, so if
		// a send throws, SetTrigger(true) and NastavPrav are not reached.
		AssessmentUtils.Functions.SetTrigger(false);

		if (Global.Functions.G_DANZNEHN)
		{
			// Send resolves the method by name at runtime. The key goes as text: Str(42) gives a
			// padded string, and AllTrim reduces it to "42". G_DANZNEHN picks which of the two
			// messages gets it.
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "AktPocetSplatok", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nMoje)));
		}
		else
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "AktualizujSplatky", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nMoje)));
		}

		// Unlike the messages above, AktualizujVsetko receives the key as a number, with the fixed
		// flags true and false.
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "AktualizujVsetko", nMoje, true, false);

		AssessmentUtils.Functions.SetTrigger(true);

		NastavPrav(true);

		return __Usual._NIL;
	}

	/// <summary>
	/// Follows the same steps as AktualizujNastavPrav, but applies rights through NastavPravDzN2013
	/// and writes MONITOR entries. The closing entry is written only on the full path; the early
	/// returns log just the opening line.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual AktualizujNastavPrav2013(params __Usual[] args)
	{
		int nMoje;
		AssessmentUtils.Functions.MONITOR("**************AktualizujNastavPrav2013");

		if (Global.Functions.G_IbaCitanie)
		{
			if (!Global.Functions.GParovaniePreIbaCitanie)
			{
				NastavPravDzN2013(true);
				return __Usual._NIL;
			}
		}

		if (__Usual.__InexactNotEquals(oDCRODCIS.Value, __Usual._NIL) && oDCRODCIS.Value > 0)
		{
			nMoje = (int)oDCRODCIS.Value;
		}
		else
		{
			return __Usual._NIL;
		}

		AssessmentUtils.Functions.SetTrigger(false);

		if (Global.Functions.G_DANZNEHN)
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "AktPocetSplatok", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nMoje)));
		}
		else
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "AktualizujSplatky", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nMoje)));
		}

		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "AktualizujVsetko", nMoje, true, false);

		AssessmentUtils.Functions.SetTrigger(true);

		NastavPravDzN2013(true);

		AssessmentUtils.Functions.MONITOR("################ koniec AktualizujNastavPrav");

		return __Usual._NIL;
	}

	/// <summary>
	/// Only hides controls and returns the window itself. None of the code shown here makes these
	/// controls visible again.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual BlokuPrepocetEvidOknoBrHide(params __Usual[] args)
	{
		LabelTax.Hide();
		oDCsingle_dan.Hide();
		oDCsingle_danzvysok.Hide();
		LabelInstallment1.Hide();
		oDCsingle_spl1.Hide();
		oDCsingle_spl1zvysok.Hide();
		LabelInstallment2.Hide();
		oDCsingle_spl2.Hide();
		oDCsingle_spl2zvysok.Hide();

		LabelPayments.Hide();
		LabelPayments1.Hide();
		oDCtd_saldo.Hide();
		oDCsingle_predpis.Hide();
		oDCsingle_uhrady.Hide();
		oDCsingle_saldo.Hide();

		return this;
	}

	/// <summary>
	/// Arguments are positional: position, caption, value type, width, the column object and up to
	/// four color conditions.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pporcis", "pCaption", "pTyp", "pdlzka", "pColumn", "pColor1", "pColor2", "pcolor3", "pcolor4" })]
	public virtual __Usual DoplnColumn(params __Usual[] args)
	{
		// A null or short args array is tolerated, because every missing argument becomes NIL.
		int nArgs = args == null ? 0 : args.Length;
		__Usual pporcis = nArgs > 0 ? args[0] : __Usual._NIL;
		__Usual pCaption = nArgs > 1 ? args[1] : __Usual._NIL;
		__Usual pTyp = nArgs > 2 ? args[2] : __Usual._NIL;
		__Usual pdlzka = nArgs > 3 ? args[3] : __Usual._NIL;
		__Usual pColumn = nArgs > 4 ? args[4] : __Usual._NIL;
		__Usual pColor1 = nArgs > 5 ? args[5] : __Usual._NIL;
		__Usual pColor2 = nArgs > 6 ? args[6] : __Usual._NIL;
		__Usual pcolor3 = nArgs > 7 ? args[7] : __Usual._NIL;
		__Usual pcolor4 = nArgs > 8 ? args[8] : __Usual._NIL;

		try
		{
			// The column's background uses only the first brush, which is built from color index
			// 7.
			VO.Brush[] aBrushArray = new VO.Brush[2];
			aBrushArray[0] = new VO.Brush(new VO.Color(7));
			aBrushArray[1] = new VO.Brush(new VO.Color(255, 0, 0));

			// The position is incremented before use: a caller passing 3 gets the column opened at
			// 4, and 4 is stored back into args[0].
			pporcis += 1;

			object oColumn = __Usual.ToObject(pColumn);

			XSharp.RT.Functions.IVarPut(oColumn, "caption", pCaption);

			// A NIL type defaults the column's ValType to "C".
			if (__Usual.__InexactEquals(pTyp, __Usual._NIL))
			{
				XSharp.RT.Functions.IVarPut(oColumn, "ValType", "C");
			}
			else
			{
				XSharp.RT.Functions.IVarPut(oColumn, "ValType", pTyp);
			}

			XSharp.RT.Functions.IVarPut(oColumn, "Width", pdlzka);
			XSharp.RT.Functions.IVarPut(oColumn, "Background", aBrushArray[0]);

			// Only non-NIL conditions are added to ColorCondition, and they are added in the order
			// pcolor4, pColor1, pColor2, pcolor3, not in parameter order.
			if (__Usual.__InexactNotEquals(pcolor4, __Usual._NIL))
			{
				XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(oColumn, "ColorCondition"), "Add", pcolor4);
			}

			if (__Usual.__InexactNotEquals(pColor1, __Usual._NIL))
			{
				XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(oColumn, "ColorCondition"), "Add", pColor1);
			}

			if (__Usual.__InexactNotEquals(pColor2, __Usual._NIL))
			{
				XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(oColumn, "ColorCondition"), "Add", pColor2);
			}

			if (__Usual.__InexactNotEquals(pcolor3, __Usual._NIL))
			{
				XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(oColumn, "ColorCondition"), "Add", pcolor3);
			}

			XSharp.RT.Functions.IVarPut(oColumn, "Font", oFont);

			// The column has to be added before OpenColumn places it at the incremented position.
			oDCbBrowserDoklady.AddColumn(oColumn);
			oDCbBrowserDoklady.OpenColumn(pColumn, pporcis);

			return this;
		}
		finally
		{
			// Because this runs in finally, the incremented position is stored into args[0] even
			// when a later step throws. The store is skipped when no arguments were passed.
			if (nArgs > 0)
			{
				args[0] = pporcis;
			}
		}
	}
}
