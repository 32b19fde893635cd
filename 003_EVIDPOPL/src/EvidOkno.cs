/*
 * For each row of the table named by G_FORMAT[0], checks that its p_dan equals the sum of sumadokl
 * over the matching records in doklady. The rows come from one select on oSpojenie1, and each row
 * runs its own sum query. Each mismatch sets IsIndexed to true and is appended to the shared buf
 * text.
 */
using XSharp;
using VO;

public partial class EvidOkno : DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kontrola_integrity_autvytvoreniedokladov(params __Usual[] args)
	{
		SQLSelect sqlSelect;
		string cSQL;
		string cWhere;
		string vs;
		string rod;
		__Float sumaDokladov;

		cSQL = "Select rodcis,rodcis1,p_dan from " + (string)Global.Functions.G_FORMAT[0];
		sqlSelect = new SQLSelect(cSQL, Global.Functions.oSpojenie1); sqlSelect.Execute();

		// When this check returns false, the query text is reported with a message and no rows are
		// read.
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, sqlSelect))
		{
			AssessmentUtils.Functions.OZT("Chyba pri kontrole dokladov", cSQL);
		}
		else
		{
			// BoF and EoF both true means no rows, so the loop is skipped and the select is only
			// closed.
			if (!((bool)sqlSelect.BoF && (bool)sqlSelect.EoF))
			{
				while (!(bool)sqlSelect.EoF)
				{
					rod = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sqlSelect.FIELDGET(FieldSymbols._rodcis)));
					vs = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sqlSelect.FIELDGET(FieldSymbols._rodcis1)));

					// Matches the row's rodcis to doklady.rodcis and its rodcis1 to
					// doklady.rodcis2, then adds the global KS and year conditions and keeps only
					// DruhPredpisu '6'.
					cWhere = "rodcis=" + rod;
					cWhere = cWhere + " and rodcis2=" + vs;
					cWhere = cWhere + " and " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
					cWhere = cWhere + " and DruhPredpisu='6'";

					sumaDokladov = (__Float)AssessmentUtils.Functions.SelectValueNumeric("doklady", "sum(sumadokl) as sumadokl", cWhere);
					if (__Usual.__InexactNotEquals(sumaDokladov, sqlSelect.FIELDGET(FieldSymbols._p_dan)))
					{
						IsIndexed = true;
						if (XSharp.Core.Functions.At("", buf) == 0)
						{
							buf = buf + ("\r\n[" + (string)Global.Functions.G_FORMAT[0] + "] Suma predpisu sa nerovná sume dokladov " + "\r\n");
						}
						buf = buf + "VS:" + rod + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sqlSelect.FIELDGET(FieldSymbols._rodcis1)));
						// Both sums are formatted to width 12 with 2 decimals and then trimmed.
						buf = buf + ("  Suma predpisu:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sqlSelect.FIELDGET(FieldSymbols._p_dan), 12, 2)) + " Suma dokladov:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sumaDokladov, 12, 2))) + "\r\n";
					}
					sqlSelect.Skip();
				}
			}

			sqlSelect.Close();
		}

		return this;
	}
}
