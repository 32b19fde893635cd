/*
 * Fills the owner identifier columns crc and crc1 of the vl table (named with the G_IKNtext
 * prefix) with rodcis values from evidpopl and kataster_ico, using a chain of SQL UPDATE
 * statements sent to the dialog's Owner. btnNaplnVLCRC runs the whole process. After the user
 * confirms, it can zero both columns, list evidpopl rows without an ico, run the _Cez_RC_PO pass
 * and, when oDCchkIcoRodcis is checked, the btnNaplnVLCRC_Cez_RC_FO pass, and then run its own
 * ico-based updates. Each filling update touches only rows whose target column is still 0, so
 * values set by earlier steps are kept. Every successful statement is followed by ZrusVLCRCIsNull
 * and Commit; a failure hides the info window, sends Rollback and returns NIL.
 */
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static Utilities.Functions;
using static Global.Functions;

public partial class DlgZmeny : DialogWindow
{

	/// <summary>
	/// Returns NIL on every path except one: when the user declines after seeing the list of
	/// evidpopl rows without ico, it returns the dialog itself.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNaplnVLCRC(params __Usual[] _args)
	{
		string cQuery = "";
		string cRecords = "";
		string cSuccess = "";
		SQLSelect oSQLSelect;
		cSuccess = "";
		// If the user declines here, Rollback is sent before any statement has run.
		if (!(bool)OznamOtazka("Úprava databázy VL set CRC,CRC1 cez RC v Evidpopl", "Chceš pokračovať ?"))
		{
			Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		if ((bool)OznamOtazka("Úprava databázy VL set CRC,CRC1", "Chceš nulovať CRC vo VL ?"))
		{
			// Zeroing every row means the later steps, which fill only where crc or crc1 is 0,
			// recompute the whole table instead of only the gaps.
			cQuery = "update  " + G_IKNtext + "vl set crc=0,crc1=0";
			if (!(bool)Send(Owner, "StmtExec", cQuery))
			{
				Send(Owner, "Rollback");
				return __Usual._NIL;
			}
			Send(Owner, "Commit");
		}
		// Finds evidpopl entries with ico 0 whose rodcis appears in G_DBESKRATKA with ks '02'; the
		// ico-based steps below cannot match these.
		cRecords = "select rodcis,priezvisko from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and ico=0 ";
		oSQLSelect = new SQLSelect(cRecords, new __Usual(oSpojenie1));
		oSQLSelect.Execute();
		if (!(bool)ShowSelError_xide(false, false, new __Usual(oSQLSelect)))
		{
			return __Usual._NIL;
		}
		// BoF and EoF both true means the result is empty and the loop is skipped.
		if (!((bool)oSQLSelect.BoF && (bool)oSQLSelect.EoF))
		{
			while (!(bool)oSQLSelect.EoF)
			{
				// Appends one line per entry in the form rodcis/priezvisko, such as "1234/Novak".
				// The numeric rodcis goes through Str and AllTrim to become text.
				cSuccess = cSuccess + XSharp.Core.Functions.AllTrim(Str(oSQLSelect.FIELDGET(DatabaseColumns._rodcis))) + "/" + XSharp.Core.Functions.AllTrim((string)oSQLSelect.FIELDGET(DatabaseColumns._priezvisko)) + "\n";
				oSQLSelect.Skip();
			}
		}
		oSQLSelect.Close();
		// An empty cSuccess means no such entries were found, so no question is asked.
		if (!Empty(cSuccess))
		{
			if (!(bool)OznamOtazka("Chceš pokračovať?", "Evidpopl obsahuje poplatníkov s nezadaným RČ/IČO- je nutná oprava\r\n\r\n" + cSuccess))
			{
				return new __Usual(this);
			}
		}
		// These passes run before the ico steps, and the ico steps fill only zero columns, so
		// values these passes set take precedence.
		btnNaplnVLCRC_Cez_RC_PO();
		if ((bool)oDCchkIcoRodcis.Value)
		{
			btnNaplnVLCRC_Cez_RC_FO();
		}
		// Declining here returns without Rollback; the commits already sent by the earlier passes
		// stay in place.
		if (!(bool)OznamOtazka("Úprava databázy VL set CRC cez ICO v Evidpopl", "Chceš pokračovať ?"))
		{
			return __Usual._NIL;
		}
		oInfoOkno.info("Úprava databázy vlastníkov v KN-nastavenie CRC=rodcis");
		// Sets crc from the evidpopl row whose ico equals vl.ico and whose first three letters of
		// priezv_bez_abc match those of vlabezdiakritiky. Only rows with kpv=3 and crc 0 are
		// affected. The NOT IN on the key ico plus three letters, for example "12345NOV", skips
		// keys shared by several evidpopl rows, so the scalar subquery yields at most one rodcis.
		cQuery = "update  " + G_IKNtext + "vl set crc=(select rodcis from evidpopl where ico>0  and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.'";
		cQuery = cQuery + " and ico=" + G_IKNtext + "vl.ico and Left(priezv_bez_abc,3)=Left(" + G_IKNtext + "vl.vlabezdiakritiky,3))";
		cQuery = cQuery + " where crc=0 and kpv=3 and ico>0 and ico in (select ico from evidpopl where ico>0  and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.')";
		cQuery = cQuery + " and ltrim(str(ico))+left(vlabezdiakritiky,3) not IN (select ltrim(str(ico))+left(priezv_bez_abc,3) from evidpopl";
		cQuery = cQuery + " where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.' group by ltrim(str(ico))+left(priezv_bez_abc,3) having count(*)>1)";
		oInfoOkno.info("Úprava databázy vlastníkov v KN - ICO", cQuery);
		if (!(bool)Send(Owner, "StmtExec", cQuery))
		{
			oInfoOkno.Hide();
			Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			// ZrusVLCRCIsNull is called after every successful update and before its Commit, in
			// both methods.
			ZrusVLCRCIsNull();
			Send(Owner, "Commit");
			// Sets crc1 from the evidpopl row whose ico equals vl.rci, without any name check. Any
			// rci carried by more than one qualifying evidpopl row is skipped, so there is a
			// single match.
			cQuery = "update  " + G_IKNtext + "vl set crc1=(select rodcis from evidpopl where ico>0  and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.' and ico=" + G_IKNtext + "vl.rci)";
			cQuery = cQuery + " where crc1=0 and kpv=3 and rci>0 and rci in (select ico from evidpopl where ico>0  and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.')";
			cQuery = cQuery + " and rci not IN (select ico from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.' group by ico having count(*)>1)";
			oInfoOkno.info("Úprava databázy vlastníkov v KN - ICO", cQuery);
			if (!(bool)Send(Owner, "StmtExec", cQuery))
			{
				oInfoOkno.Hide();
				Send(Owner, "Rollback");
				return __Usual._NIL;
			}
			else
			{
				ZrusVLCRCIsNull();
				Send(Owner, "Commit");
				// Fallback for rows whose crc is still 0: looks up kataster_ico by icoU, with
				// duplicate icoU values excluded.
				cQuery = "update  " + G_IKNtext + "vl set crc=(select rodcis from kataster_ico where icoU= " + G_IKNtext + "vl.ico)";
				cQuery = cQuery + " where crc=0 and kpv=3 and ico>0 and ico IN (select icoU from kataster_ico)";
				cQuery = cQuery + " and ico not IN (select icoU from kataster_ico group by icoU having count(*)>1)";
				oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
				if (!(bool)Send(Owner, "StmtExec", cQuery))
				{
					oInfoOkno.Hide();
					Send(Owner, "Rollback");
					return __Usual._NIL;
				}
				else
				{
					ZrusVLCRCIsNull();
					Send(Owner, "Commit");
					// The same kataster_ico lookup, this time filling crc1 through vl.rci.
					cQuery = "update  " + G_IKNtext + "vl set crc1=(select rodcis from kataster_ico where icoU= " + G_IKNtext + "vl.rci)";
					cQuery = cQuery + " where crc1=0 and kpv=3 and rci>0 and rci IN (select icoU from kataster_ico)";
					cQuery = cQuery + " and rci not IN (select icoU from kataster_ico group by icoU having count(*)>1)";
					oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
					if (!(bool)Send(Owner, "StmtExec", cQuery))
					{
						oInfoOkno.Hide();
						Send(Owner, "Rollback");
						return __Usual._NIL;
					}
					else
					{
						ZrusVLCRCIsNull();
						Send(Owner, "Commit");
						// Resets crc1 when it merely repeats crc, so a second identifier survives
						// only when it differs. This also reopens those rows for the next step.
						cQuery = "update  " + G_IKNtext + "vl set crc1=0 where crc1>0 and CRC=CRC1";
						oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
						if (!(bool)Send(Owner, "StmtExec", cQuery))
						{
							oInfoOkno.Hide();
							Send(Owner, "Rollback");
							return __Usual._NIL;
						}
						else
						{
							ZrusVLCRCIsNull();
							Send(Owner, "Commit");
							cQuery = "update  " + G_IKNtext + "vl set crc1=(select rodcis from kataster_ico where icoU= " + G_IKNtext + "vl.ico)";
							cQuery = cQuery + " where crc1=0 and kpv=3 and ico>0 and ico IN (select icoU from kataster_ico)";
							cQuery = cQuery + " and ico not IN (select icoU from kataster_ico group by icoU having count(*)>1)";
							oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
							if (!(bool)Send(Owner, "StmtExec", cQuery))
							{
								oInfoOkno.Hide();
								Send(Owner, "Rollback");
								return __Usual._NIL;
							}
							else
							{
								ZrusVLCRCIsNull();
								Send(Owner, "Commit");
								cQuery = "update  " + G_IKNtext + "vl set crc1=0 where crc1>0 and CRC=CRC1";
								oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
								if (!(bool)Send(Owner, "StmtExec", cQuery))
								{
									oInfoOkno.Hide();
									Send(Owner, "Rollback");
									return __Usual._NIL;
								}
								else
								{
									ZrusVLCRCIsNull();
									Send(Owner, "Commit");
									// Success path: hides the progress window and shows the end
									// message.
									oInfoOkno.Hide();
									OZT("btnNaplnVLCRC", "KOniec");
									return __Usual._NIL;
								}
							}
						}
					}
				}
			}
		}
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNaplnVLCRC_Cez_RC_FO(params __Usual[] _args)
	{
		string cQuery = "";
		oInfoOkno.info("Úprava databázy vlastníkov v KN-nastavenie CRC=rodcis");
		cQuery = "update  " + G_IKNtext + "vl set crc=(select rodcis from evidpopl where ico>0  and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.'";
		cQuery = cQuery + " and convert(float,replace(rc,'/',''))=" + G_IKNtext + "vl.ico)";
		cQuery = cQuery + " where crc=0 and ico>0 and ico  in (select convert(float,replace(rc,'/','')) from evidpopl where ico>0  and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.')";
		// Skips converted rc values that occur more than once, so the subquery in the SET clause
		// returns a single rodcis.
		cQuery = cQuery + " and ico not IN (select convert(float,replace(rc,'/','')) from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.' and ico>0 group by convert(float,replace(rc,'/','')) having count(*)>1)";
		oInfoOkno.info("Úprava databázy vlastníkov v KN - ICO", cQuery);
		if (!(bool)Send(Owner, "StmtExec", cQuery))
		{
			oInfoOkno.Hide();
			Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			ZrusVLCRCIsNull();
			Send(Owner, "Commit");
			// The same rc matching, filling crc1 through vl.rci.
			cQuery = "update  " + G_IKNtext + "vl set crc1=(select rodcis from evidpopl where ico>0  and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.'";
			cQuery = cQuery + " and convert(FLOAT,replace(rc,'/',''))=" + G_IKNtext + "vl.rci )";
			cQuery = cQuery + " where crc1=0 and rci>0 and rci IN (select convert(FLOAT,replace(rc,'/','')) from evidpopl where ico>0 and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.') ";
			cQuery = cQuery + " and rci not IN (select convert(float,replace(rc,'/','')) from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.' group by convert(float,replace(rc,'/','')) having count(*)>1)";
			oInfoOkno.info("Úprava databázy vlastníkov v KN RCI", cQuery);
			if (!(bool)Send(Owner, "StmtExec", cQuery))
			{
				oInfoOkno.Hide();
				Send(Owner, "Rollback");
				return __Usual._NIL;
			}
			else
			{
				ZrusVLCRCIsNull();
				Send(Owner, "Commit");
				// Here kataster_ico is matched on its ico column, not on icoU as in the main
				// method.
				cQuery = "update  " + G_IKNtext + "vl set crc=(select rodcis from kataster_ico where ico= " + G_IKNtext + "vl.ico)";
				cQuery = cQuery + " where crc=0 and ico>0 and ico IN (select ico from kataster_ico)";
				cQuery = cQuery + " and ico not IN (select ico from kataster_ico group by ico having count(*)>1)";
				oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
				if (!(bool)Send(Owner, "StmtExec", cQuery))
				{
					oInfoOkno.Hide();
					Send(Owner, "Rollback");
					return __Usual._NIL;
				}
				else
				{
					ZrusVLCRCIsNull();
					Send(Owner, "Commit");
					cQuery = "update  " + G_IKNtext + "vl set crc1=(select rodcis from kataster_ico where ICO= " + G_IKNtext + "vl.rci)";
					cQuery = cQuery + " where crc1=0 and rci>0 and rci IN (select ICO from kataster_ico)";
					cQuery = cQuery + " and rci not IN (select ico from kataster_ico group by ico having count(*)>1)";
					oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
					if (!(bool)Send(Owner, "StmtExec", cQuery))
					{
						oInfoOkno.Hide();
						Send(Owner, "Rollback");
						return __Usual._NIL;
					}
					else
					{
						ZrusVLCRCIsNull();
						Send(Owner, "Commit");
						// Fills crc1 still at 0 from kataster_ico by vl.ico, typically for rows
						// whose rci found no match.
						cQuery = "update  " + G_IKNtext + "vl set crc1=(select rodcis from kataster_ico where ICO= " + G_IKNtext + "vl.ico)";
						cQuery = cQuery + " where crc1=0 and ico>0 and ico IN (select ICO from kataster_ico)";
						cQuery = cQuery + " and ico not IN (select ico from kataster_ico group by ico having count(*)>1)";
						oInfoOkno.info("Úprava databázy vlastníkov v KN", cQuery);
						if (!(bool)Send(Owner, "StmtExec", cQuery))
						{
							oInfoOkno.Hide();
							Send(Owner, "Rollback");
							return __Usual._NIL;
						}
						else
						{
							ZrusVLCRCIsNull();
							Send(Owner, "Commit");
							oInfoOkno.Hide();
							return __Usual._NIL;
						}
					}
				}
			}
		}
	}

}
