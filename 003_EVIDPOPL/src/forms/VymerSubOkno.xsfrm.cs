/*
 * A partial data window class that declares its column fields, sets the browser caption after
 * initialisation, and exposes one property per field. Each property passes reads to FIELDGET and
 * writes to FIELDPUT with a matching FieldSymbols member. No value is cached or converted in this
 * class, so every access goes through those two calls.
 */
#pragma warning disable 1591
#pragma warning disable IDE1006

using XSharp;

using static XSharp.RT.Functions;

public partial class VymerSubOkno : VO.DataWindow
{

    // Components

    protected VO.DataColumn oDBRODCIS;

    /// <summary>
    /// Nothing in this class assigns or reads these column fields.
    /// </summary>
    protected VO.DataColumn oDBPRIEZVISKO;
    protected VO.DataColumn oDBDAN;
    protected VO.DataColumn oDBPENALE;
    protected VO.DataColumn oDBPOKUTA;
    protected VO.DataColumn oDBNEDOPL;
    protected VO.DataColumn oDBUROK;
    protected VO.DataColumn oDBDOVPREDPIS;
    protected VO.DataColumn oDBUHRADENE;
    protected VO.DataColumn oDBSALDO;
    [XSharp.Internal.ClipperCallingConventionAttribute( new [] { "oWindow","iCtlID","oServer","uExtra" })]
    public override XSharp.__Usual PostInit(params XSharp.__Usual[] x)
    {
        // Unpacks the Clipper-style argument array by position. A null array counts as zero
        // arguments, and any position past the count becomes NIL. For example, a call with two
        // arguments leaves oServer and uExtra as NIL.
        var count = x != null ? x.Length : 0;
        var oWindow = count > 0 ? x[0] : XSharp.__Usual._NIL;
        var iCtlID = count > 1 ? x[1] : XSharp.__Usual._NIL;
        var oServer = count > 2 ? x[2] : XSharp.__Usual._NIL;
        var uExtra = count > 3 ? x[3] : XSharp.__Usual._NIL;
        // None of the unpacked arguments are used; only the caption changes. Browser is converted
        // to an object so IVarPut can set its Caption instance variable by name at runtime.
        IVarPut(XSharp.__Usual.ToObject(Browser), "Caption", "Výmer");
        return XSharp.__Usual._NIL;
    }
    /// <summary>
    /// Property names vary in letter case, such as DAN, dovpredpis and Saldo, but each one maps to
    /// a lowercase FieldSymbols member. The getter returns whatever FIELDGET yields, as a usual.
    /// </summary>
    public virtual XSharp.__Usual DAN

    {
      get
      {
        return FIELDGET(FieldSymbols._dan);
      }
      set
      {
        var uValue = value;
        // The setter discards any result from FIELDPUT, so an assignment yields nothing beyond the
        // write itself.
        FIELDPUT(FieldSymbols._dan,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual dovpredpis

    {
      get
      {
        return FIELDGET(FieldSymbols._dovpredpis);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._dovpredpis,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual NEDOPL

    {
      get
      {
        return FIELDGET(FieldSymbols._nedopl);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._nedopl,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual PENALE

    {
      get
      {
        return FIELDGET(FieldSymbols._penale);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._penale,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual POKUTA

    {
      get
      {
        return FIELDGET(FieldSymbols._pokuta);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._pokuta,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual PRIEZVISKO

    {
      get
      {
        return FIELDGET(FieldSymbols._priezvisko);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._priezvisko,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual rodcis

    {
      get
      {
        return FIELDGET(FieldSymbols._rodcis);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._rodcis,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual Saldo

    {
      get
      {
        return FIELDGET(FieldSymbols._saldo);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._saldo,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual UHRADENE

    {
      get
      {
        return FIELDGET(FieldSymbols._uhradene);
      }
      set
      {
        var uValue = value;
        FIELDPUT(FieldSymbols._uhradene,uValue);
        return;
      }
    }
    public virtual XSharp.__Usual urok

    {
      get
      {
        return FIELDGET(FieldSymbols._urok);
      }
      set
      {
        var uValue = value;
        // The last property follows the same pattern: a write to urok goes through the _urok
        // symbol.
        FIELDPUT(FieldSymbols._urok,uValue);
        return;
      }
    }
}
#pragma warning restore 1591
