public partial class CiselnikDlg : VO.DataDialog
{
	/// <summary>
	/// InsCiselnik, UpdateOkno and NaplnOkno read and write these edit controls' Value directly,
	/// not through the properties below.
	/// </summary>
	protected VO.SingleLineEdit oDCpopis;
	protected VO.SingleLineEdit oDCpoplatok;
	protected VO.PushButton oCCbtnOK;
	protected VO.PushButton oCCbtnOpustit;
	protected VO.FixedText oDCtxt_popis;
	protected VO.FixedText oDCtxt_poplatok;
	protected VO.SingleLineEdit oDCcspisu;
	protected VO.FixedText oDCtxt_spis;
	protected VO.SingleLineEdit oDCpopis1;
	protected VO.FixedText oDCtxt_popis1;

    /// <summary>
    /// Each of these four properties passes its ControlSymbols entry to FIELDGET/FIELDPUT.
    /// NaplnOkno uses the same symbols as ListView column keys.
    /// </summary>
    public virtual XSharp.__Usual cspisu
    {
        get
        {
            return this.FIELDGET( ControlSymbols._cspisu );
        }
        set
        {
            XSharp.__Usual xValue = value;
            this.FIELDPUT( ControlSymbols._cspisu, xValue);
        }
    }

    public virtual XSharp.__Usual popis
    {
        get
        {
            return this.FIELDGET( ControlSymbols._popis );
        }
        set
        {
            XSharp.__Usual xValue = value;
            this.FIELDPUT( ControlSymbols._popis, xValue);
        }
    }

    public virtual XSharp.__Usual popis1
    {
        get
        {
            return this.FIELDGET( ControlSymbols._popis1 );
        }
        set
        {
            XSharp.__Usual xValue = value;
            this.FIELDPUT( ControlSymbols._popis1, xValue);
        }
    }

    public virtual XSharp.__Usual poplatok
    {
        get
        {
            return this.FIELDGET( ControlSymbols._poplatok );
        }
        set
        {
            XSharp.__Usual xValue = value;
            this.FIELDPUT( ControlSymbols._poplatok, xValue);
        }
    }

    /// <summary>
    /// Doubles every single quote so the text can sit inside a '...' SQL literal built by
    /// InsCiselnik or UpdateOkno. For example, ab'c becomes ab''c. Null becomes "", so callers need
    /// no null check.
    /// </summary>
    private static string SqlText(string text)
    {
        return text == null ? "" : text.Replace("'", "''");
    }
}
