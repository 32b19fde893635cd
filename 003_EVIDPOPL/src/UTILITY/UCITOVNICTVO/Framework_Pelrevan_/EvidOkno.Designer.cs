using XSharp;
using XSharp.RT;
using XSharp.VO;
using XSharp.Internal;
using System.Windows.Forms;
using System.Drawing;

using VO;
using X = XSharp.RT.Functions;
using XCore = XSharp.Core.Functions;

#pragma warning disable 1591

public partial class EvidOkno : VO.DataWindow
{

	[ClipperCallingConvention(new string[] { "dbevid" })]
	public virtual __Usual Nasiel(params __Usual[] x)
	{
		__Usual dbevid = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		string cTxt;
		string cTxt2;
		string cOther;
		cTxt = "";
		cTxt2 = "";
		cOther = "";
		if (__Usual.__InexactEquals(X.Send(dbevid, "FIELDGET", FieldSymbols._prav), ".T."))
		{
			cTxt += ("Právnická osoba" + "\r\n\r\n");
		}
		else
		{
			cTxt += "Fyzická osoba";
			if (__Usual.__InexactNotEquals(X.Send(dbevid, "FIELDGET", FieldSymbols._foico), 0))
			{
				cTxt += " Podnikateľ";
			}
			cTxt += "\r\n\r\n";
		}
		cTxt2 = X.Str(AssessmentUtils.Functions.SelectValueNumeric(Global.Functions.G_DBESKRATKA, "rozdel", "rodcis=" + XCore.AllTrim(X.Str(X.Send(dbevid, "FIELDGET", FieldSymbols._rodcis))) + " and " + Global.Functions.G_KSPodmienka), 2);
		cTxt += "Rozdelenie=" + cTxt2 + "\r\n";
		cTxt += "Var.sym.=" + X.Str(X.Send(dbevid, "FIELDGET", FieldSymbols._rodcis), 6) + "\r\n";
		if (__Usual.__InexactEquals(X.Send(dbevid, "FIELDGET", FieldSymbols._prav), ".T."))
		{
			cTxt += "Názov=" + XCore.AllTrim((string) X.Send(dbevid, "FIELDGET", FieldSymbols._priezvisko)) + "\r\n";
		}
		else
		{
			cTxt += "Priezvisko=" + XCore.AllTrim((string) X.Send(dbevid, "FIELDGET", FieldSymbols._priezvisko));
		}
		if (X.Len(XCore.AllTrim((string) X.Send(dbevid, "FIELDGET", FieldSymbols._meno))) != 0)
		{
			cTxt += " " + XCore.AllTrim((string) X.Send(dbevid, "FIELDGET", FieldSymbols._meno));
		}
		if (X.Len(XCore.AllTrim((string) X.Send(dbevid, "FIELDGET", FieldSymbols._titul))) != 0)
		{
			cTxt += " " + XCore.AllTrim((string) X.Send(dbevid, "FIELDGET", FieldSymbols._titul));
		}
		cTxt += "\r\n";
		cTxt = (string) (cTxt + ("Rodné číslo=" + X.Send(dbevid, "FIELDGET", FieldSymbols._rc) + "\r\n"));
		if (X.Send(dbevid, "FIELDGET", FieldSymbols._foico) > 0)
		{
			cTxt += "FOIČO=" + XCore.AllTrim(X.Str(X.Send(dbevid, "FIELDGET", FieldSymbols._foico))) + "\r\n";
		}
		cTxt = (string) (cTxt + ("Ulica=" + X.Send(dbevid, "FIELDGET", FieldSymbols._ulica) + "\r\n"));
		if (!Global.Functions.G_BlokujZoznam)
		{
			cOther = (string) AssessmentUtils.Functions.HladajVsetkyObjekty((int) X.Send(dbevid, "FIELDGET", FieldSymbols._rodcis));
		}
		cTxt = cTxt + "-----------------------\r\n" + cOther;
		Global.Functions.oEvidOkno.ClearRcSearch();
		return cTxt;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NastavbtnPopl(params __Usual[] x)
	{
		if ((bool) this.CheckBox2 || Global.Functions.G_IbaCitanie)
		{
			if (!(Global.Functions.G_THINK || X.__StringEquals(XCore.Lower(Global.Functions.SQL_KOD_LOGIN), "user01")))
			{
				this.oCCbtnPopl.Disable();
				return this;
			}
		}
		if (!(bool) this.CheckBox2 && !Global.Functions.G_IbaCitanie)
		{
			this.oCCbtnPopl.Enable();
		}
		return this;
	}

	[ClipperCallingConvention(new string[] { "pfocus" })]
	public virtual __Usual NastavFocus(params __Usual[] x)
	{
		__Usual pfocus = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		if (pfocus == "priezvhladaj")
		{
			this.SurnameSearchEdit.SetFocus();
		}
		else
		{
			if (pfocus == "rchladaj")
			{
				this.BirthNumberSearchEdit.SetFocus();
			}
			else
			{
				this.oDCRodcisHladaj.SetFocus();
			}
		}
		return this;
	}

	[ClipperCallingConvention(new string[] { "pIBAUPVS", "pEDESKNIE", "pEDESKANO", "phide" })]
	public virtual __Usual NastavCHK_EDESK(params __Usual[] x)
	{
		int count = x != null ? x.Length : 0;
		__Usual pIBAUPVS;
		__Usual pEDESKNIE;
		__Usual pEDESKANO;
		__Usual phide;
		pIBAUPVS = count >= 1 ? x[0] : __Usual._NIL;
		pEDESKNIE = count >= 2 ? x[1] : __Usual._NIL;
		pEDESKANO = count >= 3 ? x[2] : __Usual._NIL;
		phide = count >= 4 ? x[3] : __Usual._NIL;
		this.OnlyUpvsCheck.Value = pIBAUPVS;
		this.oDCchk_eDesk_Nie.Value = pEDESKNIE;
		this.oDCchk_eDesk_Ano.Value = pEDESKANO;
		if (!phide.IsNil)
		{
			if ((bool) phide)
			{
				OnlyUpvsCheck.Value = false;
				oDCchk_eDesk_Nie.Value = false;
				Global.Functions.G_CHK_EDESK_NIE = false;
				Global.Functions.G_CHK_EDESK_ANO = false;
				Global.Functions.G_CHK_IBAUPVS = false;
				OnlyUpvsCheck.Hide();
				oDCchk_eDesk_Nie.Hide();
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "pDP", "pBEZDP" })]
	public virtual __Usual NastavCHKDP(params __Usual[] x)
	{
		int count = x != null ? x.Length : 0;
		__Usual pDP;
		__Usual pBEZDP;
		pDP = count >= 1 ? x[0] : __Usual._NIL;
		pBEZDP = count >= 2 ? x[1] : __Usual._NIL;
		this.oDCCheckBoxFA.Value = pDP;
		this.oDCCheckBoxBezFA.Value = pBEZDP;
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "pvalue" })]
	public virtual __Usual NastavIbaDan(params __Usual[] x)
	{
		__Usual pvalue;
		pvalue = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		this.OnlyTaxCheck.Value = pvalue;
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NastavIbaJeden(params __Usual[] x)
	{
		if (Global.Functions.G_IbaJeden)
		{
			oDCIbaJeden.Value = true;
		}
		else
		{
			oDCIbaJeden.Value = false;
		}
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NastavLomitko(params __Usual[] x)
	{
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual ClearSurnameSearch(params __Usual[] x)
	{
		SurnameSearchEdit.CurrentText = "";
		SurnameSearchEdit.Value = "";
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual ClearRcSearch(params __Usual[] x)
	{
		BirthNumberSearchEdit.CurrentText = "";
		BirthNumberSearchEdit.Value = "";
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NulujRodcis(params __Usual[] x)
	{
		oDCRodcisHladaj.CurrentText = "";
		oDCRodcisHladaj.Value = "";
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NulujZoznam(params __Usual[] x)
	{
		ItemList.CurrentText = "";
		ItemList.Value = "";
		return this;
	}

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] x)
	{
		Global.Functions.pAKCIA = " ";
		if (Global.Functions.PAR_INDEX == "rodcis")
		{
			oCCradRodcis.Value = true;
		}
		else
		{
			oCCradPriezvisko.Value = true;
		}
		if (X.Len(Global.Functions.G_PRISTUPP) != 0)
		{
			for (uint f = 1; f <= X.Len(Global.Functions.G_PRISTUPP); f++)
			{
				this.AccessComboBox.AddItem(Global.Functions.G_PRISTUPP[(int) f - 1]);
			}
			AccessComboBox.Value = Global.Functions.SQL_KOD;
			AccessComboBox.Show();
		}
		if (X.__StringEquals(Global.Functions.G_VERSION, "Seltelor"))
		{
			OnlyTaxCheck.Show();
		}
		if (!X.Empty(Global.Functions.G_OPBK))
		{
			oDCchk_eDesk_Nie.Show();
			oDCchk_eDesk_Ano.Show();
		}
		if (!X.Empty(Global.Functions.G_ZENMENEX))
		{
			oDCchk_eDesk_Nie.Show();
			oDCchk_eDesk_Ano.Show();
		}
		if (X.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
		{
			oDCchk_eDesk_Nie.Caption = "DP " + Global.Functions.G_ROK_PREDCH;
			oDCchk_eDesk_Ano.Caption = "DP " + Global.Functions.G_ROK;
			oDCchk_eDesk_Nie.Show();
			oDCchk_eDesk_Ano.Show();
		}
		Global.Functions.oEvidOknoBr = this.oSFEvidOknoBr;
		HideFyzPrav();
		if (X.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
		{
			YearButton.Caption = "Zmluvná pokuta";
		}
		if (!Global.Functions.G_InfoDoklady)
		{
			if (!Global.Functions.G_InfoTelverel)
			{
				this.oCCbtnInfoDoklady.Hide();
				this.oCCbtnDoklady.Size = new Dimension(new __Usual [] { 90, 35 });
			}
		}
		else
		{
			this.oCCbtnInfoDoklady.Hide();
			this.oCCbtnDoklady.Size = new Dimension(new __Usual [] { 90, 35 });
		}
		__Array aRoky;
		uint rokZ;
		aRoky = new __Array(new __Usual[0]);
		rokZ = (uint) X.Val(Global.Functions.G_ROK_LAST);
		for (uint p = 1; p + 2010 <= rokZ; p++)
		{
			X.AAdd(aRoky, XCore.AllTrim(X.Str(p + 2010)));
		}
		for (uint i = 1; i <= X.Len(aRoky); i++)
		{
			this.YearCombo.AddItem(aRoky[(int) i - 1]);
		}
		YearCombo.Value = Global.Functions.G_ROK;
		YearCombo.Show();
		if (X.Val(Global.Functions.G_ROK) >= 2014)
		{
			oCCbtnNedopl_nv.Show();
		}
		else
		{
			oCCbtnNedopl.Size = new Dimension(new __Usual [] { 90, 35 });
		}
		return __Usual._NIL;
	}

}

#pragma warning restore 1591
