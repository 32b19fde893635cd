#pragma warning disable 1591
#pragma warning disable 0162
using XSharp;
using XSharp.Internal;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class EntryWindow : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual xxx20210217_PrepocetDane(params __Usual[] x)
	{
		int lrodcis1Dovoz5 = 0;
		int lpocetdovoz_celkom = 0;
		int lpocet5_sql = 0;
		int lpocetdni_sql = 0;
		int lmaxrodcis1;
		int lpopisIndex;
		__Array aDovoz5;
		EntryWindow.PopisHolder lholder = new EntryWindow.PopisHolder();
		lholder.lpopispopl = "";
		string ldatumdo5 = "";
		string ldatumod5 = "";
		string lpopis5 = "";
		string lsprava = "";
		string lpodmienka = "";
		lpopis5 = "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov";

		bool lladenie = RT.__StringEquals(Core.Lower(Global.Functions.SQL_KOD_LOGIN), "tester");

		lholder.lpopispopl = Core.Lower(Core.AllTrim(oDCComboPopis.CurrentText));
		lpopisIndex = (int)RT.AScan(Global.Functions.A_FillUsing, (object)new CodeBlock(new ValueMapper<__Usual, __Usual>(lholder.MatchesText), "{|x|Lower(x[1])=lpopispopl}"));
		if (lpopisIndex == 0)
		{
			UtilityFunctions.Functions.OZT("UPOZORNENIE", "Zadaný popis: " + lholder.lpopispopl + " sa nenachádza v číselníku.");
			return -1;
		}

		if ((bool)oDCchkSpis.Value)
		{
			oDCcspisu.ReadOnly = false;
		}
		else
		{
			oDCcspisu.Value = Global.Functions.G_PLIMIT[lpopisIndex - 1];
		}

		if ((bool)RecordDaysCheck.Value)
		{
			DayCountEdit.ReadOnly = false;
		}
		else
		{
			DayCountEdit.Value = VypocetPoctuDni();
		}

		if ((bool)oDCchkPausal.Value)
		{
			oDCPoplatok.Value = RateEdit.Value + oDCkarta.Value;
		}
		else if (RT.__StringEquals(Core.Left(lholder.lpopispopl, 3u), "a1/") || RT.__StringEquals(Core.Left(lholder.lpopispopl, 3u), "e1/"))
		{
			oDCPoplatok.Value = UtilityFunctions.Functions.EuroOdsekni(RateEdit.Value / 365 * DayCountEdit.Value);
		}
		else if (RT.__StringEquals(lholder.lpopispopl, lpopis5))
		{
			if (Global.Functions.GVjazd5 && RT.Val(Global.Functions.G_ROK) >= 2021)
			{
				if (!Global.Functions.GBolaKopia5 && Global.Functions.GBolaKopia)
				{
					oDCdatumOd.Value = __Date.NullDate();
					oDCdatumDo.Value = __Date.NullDate();
					Global.Functions.GBolaKopia5 = true;
				}

				if (RT.Empty(oDCdatumOd.Value) || RT.Empty(oDCdatumDo.Value))
				{
					return PDanEdit.Value;
				}
				if (oDCdatumDo.Value < oDCdatumOd.Value)
				{
					return PDanEdit.Value;
				}

				if (Global.Functions.GBolaKopia5)
				{
					oDCPocet.Value = 0;
				}
				else
				{
					lmaxrodcis1 = (int)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_FORMAT[0], "max(rodcis1) as maxrodcis1", "rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)));
					if (!__Usual.__InexactEquals(oDCrodcis1.Value, lmaxrodcis1))
					{
						return PDanEdit.Value;
					}
				}

				aDovoz5 = (__Array)UtilityFunctions.Functions.SelectPole(Global.Functions.G_FORMAT[0], "rodcis1", "rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)) + " and   ComboPopis='" + lpopis5 + "' and sadzba=5 order by rodcis1");
				if (RT.Len(aDovoz5) != 0)
				{
					lrodcis1Dovoz5 = (int)aDovoz5[0];
					ldatumdo5 = UtilityFunctions.Functions.SelectValueString(Global.Functions.G_FORMAT[0], "datumdo", "rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)) + " and rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)) + " and   ComboPopis='" + lpopis5 + "' and sadzba=5 order by rodcis1");
					ldatumod5 = UtilityFunctions.Functions.SelectValueString(Global.Functions.G_FORMAT[0], "datumod", "rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)) + " and rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)) + " and   ComboPopis='" + lpopis5 + "' and sadzba=5 order by rodcis1");
				}

				lpodmienka = " rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)) + " and   ComboPopis='" + lpopis5 + "'";
				lpodmienka = lpodmienka + " and rodcis1<>" + Core.AllTrim(RT.Str(oDCrodcis1.Value));
				lpocetdni_sql = (int)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_FORMAT[0], "sum(pocetdni) as pocetdni", lpodmienka);
				lpocet5_sql = (int)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_FORMAT[0], "sum(pocet) as pocet5", lpodmienka);
				lpocetdovoz_celkom = (int)(lpocetdni_sql + DayCountEdit.Value);

				PaidPenaltiesEdit.Value = lpocetdni_sql;
				oDCPokuty.Value = lpocetdovoz_celkom;

				if (RT.Len(aDovoz5) == 0)
				{
					if (lpocetdovoz_celkom <= 5)
					{
						RateEdit.Value = 0;
						if (lladenie)
						{
							UtilityFunctions.Functions.OZT((Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)),
								"Neexistuje záznam so sadzbou 5 eur\r\n\r\nCelkový počet vjazdov " + Core.AllTrim(RT.Str(lpocetdovoz_celkom)) + " je menší alebo rovný 5 - sadzba je 0 Eur");
						}
					}
					else
					{
						oDCPocet.Value = lpocetdovoz_celkom - 5;
						RateEdit.Value = 5;
						if (lladenie)
						{
							lsprava = (Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Neexistuje záznam so sadzbou 5 eur\r\n\r\n";
							lsprava = lsprava + "Počet vjazdov  v SQL " + Core.AllTrim(RT.Str(lpocetdni_sql)) + "\r\n";
							lsprava = lsprava + "Celkový počet vjazdov " + Core.AllTrim(RT.Str(lpocetdovoz_celkom)) + " je väčší ako 5 \r\n";
							lsprava = lsprava + "Počet vjazdov aktuálneho okna " + Core.AllTrim(RT.Str(DayCountEdit.Value)) + " bol rozdelený: \r\n";
							lsprava = lsprava + Core.AllTrim(RT.Str(DayCountEdit.Value - oDCPocet.Value)) + " so sadzbou 0 Eur\r\n";
							lsprava = lsprava + Core.AllTrim(RT.Str(oDCPocet.Value)) + " so sadzbou 5 Eur";
							UtilityFunctions.Functions.OZT("Rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)), lsprava);
						}
					}
				}
				else if (Global.Functions.GBolaKopia5)
				{
					if (lladenie)
					{
						UtilityFunctions.Functions.OZT((Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)),
							"Záznam so sadzbou 5 eur už existuje " + ldatumdo5 + "\r\n\r\nDátum od " + RT.DToC(oDCdatumOd.Value) + " je rovný alebo vačší " + ldatumdo5 + " - sadzba je 5 Eur");
					}
					oDCPocet.Value = DayCountEdit.Value;
				}
				else if ((__Date)oDCdatumOd.Value > RT.CToD(ldatumdo5))
				{
					if (lladenie)
					{
						UtilityFunctions.Functions.OZT((Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)),
							"Záznam so sadzbou 5 eur už existuje " + ldatumdo5 + "\r\n\r\nDátum od " + RT.DToC(oDCdatumOd.Value) + " je väčší ako " + ldatumdo5 + " - sadzba je 5 Eur");
					}
					RateEdit.Value = 5;
					oDCPocet.Value = DayCountEdit.Value;
				}
				else if (__Usual.__InexactEquals(lrodcis1Dovoz5, oDCrodcis1.Value) && __Usual.__InexactEquals(oDCdatumOd.Value, RT.CToD(ldatumod5)))
				{
					if (lladenie)
					{
						UtilityFunctions.Functions.OZT((Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)),
							"Tento záznam je prvý záznam so sadzbou 5 eur\r\n\r\n Sadzba zostáva 5 Eur");
					}
					oDCPocet.Value = lpocetdovoz_celkom - 5;
					if (oDCPocet.Value < 0)
					{
						oDCPocet.Value = 0;
						RateEdit.Value = 0;
						if (lladenie)
						{
							lsprava = "Rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)) + " Tento záznam je prvý záznam so sadzbou 5 eur\r\n\r\n";
							lsprava = lsprava + " pôvodný počet dní>5 sa zmenil na menší ako 5, sadzba bude 0 ";
							UtilityFunctions.Functions.OZT(Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ", lsprava);
						}
					}
				}
				else if ((__Date)oDCdatumOd.Value < RT.CToD(ldatumdo5))
				{
					UtilityFunctions.Functions.OZT("nemalo by nastať", "Nový záznam aj oprava je blokovaná pre dátum ");
					if (lladenie)
					{
						UtilityFunctions.Functions.OZT((Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Rodcis1=" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)),
							"Záznam so sadzbou 5 eur už existuje " + ldatumdo5 + "\r\n\r\nDátum od " + RT.DToC(oDCdatumOd.Value) + " je menší  ako " + ldatumdo5 + " - sadzba je 0 Eur");
					}
					RateEdit.Value = 0;
				}
				else
				{
					UtilityFunctions.Functions.OZT((Global.Functions.GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Upozornenie",
						"Neznáma možnosť pre Len(aDovoz5)>0  a opravu \r\n" + Core.AllTrim(RT.Str(lrodcis1Dovoz5)) + "\r\n datumod:" + RT.DToC(oDCdatumOd.Value) + "\r\n dovozdatum5:" + ldatumod5);
				}
			}

			if (PaidPenaltiesEdit.Value > 0)
			{
				PaidPenaltiesEdit.Show();
				oDCtxtPocDni6.Show();
				oDCPokuty.Show();
				oDCtxtPocDni7.Show();
			}

			if (lpocetdovoz_celkom <= 5)
			{
				if (!__Usual.__InexactEquals(lpocet5_sql + oDCPocet.Value, 0))
				{
					UtilityFunctions.Functions.OZT("xxxxxxxxxx Chyba xxxxxxxxxx",
						"xxxxxxxxxxx  Celkový pOčet vjazdov =" + Core.AllTrim(RT.Str(lpocetdovoz_celkom)) + " je menší ako 5, počet vjazdov za 5 eur sa nerovná 0");
				}
			}
			else if (!__Usual.__InexactEquals(lpocetdovoz_celkom - 5, lpocet5_sql + oDCPocet.Value))
			{
				lsprava = "Celkový pOčet vjazdov za 5 Eur (lpocet5_sql+oDCpocet:Value)=" + Core.AllTrim(RT.Str(lpocet5_sql)) + "+" + Core.AllTrim(RT.Str(oDCPocet.Value)) + "=" + Core.AllTrim(RT.Str(lpocet5_sql + oDCPocet.Value)) + "\r\n";
				lsprava = lsprava + "sa nerovná\r\n";
				lsprava = lsprava + "celkový celkový počet-5(lpocetdovoz_celkom-5)=" + Core.AllTrim(RT.Str(lpocetdovoz_celkom - 5));
				UtilityFunctions.Functions.OZT("xxxxxxxx Oznam xxxxxxxxxxxx", "xxxxxxxxxxx " + lsprava);
			}

			if (oDCPocet.Value > 0)
			{
				oDCPocet.Show();
				oDCtxtPocDni5.Show();
				oDCPoplatok.Value = UtilityFunctions.Functions.EuroOdsekni(oDCPocet.Value * oDCPocetVozidiel.Value * RateEdit.Value) + oDCkarta.Value;
			}
			else
			{
				oDCPoplatok.Value = UtilityFunctions.Functions.EuroOdsekni(DayCountEdit.Value * oDCPocetVozidiel.Value * RateEdit.Value) + oDCkarta.Value;
			}
		}
		else
		{
			oDCPoplatok.Value = UtilityFunctions.Functions.EuroOdsekni(DayCountEdit.Value * oDCPocetVozidiel.Value * RateEdit.Value) + oDCkarta.Value;
		}

		if (oDCulavaperc.Value > 0)
		{
			oDCulava.Value = oDCPoplatok.Value / 100 * oDCulavaperc.Value;
		}
		PDanEdit.Value = UtilityFunctions.Functions.EuroOdsekni(oDCPoplatok.Value - oDCulava.Value);
		ExcessTaxEdit.Value = PDanEdit.Value - PaidTaxEdit.Value;
		oDCspolu.Value = UtilityFunctions.Functions.EuroOdsekni(ExcessTaxEdit.Value);
		return PDanEdit.Value;
	}
}
#pragma warning restore 1591
