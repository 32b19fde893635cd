/*
 * Provides the dialog for adding or editing one row of a parameter table for the current year.
 * PostInit copies the fourth init argument into Caption and then calls NaplnOkno. NaplnOkno fills
 * the controls either from the selected list-view row or with the codes that have no row yet.
 * Caption text picks both the mode (edit or new) and, through ZistiTabulku, the target table.
 * btnOk validates the input, writes it through UpdateOkno or InsCiselnik, refreshes the main
 * window's list, closes the dialog and reprocesses the parameters.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Util = Utilities.Functions;
using G = Global.Functions;
using Param = Parametre.Functions;

public partial class ParamSamoDlg : DataDialog
{
	protected ComboBox oDCkod;
	protected SingleLineEdit oDChodnota;
	protected SingleLineEdit oDCpopis;
	protected PushButton oCCbtnOK;
	protected PushButton oCCbtnOpustit;
	protected FixedText oDCtxt_kod;
	protected FixedText oDCtxt_popis1;
	protected FixedText oDCtxt_hodnota;
	protected SingleLineEdit oDCID;
	/// <summary>
	/// Allowed-parameter rows: code at [0], description at [1], allowed values at [2]. Only
	/// NaplnOkno's new-record branch fills this field, and ListBoxSelect reads it.
	/// </summary>
	protected __Array aParam;

	/// <summary>
	/// Each property reads or writes the dialog field bound to its control symbol.
	/// </summary>
	public virtual __Usual hodnota
	{
		get { return FIELDGET(ControlSymbols._hodnota); }
		set { FIELDPUT(ControlSymbols._hodnota, value); }
	}

	public virtual __Usual ID
	{
		get { return FIELDGET(ControlSymbols._id); }
		set { FIELDPUT(ControlSymbols._id, value); }
	}

	public virtual __Usual kod
	{
		get { return FIELDGET(ControlSymbols._kod); }
		set { FIELDPUT(ControlSymbols._kod, value); }
	}

	public virtual __Usual popis
	{
		get { return FIELDGET(ControlSymbols._popis); }
		set { FIELDPUT(ControlSymbols._popis, value); }
	}

	/// <summary>
	/// Doubles every apostrophe so the value can sit inside a quoted SQL literal; O'Neil becomes
	/// O''Neil.
	/// </summary>
	private static string SqlText(__Usual value)
	{
		return RT.AsString(value).Replace("'", "''");
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOk(params __Usual[] u)
	{
		string lkod = "";
		__Array aParam;
		uint nPos;
		string cHodnota;
		string cDruhDaj;

		// Returning this without calling EndWindow keeps the dialog open for correction.
		if (RT.Empty(oDChodnota.Value))
		{
			if (!Util.OznamOtazka("Upozornenie", "Nezadaná hodnota - chceš naozaj ?"))
			{
				return new __Usual((object)this);
			}
		}

		// Lowercasing both values makes the code and value checks below case-insensitive; "A" is
		// treated like "a".
		lkod = Core.Lower((string)oDCkod.Value);
		cHodnota = Core.Lower((string)oDChodnota.Value);

		aParam = (__Array)Param.ReadPARAMSAMO(true);

		// AScanExact gives the 1-based position of the first row whose code matches lkod, or 0
		// when none does, so rows are later read at nPos - 1.
		nPos = RT.AScanExact(aParam, new __Usual((object)new CodeBlock(new Projection<__Usual, __Usual>(x => __Usual.__InexactEquals(((__Array)x)[0], lkod)), "{|x|x[1]=lkod}")));

		if (nPos == 0)
		{
			Util.OZT("Kód:" + oDCkod.Value, "Zadaný kód neexistuje v číselníku povolených kódov");
			return new __Usual((object)this);
		}

		// For this code, the value "a" is accepted only under one specific G_VERSION, where the
		// global flag is also set at once. In other versions, values other than "a" pass without
		// touching the flag.
		if (lkod == "rzaznamcezdoklad")
		{
			if (G.G_VERSION == "Melnenix-Stráže")
			{
				G.GRZaznamCezDoklad = cHodnota == "a";
			}
			else
			{
				// V opačnom pripade "a" zakazat !
				if (cHodnota == "a")
				{
					Util.OZT("Blokované okrem Melnenix-Stráže ", "Zákazník nemá externú registratúru ");
					return new __Usual((object)this);
				}
			}
		}
		// Turning this on requires the accounting source's paramsam row DMS_sql to hold ANO
		// (compared in uppercase). Values other than "a" skip the check and leave GDMSCezSQL
		// unchanged.
		if (lkod == "dmscezsql")
		{
			if (cHodnota == "a")
			{
				cDruhDaj = (string)Util.SelectValueString(G.SQL_UCTZDROJ + ".dbo.paramsam", "HODNOTA", "kod='DMS_sql'");
				if (Core.Upper(cDruhDaj) == "ANO")
				{
					G.GDMSCezSQL = true;		// už tu, hneď je pre ďalš spracovanie ?
				}
				else
				{
					Util.OZT("Upozornenie", "Nastavenie DMS cez SQL nie je možné, nie je povolené v účtovnom module");
					G.GDMSCezSQL = false;
					return new __Usual((object)this);
				}
			}
		}

		// tiez nepovolujme zapis "" do hodnoty
		if (!((__Array)aParam[(int)nPos - 1])[2].IsNil && !RT.Empty(((__Array)aParam[(int)nPos - 1])[2]))
		{
			// At returns 0 when cHodnota is not found inside the allowed-values string. With
			// allowed values "a,n", "n" passes and "x" is rejected.
			if (Core.At(cHodnota, (string)((__Array)aParam[(int)nPos - 1])[2]) == 0)
			{
				Util.OZT("Upozornenie - nepovolená hodnota paramatra " + cHodnota, "Hodnota pre kód " + lkod + " môže byť " + ((__Array)aParam[(int)nPos - 1])[2]);
				return new __Usual((object)this);
			}
		}

		// Changing either blocking code requires G_SYSTEM or one of two CCODE values, compared in
		// lowercase.
		if (Core.Lower((string)oDCkod.Value) == "blokuj_aktivnu_pracu" || Core.Lower((string)oDCkod.Value) == "odblokuj_aktivnu_pracu")
		{
			if (!(G.G_SYSTEM || Core.Lower(G.CCODE) == "welnozo" || Core.Lower(G.CCODE) == "p_welnozo"))
			{
				Util.OZT("Upozornenie", "Zmenu parametra " + oDCkod.Value + " môže vykonať iba privilegovaný používateľ");
				return new __Usual((object)this);
			}
		}

		// Edit mode: the duplicate check excludes the row's own id, so saving an unchanged code
		// does not count as a clash.
		if (Core.At("úprava", (string)Caption) != 0)
		{
			if (Util.SelectPocet("paramsamo", G.G_RokPodmienka + " and kod='" + SqlText(oDCkod.Value) + "' and id<>" + Core.AllTrim(RT.Str(oDCID.Value))) > 0)
			{
				Util.OZT("Zadaný kod už existuje", "Kód:" + oDCkod.Value);
				return __Usual._NIL;
			}
			UpdateOkno();
			RT.Send(new __Usual((object)G.oMainWindow), "NaplnListView");
		}
		else
		{
			if (Core.At("nová", (string)Caption) != 0)
			{
				if (Util.SelectPocet("paramsamo", G.G_RokPodmienka + " and kod='" + SqlText(oDCkod.Value) + "'") > 0)
				{
					Util.OZT("Kód:" + oDCkod.Value, "Zadaný kod už existuje");
					return __Usual._NIL;
				}
				// The owner's E_KOD receives the inserted code, or "" when the insert failed.
				RT.IVarPut(__Usual.ToObject(Owner), "E_KOD", InsCiselnik());
				RT.Send(new __Usual((object)G.oMainWindow), "NaplnListView", -1);      // aby to napozicionovalo na nový záznam
			}
			else
			{
				Util.OZT(Caption, "Neznámy druh činnosti");
			}
		}
		// Only paths that pass every check get here. Every rejection above returns earlier and
		// leaves the dialog open.
		EndWindow(true);
		Param.ReadPARAMSAMO();
		Util.SpracujZnovuIni();

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOpustit(params __Usual[] u)
	{
		// Closes without writing anything.
		EndWindow(true);
		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual InsCiselnik(params __Usual[] u)
	{
		__Usual cRet;
		string cSql = "";
		string cTab;
		cTab = (string)Param.ZistiTabulku(Caption);

		// The values are positional, so the table's columns must be code, value, description and
		// year, in that order.
		cSql = "insert into " + cTab + " values ('" + SqlText(oDCkod.Value) + "','" + SqlText(oDChodnota.Value) + "','" + SqlText(oDCpopis.Value) + "','" + G.G_ROK + "')";

		// A failed statement is rolled back and yields "". A successful one is committed and
		// yields the code.
		if (!RT.Send(new __Usual((object)G.oShellOkno), "StmtExec", cSql))
		{
			RT.Send(new __Usual((object)G.oShellOkno), "Rollback");
			cRet = "";
		}
		else
		{
			RT.Send(new __Usual((object)G.oShellOkno), "Commit");
			cRet = oDCkod.Value;
		}
		return cRet;
	}

	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual ListBoxSelect(params __Usual[] u)
	{
		__Usual oControlEvent = (u == null || u.Length < 1) ? __Usual._NIL : u[0];
		string lkod = "";
		uint _lxPomValue;
		Control pControl = null;

		if (__Usual.ToObject(oControlEvent) != null)
		{
			pControl = (Control)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oControlEvent), "Control"));
		}
		// The base handler runs first. The description is then filled only when the KOD combo
		// fired the event.
		base.ListBoxSelect(oControlEvent);

		if (Core.Upper((string)pControl.Name) == "KOD")
		{
			lkod = Core.AllTrim((string)oDCkod.Value);
			_lxPomValue = RT.AScanExact(aParam, new __Usual((object)new CodeBlock(new Projection<__Usual, __Usual>(x => __Usual.__InexactEquals(((__Array)x)[0], lkod)), "{|x|x[1]=lkod}")));
			oDCpopis.Value = ((__Array)aParam[(int)_lxPomValue - 1])[1];
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NaplnOkno(params __Usual[] u)			// nacitanie dat do dialogu
	{
		ListViewItem oLVI = null;
		uint i;
		// A selected row is required only when the list has items. With an empty list, oLVI stays
		// null.
		if (!(RT.IVarGet(G.oListWindow, "ItemCount") == 0))
		{
			oLVI = (ListViewItem)__Usual.ToObject(RT.Send(new __Usual((object)G.oListWindow), "GetSelectedItem"));
			if (oLVI == null)
			{
				Util.OZT("Chyba", "Neoznačený riadok");
				return __Usual._NIL;
			}
		}
		// New mode offers only allowed codes with no row for the year yet, and the first of them
		// becomes the default. With allowed codes a, b and c where b already exists, the combo
		// lists a and c with a selected.
		if (Core.At("nová veta", (string)Caption) != 0)
		{
			this.aParam = (__Array)Param.ReadPARAMSAMO(true);

			for (i = 1; i <= RT.Len(aParam); i++)
			{
				if (Util.SelectPocet("ParamSamo", G.G_RokPodmienka + " and kod='" + Core.AllTrim((string)((__Array)this.aParam[(int)i - 1])[0]) + "'") == 0)
				{
					oDCkod.AddItem(Core.AllTrim((string)((__Array)this.aParam[(int)i - 1])[0]));
					if (RT.Empty(oDCkod.Value))
					{
						oDCkod.Value = Core.AllTrim((string)((__Array)this.aParam[(int)i - 1])[0]);
					}
				}
			}

			oDChodnota.Value = "";
			oDCpopis.Value = "";
		}
		else
		{
			oDCkod.Value = Core.AllTrim((string)oLVI.GetText(ControlSymbols._kod));
			oDChodnota.Value = Core.AllTrim((string)oLVI.GetText(ControlSymbols._hodnota));
			oDCpopis.Value = Core.AllTrim((string)oLVI.GetText(ControlSymbols._popis));
			// Val converts the id to a number, which btnOk later uses to exclude this row from the
			// duplicate check.
			oDCID.Value = RT.Val((string)oLVI.GetText(ControlSymbols._id));
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] u)
	{
		__Usual uExtra = (u != null && u.Length >= 4) ? u[3] : __Usual._NIL;
		// Caption must be set before NaplnOkno, because NaplnOkno, btnOk and ZistiTabulku all
		// depend on its text.
		Caption = uExtra;
		NaplnOkno();

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual UpdateOkno(params __Usual[] u)
	{
		string tabulka;
		string cSql;
		bool lRet;

		tabulka = (string)Param.ZistiTabulku(Caption);

		cSql = "update " + tabulka + " set ";

		cSql += "kod='" + SqlText(Core.AllTrim((string)oDCkod.Value)) + "'";
		cSql += ",hodnota='" + SqlText(Core.AllTrim((string)oDChodnota.Value)) + "'";
		cSql += ",popis='" + SqlText(Core.AllTrim((string)oDCpopis.Value)) + "'";

		// Rows are matched by the owner's E_KOD rather than by the edited code, so a renamed code
		// still updates the row it came from.
		cSql = cSql + " where " + G.G_RokPodmienka + " and  kod='" + SqlText(RT.IVarGet(__Usual.ToObject(Owner), "E_KOD")) + "'";
		lRet = RT.Send(new __Usual((object)G.oShellOkno), "StmtExec", cSql);
		// The commit or rollback outcome is not returned to the caller.
		if (!lRet)
		{
			RT.Send(new __Usual((object)G.oShellOkno), "Rollback");
		}
		else
		{
			RT.Send(new __Usual((object)G.oShellOkno), "Commit");
		}

		return __Usual._NIL;
	}
}
