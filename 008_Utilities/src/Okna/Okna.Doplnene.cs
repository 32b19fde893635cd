// Part 008 (Utilities): the window helpers and the windows/menus the parts use that the first commit lacks
// (ShellOkno's constructor, TestOznam, W_Notifikacia, DialogDovod, CisUlicList, UPDMENU, UHRMENU, ZSPLATKY_UPDATEMENU, ZAPMENU),
// written from their callers.
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

// the constructor arguments of a VO window: Init(oOwner, uExtra) of a dialog, Init(oWindow, iCtlID, oServer, uExtra) of a data window
internal static class VoArgs
{
	/// <summary>
	/// Returns the i-th constructor or method argument, or NIL when the array is null or too short.
	/// For example, Arg(args, 2) on a one-element array gives NIL, so a window built with only its
	/// owner still constructs, and callers test IsNil instead of catching an index error.
	/// </summary>
	public static __Usual Arg(__Usual[] args, int i)
	{
		return args != null && args.Length > i ? args[i] : __Usual._NIL;
	}

	// the inner size of the window the controls need
	public static void Plocha(Window w, int nSirka, int nVyska)
	{
		// Sets the client area of the underlying form, without border and caption. The controls
		// sit at fixed pixel positions, so each size is chosen to enclose the lowest control: in
		// TestOznam the second label ends at 36 + 20 = 56, inside a height of 66.
		w.NativeForm.ClientSize = new System.Drawing.Size(nSirka, nVyska);
	}
}

public partial class ShellOkno
{
	// VO: ShellOkno{oApp}: the main window; 003/004 subclass it with : base(args)
	public ShellOkno(params __Usual[] args) : base(args)
	{
		// The caption is set before PostInit runs, so PostInit can replace it.
		Caption = "DaP";
		// PostInit gets the same constructor arguments the base received.
		PostInit(args);
	}
}

// "please wait" box: info(cTitle, cText) shows what runs now; Hide/EndWindow when done
public partial class TestOznam : DialogWindow
{
	protected FixedText oDCtxt1;
	protected FixedText oDCtxt2;

	/// <summary>
	/// The owner is the first argument, and the third argument is false here, while W_Notifikacia
	/// and DialogDovod pass true.
	/// </summary>
	public TestOznam(params __Usual[] args) : base(VoArgs.Arg(args, 0), "TestOznam", false)
	{
		// Two label lines, each 360 wide inside the 380-wide client area, at y 10 and y 36. info
		// fills them.
		oDCtxt1 = new FixedText(this, "txt1", new Point(10, 10), new Dimension(360, 20), "");
		oDCtxt2 = new FixedText(this, "txt2", new Point(10, 36), new Dimension(360, 20), "");
		VoArgs.Plocha(this, 380, 66);
		Caption = "Čakaj";
	}

	[ClipperCallingConvention(new string[] { "ptxt1", "ptxt2" })]
	public virtual __Usual info(params __Usual[] x)
	{
		// A NIL argument blanks its line instead of leaving earlier text. So info("Počítam")
		// clears the second label.
		oDCtxt1.Caption = RT.IsNil(VoArgs.Arg(x, 0)) ? "" : RT.AsString(VoArgs.Arg(x, 0));
		oDCtxt2.Caption = RT.IsNil(VoArgs.Arg(x, 1)) ? "" : RT.AsString(VoArgs.Arg(x, 1));
		return this;
	}
}

// notification to the sender of an UPVS filing: accepted (E_Prijatie "OK") or not, its text, by e-mail/eDesk
public partial class W_Notifikacia : DialogWindow
{
	/// <summary>
	/// These are the dialog's results, which the caller reads after the dialog ends. E_Prijatie is
	/// "OK" or "CHYBA" after btnOK and "" after btnNavrat. The two check boxes are reported
	/// separately, so both may be true.
	/// </summary>
	public __Usual E_Prijatie = "";
	public __Usual E_TextNotifikacie = "";
	public __Usual E_chkEdesk = false;
	public __Usual E_chkEdesk1 = false;
	protected FixedText oDCtxtId;
	protected RadioButton oCCRadioOK;
	protected RadioButton oCCRadioChyba;
	protected MultiLineEdit oDCTextNotifikacie;
	protected CheckBox oDCchkEdesk;
	protected CheckBox oDCchkEdesk1;
	protected PushButton oCCbtnOK;
	protected PushButton oCCbtnNavrat;

