/*
 * Handlers for a maintenance dialog over cadastre owner tables in a SQL database. Table names are
 * built by putting Global.Functions.G_IKNtext in front of a short table name. One handler fills
 * empty crc and crc1 keys on owner rows with five UPDATE statements sent through Owner, committing
 * after each one and stopping with a rollback at the first failure. Another copies the checked
 * tables into OLD and OLD1 tables through oShellOkno after two confirmations. The others show
 * hidden controls or close the dialog.
 */
using System.Collections.Generic;
using XSharp;

public partial class DlgZmeny : VO.DialogWindow
{
	/// <summary>
	/// Metoda oprav databázy vlastníkov.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNaplnVLCRC_Cez_RC_PO(params __Usual[] args)
	{
		// Step one fills crc from evidpopl.rodcis where rc, with slashes removed and converted to
		// float, equals the row's ico. Only evidpopl rows with ico>0, prav='.T.' and a rodcis
		// listed in the G_DBESKRATKA table with ks='02' count.
		string cPrikaz = "";
		Global.Functions.oInfoOkno.info("Úprava databázy vlastníkov v KN-nastavenie CRC=rodcis");
		cPrikaz = "update  " + Global.Functions.G_IKNtext + "vl set crc=(select rodcis from evidpopl where ico>0  and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='02') and prav='.T.'";
		cPrikaz += " and convert(float,replace(rc,'/',''))=" + Global.Functions.G_IKNtext + "vl.ico)";
		// Only kpv=1 rows whose crc is still 0 change. The IN test means the subquery finds a
		// match, and the NOT IN test drops ico values matched by more than one evidpopl row, so
		// the subquery returns at most one value.
		cPrikaz += " where kpv=1 and crc=0 and ico>0 and ico  in (select convert(float,replace(rc,'/','')) from evidpopl where ico>0  and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='02') and prav='.T.')";
		cPrikaz += " and ico not IN (select convert(float,replace(rc,'/','')) from evidpopl where rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='02') and prav='.T.' and ico>0 group by convert(float,replace(rc,'/','')) having count(*)>1)";
		Global.Functions.oInfoOkno.info("Úprava databázy vlastníkov v KN - ICO", cPrikaz);
		// If a step fails, the info window is hidden, the open work is rolled back and the method
		// returns. Steps that already finished stay committed, because each one commits
		// separately.
		if (!XSharp.RT.Functions.Send(Owner, "StmtExec", cPrikaz))
		{
			Global.Functions.oInfoOkno.Hide();
			XSharp.RT.Functions.Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		// ZrusVLCRCIsNull runs after every step, before that step's commit.
		ZrusVLCRCIsNull();
		XSharp.RT.Functions.Send(Owner, "Commit");
		// Step two fills crc1 the same way, matching evidpopl on the row's rci instead of ico. Its
		// duplicate check counts evidpopl rows without the ico>0 filter that the SET subquery
		// uses.
		cPrikaz = "update  " + Global.Functions.G_IKNtext + "vl set crc1=(select rodcis from evidpopl where ico>0  and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='02') and prav='.T.'";
		cPrikaz += " and convert(FLOAT,replace(rc,'/',''))=" + Global.Functions.G_IKNtext + "vl.rci )";
		cPrikaz += " where kpv=1 and crc1=0 and rci>0 and rci IN (select convert(FLOAT,replace(rc,'/','')) from evidpopl where ico>0 and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='02') and prav='.T.') ";
		cPrikaz += " and rci not IN (select convert(float,replace(rc,'/','')) from evidpopl where rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='02') and prav='.T.' group by convert(float,replace(rc,'/','')) having count(*)>1)";
		Global.Functions.oInfoOkno.info("Úprava databázy vlastníkov v KN RCI", cPrikaz);
		if (!XSharp.RT.Functions.Send(Owner, "StmtExec", cPrikaz))
		{
			Global.Functions.oInfoOkno.Hide();
			XSharp.RT.Functions.Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		ZrusVLCRCIsNull();
		XSharp.RT.Functions.Send(Owner, "Commit");
		// Step three fills crc from kataster_ico by exact ico. It runs after step one, so a row
		// already filled from evidpopl no longer has crc=0 and keeps that value.
		cPrikaz = "update  " + Global.Functions.G_IKNtext + "vl set crc=(select rodcis from kataster_ico where ico= " + Global.Functions.G_IKNtext + "vl.ico)";
		cPrikaz += " where kpv=1 and crc=0 and ico>0 and ico IN (select ico from kataster_ico)";
		cPrikaz += " and ico not IN (select ico from kataster_ico group by ico having count(*)>1)";
		Global.Functions.oInfoOkno.info("Úprava databázy vlastníkov v KN", cPrikaz);
		if (!XSharp.RT.Functions.Send(Owner, "StmtExec", cPrikaz))
		{
			Global.Functions.oInfoOkno.Hide();
			XSharp.RT.Functions.Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		ZrusVLCRCIsNull();
		XSharp.RT.Functions.Send(Owner, "Commit");
		// Step four fills crc1 from kataster_ico, matched by rci.
		cPrikaz = "update  " + Global.Functions.G_IKNtext + "vl set crc1=(select rodcis from kataster_ico where ICO= " + Global.Functions.G_IKNtext + "vl.rci)";
		cPrikaz += " where kpv=1 and crc1=0 and rci>0 and rci IN (select ICO from kataster_ico)";
		cPrikaz += " and rci not IN (select ico from kataster_ico group by ico having count(*)>1)";
		Global.Functions.oInfoOkno.info("Úprava databázy vlastníkov v KN", cPrikaz);
		if (!XSharp.RT.Functions.Send(Owner, "StmtExec", cPrikaz))
		{
			Global.Functions.oInfoOkno.Hide();
			XSharp.RT.Functions.Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		ZrusVLCRCIsNull();
		XSharp.RT.Functions.Send(Owner, "Commit");
		// Step five fills crc1 from kataster_ico by ico. It only reaches rows whose crc1 is still
		// 0, so a match on rci in steps two and four wins over a match on ico.
		cPrikaz = "update  " + Global.Functions.G_IKNtext + "vl set crc1=(select rodcis from kataster_ico where ICO= " + Global.Functions.G_IKNtext + "vl.ico)";
		cPrikaz += " where kpv=1 and crc1=0 and ico>0 and ico IN (select ICO from kataster_ico)";
		cPrikaz += " and ico not IN (select ico from kataster_ico group by ico having count(*)>1)";
		Global.Functions.oInfoOkno.info("Úprava databázy vlastníkov v KN", cPrikaz);
		if (!XSharp.RT.Functions.Send(Owner, "StmtExec", cPrikaz))
		{
			Global.Functions.oInfoOkno.Hide();
			XSharp.RT.Functions.Send(Owner, "Rollback");
			return __Usual._NIL;
		}
		ZrusVLCRCIsNull();
		XSharp.RT.Functions.Send(Owner, "Commit");
		Global.Functions.oInfoOkno.Hide();
		return __Usual._NIL;
	}

	/// <summary>
	/// Návrat z dialógu.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		// Closes the dialog and returns the dialog itself wrapped as a usual.
		EndDialog();
		return __Usual.op_Implicit((object)this);
	}

	/// <summary>
	/// Odblokovanie tlačidiel.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOdblokuj(params __Usual[] args)
	{
		// Makes the maintenance controls visible. Nothing here hides them again.
		oCCbtnOldTabulky.Show();
		oCCbtnNovyKataster.Show();
		oDCsRDD.Show();
		oDCtxtRDD.Show();
		oCCbtnKatasterIco.Show();
		oCCbtnCreateCiselniky.Show();
		oCCbtnKontrolaCiselnikov.Show();
		oCCbtnOznacZmeny.Show();
		oDCchkBP.Show();
		oDCchkVL.Show();
		oDCchkCS.Show();
		oDCchkUZ.Show();
		oDCchkPA.Show();
		oCCbtnPovIco.Show();
		oCCbtnIND.Show();
		oDCtxtPovIco.Show();
		oDCtxtInd.Show();
		oCCbtnDiakritika.Show();
		oCCbtnEvidpoplICO.Show();
		oCCbtnNaplnVLCRC.Show();
		oCCbtnNaplnUZCRC.Show();
		FixedTextRow1.Show();
		FixedTextRow2.Show();
		FixedTextRow3.Show();
		FixedTextRow4.Show();
		FixedTextRow5.Show();
		oCCbtnAutomatickeNaplnenieVLCRC.Show();
		oCCbtnManualneNaplnenieVLCRC.Show();
		oCCbtnManualneNaplnenieVLCRC1.Show();
		oCCbtnManualneNaplnenieVLCRC2.Show();
		oCCbtnManualneNaplnenieVLCRC3.Show();
		oCCbtnBytVL.Show();
		return __Usual._NIL;
	}

	/// <summary>
	/// Keeps two snapshot generations of each checked table. First, for every table, the OLD copy
	/// goes into OLD1. Then, after a second confirmation, the live table goes into OLD.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOldTabulky(params __Usual[] args)
	{
		int j;
		string dPath;
		string cSqlStmt = "";
		bool lOK;
		List<string> aTables;
		dPath = "Príprava OLD tabuliek ";
		aTables = new List<string>();
		// Tables are added in the fixed order VL, PA, CS, BP, UZ. If no box is checked, both
		// prompts and the final OK message still appear, but no SQL runs.
		if (oDCchkVL.Value)
		{
			aTables.Add("VL");
		}
		if (oDCchkPA.Value)
		{
			aTables.Add("PA");
		}
		if (oDCchkCS.Value)
		{
			aTables.Add("CS");
		}
		if (oDCchkBP.Value)
		{
			aTables.Add("BP");
		}
		if (oDCchkUZ.Value)
		{
			aTables.Add("UZ");
		}
		// Builds the prompt text. For example, with VL and PA checked it becomes "Príprava OLD
		// tabuliek VL PA ".
		for (j = 0; j < aTables.Count; j++)
		{
			dPath += aTables[j] + " ";
		}
		// Declining sends Rollback and nothing has been changed yet.
		if (!UTILDZN.Functions.OznamOtazka(dPath, "DROP OLD1 - select into OLD1 from OLD - Chceš pokračovať ?"))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback"); //Rollback
			return __Usual._NIL;
		}
		// The OLD1 pass finishes for all tables before the second prompt. Declining that prompt
		// leaves OLD1 refreshed and OLD unchanged.
		for (j = 0; j < aTables.Count; j++)
		{
			// The drop is called with an extra false argument. A failed drop only shows a warning
			// and the loop goes on, because the OLD1 table may not exist yet.
			cSqlStmt = "drop table " + Global.Functions.G_IKNtext + aTables[j] + "OLD1";
			Global.Functions.oInfoOkno.info("Drop " + aTables[j] + "OLD1", cSqlStmt);
			lOK = XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSqlStmt, false);
			if (!lOK)
			{
				Global.Functions.oInfoOkno.Hide();
				UTILDZN.Functions.OZT("Chyba pri drop " + aTables[j] + "OLD1", "Pravdepodobne neexistujú OLD1 tabuľky");
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit"); //Commit

			// SELECT INTO creates the OLD1 table anew from OLD. For VL this is G_IKNtext +
			// "VLOLD1" built from G_IKNtext + "VLOLD". A failure here rolls back and stops, but
			// copies of earlier tables stay committed.
			cSqlStmt = "select * into " + Global.Functions.G_IKNtext + aTables[j] + "OLD1 from " + Global.Functions.G_IKNtext + aTables[j] + "OLD";
			Global.Functions.oInfoOkno.info(aTables[j] + "OLD DO " + aTables[j] + "OLD1", cSqlStmt);
			lOK = XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSqlStmt);
			if (!lOK)
			{
				Global.Functions.oInfoOkno.Hide();
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback"); //Rollback
				return __Usual._NIL;
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit"); //Commit
		}
		if (!UTILDZN.Functions.OznamOtazka(dPath, "DROP OLD - select into OLD from VL,PA,CS,BP,UZ - Chceš pokračovať ?"))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback"); //Rollback
			return __Usual._NIL;
		}
		for (j = 0; j < aTables.Count; j++)
		{
			// OLD is dropped only after its contents were copied into OLD1 above, so the previous
			// snapshot is kept for one more generation.
			cSqlStmt = "drop table " + Global.Functions.G_IKNtext + aTables[j] + "OLD";
			Global.Functions.oInfoOkno.info("Drop " + aTables[j] + "OLD", cSqlStmt);
			lOK = XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSqlStmt, false);
			if (!lOK)
			{
				Global.Functions.oInfoOkno.Hide();
				UTILDZN.Functions.OZT("Chyba pri drop " + aTables[j] + "OLD", "Pravdepodobne neexistujú OLD tabuľky");
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit"); //Commit

			// Copies the live table into a new OLD table. A failure aborts the same way as in the
			// OLD1 pass.
			cSqlStmt = "select * into " + Global.Functions.G_IKNtext + aTables[j] + "OLD from " + Global.Functions.G_IKNtext + aTables[j];
			Global.Functions.oInfoOkno.info(aTables[j] + " DO " + aTables[j] + "OLD", cSqlStmt);
			lOK = XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSqlStmt);
			if (!lOK)
			{
				Global.Functions.oInfoOkno.Hide();
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback"); //Rollback
				return __Usual._NIL;
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit"); //Commit
		}
		// The OK message appears only when every copy succeeded. A failed drop does not prevent
		// it.
		Global.Functions.oInfoOkno.Hide();
		UTILDZN.Functions.OZT("Príprava OLD,OLD1 tabuliek", "OK");
		return __Usual._NIL;
	}
}
