/*
 * Deletes and recalculates records for a contract data window, working through its Server and
 * Owner by late-bound calls. The delete action removes the current row with an SQL delete keyed on
 * its tmst value, journals and commits it, then either leaves via _Návrat when no rows remain or
 * reopens the window at the next row's tmst. The recalculation runs a caller-supplied select and
 * fills one working object per row through F2_CaseFormat, then recomputes the tax. Unless only
 * checking, it updates, journals and commits changed rows, and it builds a text report of them.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.RDD;
using VO;

public partial class ContractDataWindow : VO.DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Vymaž_vetu([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x)
	{
		__Usual _jeeof;
		string _mst;
		__Usual _rodcis;
		__Usual _dan;
		string _krok;
		string _mst1;
		VO.TextBox _msg;
		bool _l;
		__Usual _pocet;
		// The current record number is compared with the record count later to tell whether this
		// is the last row, which has no successor to reposition to.
		_jeeof = XSharp.RT.Functions.IVarGet(Server, "RECNO");
		_mst = "";
		_rodcis = XSharp.RT.Functions.IVarGet(Server, "rodcis");
		_dan = XSharp.RT.Functions.IVarGet(Server, "p_dan");
		_krok = "";
		_mst1 = "";
		_pocet = XSharp.RT.Functions.IVarGet(Server, "reccount");
		// Any answer other than 6 from this confirmation box ends the method before anything is
		// touched.
		_msg = new VO.TextBox(this.Owner, "Vymazanie", "Skutočne chceš vymazať?") { @Type = 36 };
		if ( _msg.Show() != 6 )
		{
			return __Usual._NIL;
		}
		XSharp.RT.Functions.__InternalSend(Global.Functions.oHodinyOkno, "Info", new __Usual[]{"stocne", "Vymazanie vety"});
		_mst = (string)XSharp.RT.Functions.IVarGet(Server, "tmst");
		// For a non-last row the server steps forward to read the next row's tmst and then steps
		// back, so the cursor is again on the row being deleted.
		if ( _jeeof==_pocet )
		{
			_mst1 = "EOF";
		}
		else
		{
			XSharp.RT.Functions.__InternalSend(Server, "skip", new __Usual[0]);
			if ( !(bool)XSharp.RT.Functions.IVarGet(Server, "EOF") )
		    {
				_mst1 = (string)XSharp.RT.Functions.IVarGet(Server, "tmst");
				XSharp.RT.Functions.__InternalSend(Server, "skip", new __Usual[]{-1});
			}
		}
		// Single quotes in tmst are doubled so the value stays one SQL literal, and a null tmst
		// becomes an empty literal; the table name comes from G_FORMAT[0].
		_krok = "delete from "+(string)Global.Functions.G_FORMAT[0]+" where tmst='"+(_mst ?? "").Replace("'", "''")+"'";
		_l = (bool)XSharp.RT.Functions.__InternalSend(this.Owner, "StmtExec", new __Usual[]{_krok});
		// On failure the transaction is rolled back and no journal entry is written.
		if ( !_l )
		{
			XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
			return __Usual._NIL;
		}
		else
		{
			// Dropping the count by one makes zero mean the deleted row was the table's last.
			_pocet -= 1;
			// The journal entry is written before Commit, so it lands in the same transaction as
			// the delete, carrying the old tax _dan.
			XSharp.RT.Functions.__InternalSend(this.Owner, "P_Zurnal", new __Usual[]{_mst, Global.Functions.CCODE, _rodcis, "V", "M", Global.Functions.G_FORMAT[0], 0, __Usual._NIL, _dan});
			XSharp.RT.Functions.__InternalSend(this.Owner, "Commit", new __Usual[0]);
			if ( _pocet==0 )
			{
				XSharp.RT.Functions.__InternalSend(Global.Functions.oHodinyOkno, "hide", new __Usual[0]);
				this._Návrat(-1);
				return __Usual._NIL;
			}
			else
			{
				XSharp.RT.Functions.__InternalSend(Global.Functions.oHodinyOkno, "hide", new __Usual[0]);
				// The reopened window is positioned by _mst1, which is the next row's tmst, "EOF",
				// or empty.
				UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, _mst1, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
				return this;
			}
		}
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pstring", "IbaKontrola", "BezDialogu" })]
	public virtual __Usual CelkPrepocet([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x)
	{
		int _parameters;
		__Usual _pstring;
		__Usual _IbaKontrola;
		__Usual _BezDialogu;
		__Float _stpDan;
		__Float _stnDan;
		int _poc;
		int _pocpoc;
		string _msg;
		string _msg1;
		string _napos;
		int _poz;
		int _pczp;
		SQLSelect _pucr;
		__Usual _pokno;
		__Usual _MsgO;
		string _keyMsgO;
		__Usual _oznam;
		// Missing trailing arguments become NIL, and NIL for IbaKontrola or BezDialogu is treated
		// as false.
		_parameters = x == null ? 0 : x.Length;
		_pstring = _parameters<1 ? __Usual._NIL : x[0];
		_IbaKontrola = _parameters<2 ? __Usual._NIL : x[1];
		_BezDialogu = _parameters<3 ? __Usual._NIL : x[2];
		_msg = "";
		_msg1 = "";
		_napos = "";
		_pocpoc = 0;
		_napos = _msg+"   "+XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today())+"   "+XSharp.Core.Functions.Time()+"\r\n"+"\r\n";
		_napos += "   VS          Pôv.daň         Nová daň          Rozdiel Dátum oslob. Osl.suma\r\n"+"\r\n";
		_stpDan = 0;
		_stnDan = 0;
		_pokno = Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "init");
		_msg = (string)(Global.Functions.G_FORMAT[0]+(__Usual)"- celkový prepočet");
		// Without a dialog the mode is forced to "Vsetky", so every row goes through the update
		// branch.
		if ( _BezDialogu!=__Usual._NIL&&(bool)_BezDialogu )
		{
			_keyMsgO = "Vsetky";
		}
		else
		{
			_MsgO = new DialogPrepocet(this, Global.Functions.G_FORMAT[0]);
			if ( _IbaKontrola!=__Usual._NIL&&(bool)_IbaKontrola )
			{
				XSharp.RT.Functions.__InternalSend(_MsgO, "IbaKontrola", new __Usual[0]);
			}
			XSharp.RT.Functions.__InternalSend(_MsgO, "show", new __Usual[0]);
			// "Navrat" from the dialog cancels before any select is run.
			if ( XSharp.RT.Functions.IVarGet(_MsgO, "eDialogprepocet")==("Navrat") )
			{
				return __Usual._NIL;
			}
			_keyMsgO = (string)XSharp.RT.Functions.IVarGet(_MsgO, "eDialogprepocet");
		}
		_pucr = new SQLSelect(_pstring, Global.Functions.oSpojenie1);
		_pucr.Execute();
		if ( !(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, _pucr) )
		{
			return __Usual._NIL;
		}
		_poz = 0;
		_pczp = (int)_pucr.RecCount ;

		_oznam = new TestOznam(Global.Functions.oShellOkno);
		XSharp.RT.Functions.__InternalSend(_oznam, "Info", new __Usual[]{XSharp.RT.Functions.Str(_poz,6)+"/"+XSharp.RT.Functions.Str(_pczp,6), _msg});
		XSharp.RT.Functions.__InternalSend(_oznam, "show", new __Usual[0]);


		while ( !(bool)_pucr.EoF )
		{
			_poz = (int)((double)_poz+1);
			// The VS is read before F2_CaseFormat fills the working object and is read again
			// later. A mismatch is reported, counted, and stops the loop.
			_poc = (int)_pucr.FIELDGET((ControlSymbols._rodcis));
			Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "napln", _pokno, _pucr);
			_stpDan = (double)_pucr.FIELDGET((ControlSymbols.PDan));
			_stnDan = (double)XSharp.RT.Functions.__InternalSend(_pokno, "PrepocetDane", new __Usual[]{_IbaKontrola});
			// Progress refreshes only every 20th row, e.g. at 20 and 40 of 57.
			if ( _poz%20==0 )
			{
				XSharp.RT.Functions.__InternalSend(_oznam, "Info", new __Usual[]{XSharp.RT.Functions.Str(_poz,6)+"/"+XSharp.RT.Functions.Str(_pczp,6), _msg});
			}
			// Taxes are compared as 15-wide, 2-decimal strings, so 100.004 and 100.00 both give
			// "100.00" and count as equal.
			if ( XSharp.RT.Functions.Str(_stpDan,15,2)!=XSharp.RT.Functions.Str(_stnDan,15,2)||_keyMsgO==("Vsetky") )
			{
				if ( _poc!=_pucr.FIELDGET((ControlSymbols._rodcis)) )
				{
					_msg1 = "VS databázy:"+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(_poc))+"  VS okna:"+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(_pucr.FIELDGET((ControlSymbols._rodcis))))+"\n";
					UtilityFunctions.Functions.OZT("!!! Chyba pri celk.prepočte - rozdielne údaje databázy a okna (VS)", _msg1);
					_pocpoc+=1;
					break;
				}
				else if ( !(_IbaKontrola!=__Usual._NIL&&(bool)_IbaKontrola) )
				{
					Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "update", _pokno, _pucr);
					XSharp.RT.Functions.__InternalSend(this.Owner, "P_Zurnal", new __Usual[]{_pucr.FIELDGET((ControlSymbols.Tmst)), Global.Functions.CCODE, _pucr.FIELDGET((ControlSymbols._rodcis)), "U", "M", Global.Functions.G_FORMAT[0], _stnDan, __Usual._NIL, _stpDan});
					XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "commit", new __Usual[0]);
				}
				// Report lines and the error count grow only without G_PRIVILEG. Their difference
				// is old minus new, e.g. 120.00 and 100.00 give 20.00.
				if ( !(Global.Functions.G_PRIVILEG) )
				{
					_pocpoc+=1;
					_napos += XSharp.RT.Functions.Str(_pucr.FIELDGET((ControlSymbols._rodcis)),7)+"  "+XSharp.RT.Functions.Str(_stpDan,15,2)+"  "+XSharp.RT.Functions.Str(_stnDan,15,2)+"  "+XSharp.RT.Functions.Str(_stpDan-_stnDan,15,2)+"\r\n";
				}
			}
			_pucr.Skip();
		}
		_pucr.Close();
		XSharp.RT.Functions.__InternalSend(_oznam, "EndWindow", new __Usual[]{true});
		// A zero count prints "Bez závad", which also happens when privileged rows were updated
		// but not counted.
		if ( _pocpoc==0 )
		{
			UtilityFunctions.Functions.OZT("Kontrola", "Bez závad");
		}
		else
		{
			// The collected report is shown only when the dialog was used.
			if ( _BezDialogu==__Usual._NIL||!(bool)_BezDialogu )
			{
				UtilityFunctions.Functions.ZobrazCezWrite(_napos);
			}
		}
		return __Usual._NIL;
	}

}