	public W_Notifikacia(params __Usual[] args) : base(VoArgs.Arg(args, 0), "W_Notifikacia", true)
	{
		// The second constructor argument is the filing id. NIL becomes "", so the caption then
		// reads "Notifikácia ".
		string cId = RT.IsNil(VoArgs.Arg(args, 1)) ? "" : Core.AllTrim(RT.AsString(VoArgs.Arg(args, 1)));
		oDCtxtId = new FixedText(this, "txtId", new Point(10, 10), new Dimension(420, 20), "Podanie " + cId);
		oCCRadioOK = new RadioButton(this, "RadioOK", new Point(10, 36), new Dimension(420, 22), "Podanie je správne a úplné");
		oCCRadioChyba = new RadioButton(this, "RadioChyba", new Point(10, 62), new Dimension(420, 22), "Podanie nie je správne alebo úplné");
		oDCTextNotifikacie = new MultiLineEdit(this, "TextNotifikacie", new Point(10, 90), new Dimension(420, 110));
		oDCchkEdesk = new CheckBox(this, "chkEdesk", new Point(10, 206), new Dimension(420, 22), "Zaslať notifikáciu o správnosti (e-mail/eDesk)");
		oDCchkEdesk1 = new CheckBox(this, "chkEdesk1", new Point(10, 232), new Dimension(420, 22), "Zaslať notifikáciu o nesprávnosti (e-mail/eDesk)");
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 264), new Dimension(110, 26), "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 264), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 450, 300);
		Caption = "Notifikácia " + cId;
		// The defaults are "accepted" with the text "Podanie <id> bolo prijaté.". A user who only
		// presses OK sends that.
		oCCRadioOK.Value = true;
		oDCTextNotifikacie.Value = "Podanie " + cId + " bolo prijaté.";
	}

	public virtual __Usual btnOK(params __Usual[] x)
	{
		// Any state other than RadioOK checked yields "CHYBA".
		E_Prijatie = (bool)oCCRadioOK.Value ? "OK" : "CHYBA";
		E_TextNotifikacie = Core.AllTrim(RT.AsString(oDCTextNotifikacie.Value));
		E_chkEdesk = (bool)oDCchkEdesk.Value;
		E_chkEdesk1 = (bool)oDCchkEdesk1.Value;
		EndDialog();
		return this;
	}

	public virtual __Usual btnNavrat(params __Usual[] x)
	{
		// Only E_Prijatie is reset here, so a caller must test it for "" before it trusts the
		// other E_ fields.
		E_Prijatie = "";
		EndDialog();
		return this;
	}
}

// choice of a reason (dog-fee exemption reasons, pes_dovod_uhryz): the pick goes to CLIP_DIALOG1
public partial class DialogDovod : DialogWindow
{
	protected ComboBox oDCcmbDovod;
	protected PushButton oCCbtnOK;
	protected PushButton oCCbtnNavrat;

	public DialogDovod(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogDovod", true)
	{
		oDCcmbDovod = new ComboBox(this, "cmbDovod", new Point(10, 10), new Dimension(420, 22));
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 44), new Dimension(110, 26), "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 44), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 450, 80);
		// CLIP_DIALOG1 is a shared global. It is cleared at construction so that a dialog closed
		// without OK leaves "" rather than a pick from an earlier dialog.
		Global.Functions.CLIP_DIALOG1 = "";
	}

	/// <summary>
	/// The constructor leaves the combo empty, so the caller must call NaplnBox before showing the
	/// dialog. It adds the trimmed first column of every pes_dovod_uhryz row, in select order. On a
	/// select error it returns false and the combo stays empty.
	/// </summary>
	public virtual __Usual NaplnBox(params __Usual[] x)
	{
		SQLSelect oSel = new SQLSelect("select * from pes_dovod_uhryz", Global.Functions.oSpojenie1);
		oSel.Execute();
		if (!(bool)Utilities.Functions.ShowSelError_xide(false, false, oSel))
			return false;
		while (!(bool)oSel.EoF)
		{
			oDCcmbDovod.AddItem(Core.AllTrim(RT.AsString(oSel.FIELDGET(1))));
			oSel.Skip();
		}
		oSel.Close();
		return true;
	}

	public virtual __Usual btnOK(params __Usual[] x)
	{
		// The value stored is the combo's trimmed current text. With nothing picked, the caller
		// gets "".
		Global.Functions.CLIP_DIALOG1 = Core.AllTrim(RT.AsString(oDCcmbDovod.CurrentText));
		EndDialog();
		return this;
	}

	public virtual __Usual btnNavrat(params __Usual[] x)
	{
		Global.Functions.CLIP_DIALOG1 = "";
		EndDialog();
		return this;
	}
}

// the street list inside CisUlicOkno (its server: cisulic or doruc_rajon, set by CisUlicOkno:MetRefres)
public partial class CisUlicList : DataWindow
{
	/// <summary>
	/// The server is the third argument, as in a data window's Init(oWindow, iCtlID, oServer). With
	/// NIL the list has no server until a later Use.
	/// </summary>
	public CisUlicList(params __Usual[] args) : base(VoArgs.Arg(args, 0), "CisUlicList")
	{
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		// The list always opens as a browse, whatever server it got.
		ViewAs(new __Symbol("BROWSEVIEW"));
	}

	/// <summary>
	/// Each property reads the named field of the server's current row. They follow the cursor and
	/// are not copies.
	/// </summary>
	public __Usual Ulica => FIELDGET("ULICA");
	public __Usual psc => FIELDGET("PSC");
	public __Usual posta => FIELDGET("POSTA");
	public __Usual ID_zaznam => FIELDGET("ID_ZAZNAM");
}

