#pragma warning disable CS0108

using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class VyberOkno : DataDialog
{

	#region DataFields
	protected PushButton ShowButton;
	protected GroupBox oDCGroupBox1;
	protected PushButton oCCbtnNavrat;
	protected ComboBox ChangeCombo;
	protected RadioButton SettledRadio;
	protected RadioButton UnsettledRadio;
	protected RadioButton AllRadio;
	protected RadioButtonGroup oDCGroupStav;
	protected FixedText oDCText1;

	public __Array Abbreviations;
	public bool E_Vybavene;

	public virtual __Usual ChangeType
	{
		get
		{
			return this.FIELDGET(FieldSymbols._ciszmien);
		}
		set
		{
			this.FIELDPUT(FieldSymbols._ciszmien, value);
		}
	}

	public virtual __Usual GroupStav
	{
		get
		{
			return this.FIELDGET(FieldSymbols._groupstav);
		}
		set
		{
			this.FIELDPUT(FieldSymbols._groupstav, value);
		}
	}

	#endregion

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] uiArg)
	{
		this.EndWindow();
		return new __Usual((object)this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual BtnZobraz(params __Usual[] uiArg)
	{
		string cTypZmeny = "", cSqlUpd = "";
		SQLSelect oSel_EVOBYVZMENY;
		object oOkno;
		if (__Usual.__InexactEquals(ChangeCombo.Value, __Usual._NIL) || Len(ChangeCombo.Value) == 0)
		{
			cTypZmeny = "xxx";
			ChangeCombo.Value = "xxx - všetky zmeny";
		}
		else
		{
			if (Core.Lower(Core.Left((string)ChangeCombo.Value, 3)) == "xxx")
			{
				cTypZmeny = "xxx";
			}
			else
			{
				cTypZmeny = (string)this.ZistiTypZmeny(ChangeCombo.Value);
			}
		}

		E_Vybavene = false;
		cSqlUpd = "SELECT * FROM [" + Global.Functions.G_EVIDOBYV + "].[DBO].[EVOBYVZMENY]" +
				" WHERE " + (!__StringEquals(cTypZmeny, "xxx") ? "[TYPZMENY] = '" + cTypZmeny.Replace("'", "''") + "' " : "LEN([TYPZMENY]) > 0 ");
		if ((bool)SettledRadio.Value)
		{
			cSqlUpd += " AND [STAV] = 'V'";
			E_Vybavene = true;
		}
		else if ((bool)UnsettledRadio.Value)
		{
			cSqlUpd += " AND [STAV] = 'N'";
		}
		if (__StringEquals(Global.Functions.G_VERSION, "Staré Mesto"))
		{
			cSqlUpd += " ORDER BY DATUMZMENY, [MENO]";
		}
		else
		{
			cSqlUpd += " ORDER BY CONVERT(DATETIME, [DATUMZMENY], 103), [MENO]";
		}
		oSel_EVOBYVZMENY = new SQLSelect(cSqlUpd, new __Usual((object)Global.Functions.oSpojenie1));
		oSel_EVOBYVZMENY.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oSel_EVOBYVZMENY)))
		{
			return __Usual._NIL;
		}
		if ((bool)oSel_EVOBYVZMENY.BoF && (bool)oSel_EVOBYVZMENY.EoF)
		{
			AssessmentUtils.Functions.OZT("Evidencia obyvateľstva", "Žiadne zmeny.");
		}
		else
		{
			oSel_EVOBYVZMENY.GoTop();
			oOkno = new W_Zoznam(new __Usual((object)this), __Usual._NIL, __Usual._NIL, new __Usual((object)oSel_EVOBYVZMENY));
			Send(new __Usual(oOkno), "NaplnAktSelect", cSqlUpd);
			Send(new __Usual(oOkno), "Show");
		}
		oSel_EVOBYVZMENY.Close();
		return new __Usual((object)this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual NaplnCisZmien(params __Usual[] uiArg)
	{
		SQLSelect oEVOBYVCISZMIEN;
		string cSQLSkrypt = "";

		while (__Usual.__InexactEquals(ChangeCombo.DeleteItem(1), true))
		{
		}

		cSQLSkrypt = "SELECT * FROM [" + Global.Functions.G_EVIDOBYV + "].[DBO].[EVOBYVCISZMIEN] ORDER BY [POPIS]";
		oEVOBYVCISZMIEN = new SQLSelect(cSQLSkrypt, new __Usual((object)Global.Functions.oSpojenie1));
		oEVOBYVCISZMIEN.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oEVOBYVCISZMIEN)))
		{
			return new __Usual((object)this);
		}
		oEVOBYVCISZMIEN.GoTop();
		while (!(bool)oEVOBYVCISZMIEN.EoF)
		{
			ChangeCombo.AddItem(Core.AllTrim((string)oEVOBYVCISZMIEN.FIELDGET(FieldSymbols._popis)));
			oEVOBYVCISZMIEN.Skip();
		}
		oEVOBYVCISZMIEN.Close();
		ChangeCombo.AddItem("xxx - všetky zmeny");
		ChangeCombo.Value = "xxx - všetky zmeny";
		return new __Usual((object)this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] uiArg)
	{
		this.Abbreviations = new __Array(new __Usual[0]);
		bool lSkratkaOK = false;
		for (uint i = 1; i <= Len(Global.Functions.G_PRISTUP); i++)
		{
			__Usual cPristup = Global.Functions.G_PRISTUP[(int)i - 1];
			if (__Usual.__InexactEquals(cPristup, "BYT") || __Usual.__InexactEquals(cPristup, "STA") || __Usual.__InexactEquals(cPristup, "POZ") || __Usual.__InexactEquals(cPristup, "AUP") || __Usual.__InexactEquals(cPristup, "AUN") || __Usual.__InexactEquals(cPristup, "PES"))
			{
				if (!lSkratkaOK)
				{
					AAdd(Abbreviations, "DZN");
					lSkratkaOK = true;
				}
			}
			else
			{
				AAdd(Abbreviations, cPristup);
			}
		}
		this.NaplnCisZmien();
		this.UnsettledRadio.Value = true;

		this.BtnZobraz();
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "popis" })]
	public virtual __Usual ZistiTypZmeny(params __Usual[] uiArg)
	{
		__Usual popis = (uiArg != null && uiArg.Length >= 1) ? uiArg[0] : __Usual._NIL;
		string cTypZmeny = "";
		SQLSelect oSelect;
		oSelect = new SQLSelect("SELECT * FROM [" + Global.Functions.G_EVIDOBYV + "].[DBO].[EVOBYVCISZMIEN] WHERE [POPIS] LIKE '" + ((string)popis).Replace("'", "''") + "%'", new __Usual((object)Global.Functions.oSpojenie1));
		oSelect.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oSelect)))
		{
			return cTypZmeny;
		}
		if (__Usual.__InexactEquals(oSelect.RecCount, 0))
		{
			cTypZmeny = "";
			AssessmentUtils.Functions.OZT("Upozornenie", "Zadaná zmena sa nenašla v číselníku!");
		}
		else
		{
			cTypZmeny = Core.AllTrim((string)oSelect.FIELDGET(FieldSymbols._typzmeny));
		}
		oSelect.Close();
		return cTypZmeny;
	}
}
