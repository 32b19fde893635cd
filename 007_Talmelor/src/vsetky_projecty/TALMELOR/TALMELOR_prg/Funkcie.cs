using System;
using System.IO;
using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static UtilityFunctions.Functions;

namespace TALMELOR
{ 
    public static partial class Functions
    {
		public static string GZmluvyPredmet = "";
		public static __Usual PublicVariable1;
		public static __Usual PublicVariable10;
		public static __Usual LandValue;
		public static __Usual BuildingValue;
		public static __Usual ApartmentValue;
		public static __Usual PublicVariable14;
		public static __Usual PublicVariable15;
		public static __Usual PublicVariable16;
		public static __Usual PublicVariable17;
		public static __Usual PublicVariable18;
		public static __Usual PublicVariable19;
		public static __Usual PublicVariable2;
		public static __Usual PublicVariable20;
		public static __Usual PublicVariable21;
		public static __Usual PublicVariable22;
		public static __Usual PublicVariable23;
		public static __Usual PublicVariable24;
		public static __Usual PublicVariable25;
		public static __Usual PublicVariable26;
		public static __Usual PublicVariable27;
		public static __Usual PublicVariable28;
		public static __Usual PublicVariable29;
		public static __Usual PublicVariable3;
		public static __Usual PublicVariable30;
		public static __Usual PublicVariable31;
		public static __Usual PublicVariable32;
		public static __Usual PublicVariable33;
		public static __Usual PublicVariable34;
		public static __Usual PublicVariable35;
		public static __Usual PublicVariable36;
		public static __Usual PublicVariable37;
		public static __Usual PublicVariable38;
		public static __Usual PublicVariable39;
		public static __Usual PublicVariable4;
		public static __Usual PublicVariable40;
		public static __Usual FirstTestValue;
		public static __Usual PublicVariable42;
		public static __Usual PubTextSecond;
		public static __Usual PublicVariable44;
		public static __Usual PublicVariable45;
		public static __Usual PublicVariable46;
		public static __Usual PublicVariable47;
		public static __Usual PublicVariable48;
		public static __Usual PublicVariable49;
		public static __Usual PublicVariable5;
		public static __Usual PublicVariable50;
		public static __Usual PublicVariable51;
		public static __Usual PublicVariable52;
		public static __Usual PublicVariable53;
		public static __Usual PublicVariable54;
		public static __Usual PublicVariable55;
		public static __Usual PublicVariable56;
		public static __Usual PublicVariable57;
		public static __Usual PublicVariable58;
		public static __Usual PublicVariable59;
		public static __Usual PublicVariable6;
		public static __Usual PublicVariable60;
		public static __Usual PublicVariable7;
		public static __Usual PublicVariable8;
		public static __Usual PublicVariable9;
        public static string ReadHRM(string TalmelorVzor, string TalmelorHRM)
        {
			string hrmname = "";
			string hrmbuf = "";
			string first60 = "";
			string vzornavzor = "";
			string newhrm = "";
			string zakaznik = "";
			if (TalmelorHRM == null)
			{
				TalmelorHRM = "";
			}
			if (!Empty(TalmelorHRM))
			{
				if (!Upper(TalmelorHRM).StartsWith(Upper(Global.Functions.G_TalmelorVzor)))
				{
					hrmname = Path.Combine(Global.Functions.G_TalmelorVzor, TalmelorHRM);
				}
				else
				{
					hrmname = TalmelorHRM;
				}
			}
			else if (At(".docx", Lower(TalmelorVzor)) > 0 || At(".docm", Lower(TalmelorVzor)) != 0)
			{
				if (At("@", TalmelorVzor) != 0)
				{
					hrmname = SubStr(TalmelorVzor, 1, At("@", TalmelorVzor) - 1) + ".hrm";
				}
				else
				{
					hrmname = SubStr(TalmelorVzor, 1, Len(TalmelorVzor) - 4) + "hrm";
				}
			}
			else if (At("@", TalmelorVzor) != 0)
			{
				hrmname = SubStr(TalmelorVzor, 1, At("@", TalmelorVzor) - 1) + ".hrm";
			}
			else
			{
				hrmname = SubStr(TalmelorVzor, 1, Len(TalmelorVzor) - 3) + "hrm";
			}
			if (!File(hrmname))
			{
				OZT("Neexistuje riadiaci súbor HRM ", hrmname);
				return "";
			}
			debugwrite(__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "ZistiHrmbuf", "hrmbuf := MemoRead(hrmname) - načítanie súboru HRM");
			hrmbuf = MemoRead(hrmname);
			first60 = Left(hrmbuf, 60);
			if (__StringEquals(Left(first60, 2), "[["))
			{
				uint pocc = At("]]", first60);
				if (pocc == 0)
				{
					OZT("Chyba", "Chybne zadané spoločné hrm ([[xxxxx]] )");
				}
				else
				{
					first60 = SubStr(first60, 3, pocc - 3);
					newhrm = Global.Functions.G_TalmelorVzor + "\\" + first60;
					if (Global.Functions.G_THINK && At("upvs\\", Lower(first60)) != 0)
					{
						zakaznik = AllTrim((string)SelectValueString("samo", "zakaznik", "rok='" + Global.Functions.G_ROK + "'"));
						first60 = StrTran(Lower(first60), "upvs\\", "upvs_" + (string)BezDiakrit(zakaznik) + "\\");
						newhrm = "c:\\popl2011_vzory\\" + first60;
					}
					if (File(newhrm))
					{
						vzornavzor = MemoRead(newhrm);
						hrmbuf = vzornavzor + "\r\n" + hrmbuf;
					}
				}
			}
			if (__StringEquals(Global.Functions.G_VERSION, "Teltavik") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ"))
			{
				first60 = Right(hrmbuf, 60);
				uint zaciatok = At("[[", first60);
				if (zaciatok != 0)
				{
					first60 = SubStr(first60, zaciatok);
					if (__StringEquals(Left(first60, 2), "[["))
					{
						uint pocc1 = At("]]", first60);
						if (pocc1 == 0)
						{
							OZT("Chyba", "Chybne zadané spoločné hrm ([[xxxxx]] )");
						}
						else
						{
							first60 = SubStr(first60, 3, pocc1 - 3);
							newhrm = Global.Functions.G_TalmelorVzor + "\\" + first60;
							if (Global.Functions.G_THINK && At("upvs\\", Lower(first60)) != 0)
							{
								zakaznik = AllTrim((string)SelectValueString("samo", "zakaznik", "rok='" + Global.Functions.G_ROK + "'"));
								first60 = StrTran(Lower(first60), "upvs\\", "upvs_" + (string)BezDiakrit(zakaznik) + "\\");
								newhrm = "c:\\popl2011_vzory\\" + first60;
							}
							if (File(newhrm))
							{
								vzornavzor = MemoRead(newhrm);
								hrmbuf = hrmbuf + "\r\n" + vzornavzor;
							}
						}
					}
				}
			}
			return hrmbuf;
        }

		public static __Usual SplitHRMFieldDefinition(FieldListHRMItem item, string definition)
        {
			string hrmitem = "";
			uint pocc = 0;
			hrmitem = definition;
			item.Definition = hrmitem;
			uint pocet = Occurs(",", hrmitem);
			pocc = At(",", hrmitem);
			if (pocc != 0)
			{
				item.Name = SubStr(hrmitem, 0, pocc - 1);
				hrmitem = SubStr(hrmitem, pocc + 1);
			}
			else
			{
				item.Name = hrmitem;
			}
			if (pocet != 0)
			{
				pocc = At(",", hrmitem);
				if (pocc != 0)
				{
					item.Type = SubStr(hrmitem, 0, pocc - 1);
					hrmitem = SubStr(hrmitem, pocc + 1);
				}
				else
				{
					item.Type = hrmitem;
				}
			}
			if (pocet > 1)
			{
				pocc = At(",", hrmitem);
				if (pocc != 0)
				{
					item.Length = (uint)Val(SubStr(hrmitem, 0, pocc - 1));
					hrmitem = SubStr(hrmitem, pocc + 1);
				}
				else
				{
					item.Length = (uint)Val(hrmitem);
				}
			}
			if (pocet > 2)
			{
				item.Decimals = (uint)Val(hrmitem);
			}
			if (__StringEquals(item.Name, "EMPTY"))
			{
				item.Empty = true;
			}
			return __Usual._NIL;

		}

		public static void EmptyHookOne()
		{
		}

		public static void EmptyHookTwo()
		{
		}
    }
}