// the menus: each item calls the window's method of its name (VO)
public partial class UPDMENU : Menu
{
	/// <summary>
	/// Each AddItem passes an id, the name of the window method the item calls, and the caption.
	/// Items given r or u as a fourth argument are grouped under that title.
	/// </summary>
	public UPDMENU(params __Usual[] args) : base(args)
	{
		string r = "&Rôzne", u = "&Užívateľ";
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Nová_veta_ID, "Rôzne_Nová_veta", "&Nová veta", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Kópia_záznamu_ID, "Rôzne_Kópia_záznamu", "&Kópia záznamu", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Oprava_ID, "Rôzne_Oprava", "&Oprava", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Vymaž_vetu_ID, "Rôzne_Vymaž_vetu", "&Vymaž vetu", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Vyplň_ID, "Rôzne_Vyplň", "V&yplň", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Späť_ID, "Rôzne_Späť", "&Späť", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Dopredu_ID, "Rôzne_Dopredu", "&Dopredu", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Začiatok_súboru_ID, "Rôzne_Začiatok_súboru", "&Začiatok súboru", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Koniec_súboru_ID, "Rôzne_Koniec_súboru", "K&oniec súboru", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Info_ID, "Rôzne_Info", "&Info", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Žurnál_práce_ID, "Rôzne_Žurnál_práce", "Žurnál &práce", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Obraz_ID, "Rôzne_Obraz", "O&braz", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Riadok_ID, "Rôzne_Riadok", "&Riadok", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Rôzne_Kataster_ID, "Rôzne_Kataster", "K&ataster", r);
		AddItem(Utilities.Functions.IDM_UPDMENU_Hľadaj_ID, "_Hľadaj", "&Hľadaj");
		AddItem(Utilities.Functions.IDM_UPDMENU_Pokračuj_ID, "_Pokračuj", "&Pokračuj");
		AddItem(Utilities.Functions.IDM_UPDMENU_Index_ID, "_Index", "&Index");
		AddItem(Utilities.Functions.IDM_UPDMENU_Filter_ID, "_Filter", "&Filter");
		AddItem(Utilities.Functions.IDM_UPDMENU_Suma_ID, "_Suma", "&Suma");
		AddItem(Utilities.Functions.IDM_UPDMENU_Tlač_ID, "_Tlač", "&Tlač");
		// There are eleven user items with ids IDM_UPDMENU_Užívateľ_ID + 1 through + 11; the base
		// id itself gets no item. Their method names carry two underscores: i = 7 gives
		// "Užívateľ__7", the name W_Verej defines.
		for (int i = 1; i <= 11; i++)
			AddItem(Utilities.Functions.IDM_UPDMENU_Užívateľ_ID + i, "Užívateľ__" + i.ToString(), "Užívateľ " + i.ToString(), u);
		AddItem(Utilities.Functions.IDM_UPDMENU_Help_ID, "_Help", "H&elp");
		AddItem(Utilities.Functions.IDM_UPDMENU_Návrat_ID, "_Návrat", "&Návrat");
	}
}

public partial class UHRMENU : Menu
{
	public UHRMENU(params __Usual[] args) : base(args)
	{
		AddItem(Utilities.Functions.IDM_UHRMENU_Späť_ID, "_Späť", "&Späť");
		AddItem(Utilities.Functions.IDM_UHRMENU_Dopredu_ID, "_Dopredu", "&Dopredu");
		AddItem(Utilities.Functions.IDM_UHRMENU_OK_ID, "OK", "&OK");
		AddItem(Utilities.Functions.IDM_UHRMENU_Návrat_ID, "Opustiť", "&Návrat");	// the edit windows' own Opustiť (asks before it leaves without saving)
	}
}

// the instalment-calendar window's menu (SplatkovyKalendar: new, edit, delete, move, sum, back)
public partial class ZSPLATKY_UPDATEMENU : Menu
{
	public ZSPLATKY_UPDATEMENU(params __Usual[] args) : base(args)
	{
		string r = "&Rôzne";
		// The ids are literals here. The method names (Rôzne_Nová_veta, _Suma, _Návrat and others)
		// are the same as UPDMENU's, so a window that answers UPDMENU answers these items too.
		AddItem(13419, "Rôzne_Nová_veta", "&Nová veta", r);
		AddItem(13427, "Rôzne_Oprava", "&Oprava", r);
		AddItem(13420, "Rôzne_Vymaž_vetu", "&Vymaž vetu", r);
		AddItem(13422, "_Späť", "&Späť");
		AddItem(13423, "_Dopredu", "&Dopredu");
		AddItem(13441, "_Suma", "S&uma");
		AddItem(13456, "_Návrat", "&Návrat");
	}
}

public partial class ZAPMENU : Menu
{
	public ZAPMENU(params __Usual[] args) : base(args)
	{
		// Two items only, calling the window's _OK and _Návrat.
		AddItem(Utilities.Functions.IDM_ZAPMENU_OK_ID, "_OK", "&OK");
		AddItem(Utilities.Functions.IDM_ZAPMENU_Návrat_ID, "_Návrat", "&Návrat");
	}
}
