/*
 * Exposes the fields of a VO data window as properties, so other code can read or write a field by
 * member name instead of passing a symbol. Every property getter hands one symbol from
 * FormFieldSymbols to the inherited FIELDGET and returns its result. Every setter hands that same
 * symbol and the new value to FIELDPUT. Nothing is cached, converted or checked in this class, so
 * each access goes straight to the window. Several fields come in numbered families (chkUtorok,
 * AmountDue, TaxRate and VYMERA with suffixes up to 12, perc with 0 to 10), and each member of a
 * family has its own symbol. One private method reads a field that has no property here.
 */
using XSharp;
using XSharp.VO;

public partial class W_Verej : VO.DataWindow {
    /// <summary>
    /// Backed by symbol _chkstvrtok9, and the only chkStvrtok property declared here, unlike the
    /// chkUtorok family below. A read returns the current XSharp.__Usual for that field, so its
    /// runtime type is whatever the window holds, and callers must test or convert it themselves.
    /// </summary>
    public virtual XSharp.__Usual chkStvrtok9 {
        // The getter adds no state of its own and calls FIELDGET again on every read. Two reads
        // can differ if the field changed in between, so a caller that needs one stable value
        // should read it once into a local.
        get { return FIELDGET(FormFieldSymbols._chkstvrtok9); }
        // The setter forwards the assigned __Usual unchanged, so a value of an unexpected type is
        // not rejected here, and any handling of it is left to FIELDPUT.
        set { FIELDPUT(FormFieldSymbols._chkstvrtok9, value); }
    }
    /// <summary>
    /// chkUtorok and chkUtorok1 through chkUtorok12 are thirteen separate fields. The unsuffixed
    /// member reads _chkutorok, not _chkutorok0 or _chkutorok1, so code that walks the numbered
    /// members must handle it apart. For example, number 10 leads to chkUtorok10 and symbol
    /// _chkutorok10.
    /// </summary>
    public virtual XSharp.__Usual chkUtorok {
        get { return FIELDGET(FormFieldSymbols._chkutorok); }
        set { FIELDPUT(FormFieldSymbols._chkutorok, value); }
    }
    public virtual XSharp.__Usual chkUtorok1 {
        get { return FIELDGET(FormFieldSymbols._chkutorok1); }
        set { FIELDPUT(FormFieldSymbols._chkutorok1, value); }
    }
    /// <summary>
    /// Members are listed in string order of their names, so suffix 10 comes right after 1 and
    /// before 2. The order has no effect on behaviour.
    /// </summary>
    public virtual XSharp.__Usual chkUtorok10 {
        get { return FIELDGET(FormFieldSymbols._chkutorok10); }
        set { FIELDPUT(FormFieldSymbols._chkutorok10, value); }
    }
    public virtual XSharp.__Usual chkUtorok11 {
        get { return FIELDGET(FormFieldSymbols._chkutorok11); }
        set { FIELDPUT(FormFieldSymbols._chkutorok11, value); }
    }
    public virtual XSharp.__Usual chkUtorok12 {
        get { return FIELDGET(FormFieldSymbols._chkutorok12); }
        set { FIELDPUT(FormFieldSymbols._chkutorok12, value); }
    }
    public virtual XSharp.__Usual chkUtorok2 {
        get { return FIELDGET(FormFieldSymbols._chkutorok2); }
        set { FIELDPUT(FormFieldSymbols._chkutorok2, value); }
    }
    public virtual XSharp.__Usual chkUtorok3 {
        get { return FIELDGET(FormFieldSymbols._chkutorok3); }
        set { FIELDPUT(FormFieldSymbols._chkutorok3, value); }
    }
    public virtual XSharp.__Usual chkUtorok4 {
        get { return FIELDGET(FormFieldSymbols._chkutorok4); }
        set { FIELDPUT(FormFieldSymbols._chkutorok4, value); }
    }
    public virtual XSharp.__Usual chkUtorok5 {
        get { return FIELDGET(FormFieldSymbols._chkutorok5); }
        set { FIELDPUT(FormFieldSymbols._chkutorok5, value); }
    }
    public virtual XSharp.__Usual chkUtorok6 {
        get { return FIELDGET(FormFieldSymbols._chkutorok6); }
        set { FIELDPUT(FormFieldSymbols._chkutorok6, value); }
    }
    public virtual XSharp.__Usual chkUtorok7 {
        get { return FIELDGET(FormFieldSymbols._chkutorok7); }
        set { FIELDPUT(FormFieldSymbols._chkutorok7, value); }
    }
    public virtual XSharp.__Usual chkUtorok8 {
        get { return FIELDGET(FormFieldSymbols._chkutorok8); }
        set { FIELDPUT(FormFieldSymbols._chkutorok8, value); }
    }
    public virtual XSharp.__Usual chkUtorok9 {
        get { return FIELDGET(FormFieldSymbols._chkutorok9); }
        set { FIELDPUT(FormFieldSymbols._chkutorok9, value); }
    }
    /// <summary>
    /// Property names do not always repeat their symbol: UpvsId reads _id_upvs, with the parts
    /// swapped. The symbol alone decides which field is touched. Renaming the property keeps the
    /// same field, while changing the symbol points the property at a different one.
    /// </summary>
    public virtual XSharp.__Usual UpvsId {
        get { return FIELDGET(FormFieldSymbols._id_upvs); }
        set { FIELDPUT(FormFieldSymbols._id_upvs, value); }
    }
    /// <summary>
    /// Correction is backed by _korekcia, so a search for the property name will not find the
    /// symbol; keep both names in mind when tracing a field.
    /// </summary>
    public virtual XSharp.__Usual Correction {
        get { return FIELDGET(FormFieldSymbols._korekcia); }
        set { FIELDPUT(FormFieldSymbols._korekcia, value); }
    }
    /// <summary>
    /// PieceCount maps to _ks. Like every member here it has no number or range check, so a zero or
    /// negative count passes to FIELDPUT as given.
    /// </summary>
    public virtual XSharp.__Usual PieceCount {
        get { return FIELDGET(FormFieldSymbols._ks); }
        set { FIELDPUT(FormFieldSymbols._ks, value); }
    }
    /// <summary>
    /// AmountDue and AmountDue1 to AmountDue12 map onto _ma_dat and _ma_dat1 to _ma_dat12, giving
    /// thirteen fields with the unsuffixed one standing apart. Setting AmountDue5 changes only
    /// _ma_dat5, because no member here writes to more than one field.
    /// </summary>
    public virtual XSharp.__Usual AmountDue {
        get { return FIELDGET(FormFieldSymbols._ma_dat); }
        set { FIELDPUT(FormFieldSymbols._ma_dat, value); }
    }
    public virtual XSharp.__Usual AmountDue1 {
        get { return FIELDGET(FormFieldSymbols._ma_dat1); }
        set { FIELDPUT(FormFieldSymbols._ma_dat1, value); }
    }
    public virtual XSharp.__Usual AmountDue10 {
        get { return FIELDGET(FormFieldSymbols._ma_dat10); }
        set { FIELDPUT(FormFieldSymbols._ma_dat10, value); }
    }
    public virtual XSharp.__Usual AmountDue11 {
        get { return FIELDGET(FormFieldSymbols._ma_dat11); }
        set { FIELDPUT(FormFieldSymbols._ma_dat11, value); }
    }
    public virtual XSharp.__Usual AmountDue12 {
        get { return FIELDGET(FormFieldSymbols._ma_dat12); }
        set { FIELDPUT(FormFieldSymbols._ma_dat12, value); }
    }
    public virtual XSharp.__Usual AmountDue2 {
        get { return FIELDGET(FormFieldSymbols._ma_dat2); }
        set { FIELDPUT(FormFieldSymbols._ma_dat2, value); }
    }
    public virtual XSharp.__Usual AmountDue3 {
        get { return FIELDGET(FormFieldSymbols._ma_dat3); }
        set { FIELDPUT(FormFieldSymbols._ma_dat3, value); }
    }
    public virtual XSharp.__Usual AmountDue4 {
        get { return FIELDGET(FormFieldSymbols._ma_dat4); }
        set { FIELDPUT(FormFieldSymbols._ma_dat4, value); }
    }
    public virtual XSharp.__Usual AmountDue5 {
        get { return FIELDGET(FormFieldSymbols._ma_dat5); }
        set { FIELDPUT(FormFieldSymbols._ma_dat5, value); }
    }
    public virtual XSharp.__Usual AmountDue6 {
        get { return FIELDGET(FormFieldSymbols._ma_dat6); }
        set { FIELDPUT(FormFieldSymbols._ma_dat6, value); }
    }
    public virtual XSharp.__Usual AmountDue7 {
        get { return FIELDGET(FormFieldSymbols._ma_dat7); }
        set { FIELDPUT(FormFieldSymbols._ma_dat7, value); }
    }
    public virtual XSharp.__Usual AmountDue8 {
        get { return FIELDGET(FormFieldSymbols._ma_dat8); }
        set { FIELDPUT(FormFieldSymbols._ma_dat8, value); }
    }
    public virtual XSharp.__Usual AmountDue9 {
        get { return FIELDGET(FormFieldSymbols._ma_dat9); }
        set { FIELDPUT(FormFieldSymbols._ma_dat9, value); }
    }
    public virtual XSharp.__Usual PaidTax {
        get { return FIELDGET(FormFieldSymbols._p_dan); }
        set { FIELDPUT(FormFieldSymbols._p_dan, value); }
    }
    /// <summary>
    /// Percent reads _perc, while perc0 to perc10 read _perc0 to _perc10, so perc0 is not another
    /// name for Percent. This family runs from 0 to 10, unlike the 1 to 12 of the other families,
    /// so one index range cannot serve a loop over all of them.
    /// </summary>
    public virtual XSharp.__Usual Percent {
        get { return FIELDGET(FormFieldSymbols._perc); }
        set { FIELDPUT(FormFieldSymbols._perc, value); }
    }
    public virtual XSharp.__Usual perc0 {
        get { return FIELDGET(FormFieldSymbols._perc0); }
        set { FIELDPUT(FormFieldSymbols._perc0, value); }
    }
    public virtual XSharp.__Usual perc1 {
        get { return FIELDGET(FormFieldSymbols._perc1); }
        set { FIELDPUT(FormFieldSymbols._perc1, value); }
    }
    public virtual XSharp.__Usual perc10 {
        get { return FIELDGET(FormFieldSymbols._perc10); }
        set { FIELDPUT(FormFieldSymbols._perc10, value); }
    }
    public virtual XSharp.__Usual perc2 {
        get { return FIELDGET(FormFieldSymbols._perc2); }
        set { FIELDPUT(FormFieldSymbols._perc2, value); }
    }
    public virtual XSharp.__Usual perc3 {
        get { return FIELDGET(FormFieldSymbols._perc3); }
        set { FIELDPUT(FormFieldSymbols._perc3, value); }
    }
    public virtual XSharp.__Usual perc4 {
        get { return FIELDGET(FormFieldSymbols._perc4); }
        set { FIELDPUT(FormFieldSymbols._perc4, value); }
    }
    public virtual XSharp.__Usual perc5 {
        get { return FIELDGET(FormFieldSymbols._perc5); }
        set { FIELDPUT(FormFieldSymbols._perc5, value); }
    }
    public virtual XSharp.__Usual perc6 {
        get { return FIELDGET(FormFieldSymbols._perc6); }
        set { FIELDPUT(FormFieldSymbols._perc6, value); }
    }
    public virtual XSharp.__Usual perc7 {
        get { return FIELDGET(FormFieldSymbols._perc7); }
        set { FIELDPUT(FormFieldSymbols._perc7, value); }
    }
    public virtual XSharp.__Usual perc8 {
        get { return FIELDGET(FormFieldSymbols._perc8); }
        set { FIELDPUT(FormFieldSymbols._perc8, value); }
    }
    public virtual XSharp.__Usual perc9 {
        get { return FIELDGET(FormFieldSymbols._perc9); }
        set { FIELDPUT(FormFieldSymbols._perc9, value); }
    }
    /// <summary>
    /// Member casing varies (PocetPriloh, popis, PRIEZVISKO, VYMERA), and C# names are
    /// case-sensitive, so callers must use the exact spelling declared here.
    /// </summary>
    public virtual XSharp.__Usual PocetPriloh {
        get { return FIELDGET(FormFieldSymbols._pocetpriloh); }
        set { FIELDPUT(FormFieldSymbols._pocetpriloh, value); }
    }
    public virtual XSharp.__Usual Pokuty {
        get { return FIELDGET(FormFieldSymbols._pokuty); }
        set { FIELDPUT(FormFieldSymbols._pokuty, value); }
    }
    public virtual XSharp.__Usual popis {
        get { return FIELDGET(FormFieldSymbols._popis); }
        set { FIELDPUT(FormFieldSymbols._popis, value); }
    }
    /// <summary>
    /// popis_ws reads _popis_ws, a field distinct from _popis. Writing one through these properties
    /// never changes the other.
    /// </summary>
    public virtual XSharp.__Usual popis_ws {
        get { return FIELDGET(FormFieldSymbols._popis_ws); }
        set { FIELDPUT(FormFieldSymbols._popis_ws, value); }
    }
    public virtual XSharp.__Usual povolvymera {
        get { return FIELDGET(FormFieldSymbols._povolvymera); }
        set { FIELDPUT(FormFieldSymbols._povolvymera, value); }
    }
    /// <summary>
    /// Note reads _pozn and Right below reads _prav; the symbol is the only link between each
    /// property and its field.
    /// </summary>
    public virtual XSharp.__Usual Note {
        get { return FIELDGET(FormFieldSymbols._pozn); }
        set { FIELDPUT(FormFieldSymbols._pozn, value); }
    }
    public virtual XSharp.__Usual Right {
        get { return FIELDGET(FormFieldSymbols._prav); }
        set { FIELDPUT(FormFieldSymbols._prav, value); }
    }
    public virtual XSharp.__Usual PRIEZVISKO {
        get { return FIELDGET(FormFieldSymbols._priezvisko); }
        set { FIELDPUT(FormFieldSymbols._priezvisko, value); }
    }
    /// <summary>
    /// VehicleRegistration (_r_z) and RegistrationPlate (_spz) are two different fields. A value
    /// written to one through these properties does not appear in the other.
    /// </summary>
    public virtual XSharp.__Usual VehicleRegistration {
        get { return FIELDGET(FormFieldSymbols._r_z); }
        set { FIELDPUT(FormFieldSymbols._r_z, value); }
    }
    /// <summary>
    /// RODCIS, rodcis1 and rodcis_dodv use three separate symbols, _rodcis, _rodcis1 and
    /// _rodcis_dodv, so they are independent fields, and rodcis1 is not an index into RODCIS.
    /// </summary>
    public virtual XSharp.__Usual RODCIS {
        get { return FIELDGET(FormFieldSymbols._rodcis); }
        set { FIELDPUT(FormFieldSymbols._rodcis, value); }
    }
    public virtual XSharp.__Usual rodcis_dodv {
        get { return FIELDGET(FormFieldSymbols._rodcis_dodv); }
        set { FIELDPUT(FormFieldSymbols._rodcis_dodv, value); }
    }
    public virtual XSharp.__Usual rodcis1 {
        get { return FIELDGET(FormFieldSymbols._rodcis1); }
        set { FIELDPUT(FormFieldSymbols._rodcis1, value); }
    }
    /// <summary>
    /// TaxRate through TaxRate12 map one-to-one onto _sadzba through _sadzba12. For n from 1 to 12,
    /// TaxRaten goes with _sadzban, and the unsuffixed member is its own case.
    /// </summary>
    public virtual XSharp.__Usual TaxRate {
        get { return FIELDGET(FormFieldSymbols._sadzba); }
        set { FIELDPUT(FormFieldSymbols._sadzba, value); }
    }
    public virtual XSharp.__Usual TaxRate1 {
        get { return FIELDGET(FormFieldSymbols._sadzba1); }
        set { FIELDPUT(FormFieldSymbols._sadzba1, value); }
    }
    public virtual XSharp.__Usual TaxRate10 {
        get { return FIELDGET(FormFieldSymbols._sadzba10); }
        set { FIELDPUT(FormFieldSymbols._sadzba10, value); }
    }
    public virtual XSharp.__Usual TaxRate11 {
        get { return FIELDGET(FormFieldSymbols._sadzba11); }
        set { FIELDPUT(FormFieldSymbols._sadzba11, value); }
    }
    public virtual XSharp.__Usual TaxRate12 {
        get { return FIELDGET(FormFieldSymbols._sadzba12); }
        set { FIELDPUT(FormFieldSymbols._sadzba12, value); }
    }
    public virtual XSharp.__Usual TaxRate2 {
        get { return FIELDGET(FormFieldSymbols._sadzba2); }
        set { FIELDPUT(FormFieldSymbols._sadzba2, value); }
    }
    public virtual XSharp.__Usual TaxRate3 {
        get { return FIELDGET(FormFieldSymbols._sadzba3); }
        set { FIELDPUT(FormFieldSymbols._sadzba3, value); }
    }
    public virtual XSharp.__Usual TaxRate4 {
        get { return FIELDGET(FormFieldSymbols._sadzba4); }
        set { FIELDPUT(FormFieldSymbols._sadzba4, value); }
    }
    public virtual XSharp.__Usual TaxRate5 {
        get { return FIELDGET(FormFieldSymbols._sadzba5); }
        set { FIELDPUT(FormFieldSymbols._sadzba5, value); }
    }
    public virtual XSharp.__Usual TaxRate6 {
        get { return FIELDGET(FormFieldSymbols._sadzba6); }
        set { FIELDPUT(FormFieldSymbols._sadzba6, value); }
    }
    public virtual XSharp.__Usual TaxRate7 {
        get { return FIELDGET(FormFieldSymbols._sadzba7); }
        set { FIELDPUT(FormFieldSymbols._sadzba7, value); }
    }
    public virtual XSharp.__Usual TaxRate8 {
        get { return FIELDGET(FormFieldSymbols._sadzba8); }
        set { FIELDPUT(FormFieldSymbols._sadzba8, value); }
    }
    public virtual XSharp.__Usual TaxRate9 {
        get { return FIELDGET(FormFieldSymbols._sadzba9); }
        set { FIELDPUT(FormFieldSymbols._sadzba9, value); }
    }
    /// <summary>
    /// spolu is a plain field like the others. Its getter only calls FIELDGET and does not sum any
    /// numbered members.
    /// </summary>
    public virtual XSharp.__Usual splatnost {
        get { return FIELDGET(FormFieldSymbols._splatnost); }
        set { FIELDPUT(FormFieldSymbols._splatnost, value); }
    }
    public virtual XSharp.__Usual spolu {
        get { return FIELDGET(FormFieldSymbols._spolu); }
        set { FIELDPUT(FormFieldSymbols._spolu, value); }
    }
    public virtual XSharp.__Usual RegistrationPlate {
        get { return FIELDGET(FormFieldSymbols._spz); }
        set { FIELDPUT(FormFieldSymbols._spz, value); }
    }
    /// <summary>
    /// TypeWs maps to _typ_ws. It shares the _ws ending with popis_ws in its symbol only; the two
    /// properties share no code or state.
    /// </summary>
    public virtual XSharp.__Usual TypeWs {
        get { return FIELDGET(FormFieldSymbols._typ_ws); }
        set { FIELDPUT(FormFieldSymbols._typ_ws, value); }
    }
    /// <summary>
    /// Gives read-only access to _uhrada_bez_uhrady through a private method instead of a property.
    /// There is no matching setter, and because the method is private, only W_Verej, including its
    /// other partial declarations, can call it. It returns the FIELDGET result directly, so every
    /// call reads the field afresh.
    /// </summary>
    private XSharp.__Usual GetUnpaidPayment() {
        return FIELDGET(FormFieldSymbols._uhrada_bez_uhrady);
    }
    /// <summary>
    /// TaxPayment (_uhrp_dan), Payment (_uhrpok), IncreasedTax (_zvysp_dan) and IncreasedTaxPayment
    /// (_zvyspok) are four separate fields. Writing one through these properties leaves the other
    /// three unchanged.
    /// </summary>
    public virtual XSharp.__Usual TaxPayment {
        get { return FIELDGET(FormFieldSymbols._uhrp_dan); }
        set { FIELDPUT(FormFieldSymbols._uhrp_dan, value); }
    }
    public virtual XSharp.__Usual Payment {
        get { return FIELDGET(FormFieldSymbols._uhrpok); }
        set { FIELDPUT(FormFieldSymbols._uhrpok, value); }
    }
    public virtual XSharp.__Usual ulava {
        get { return FIELDGET(FormFieldSymbols._ulava); }
        set { FIELDPUT(FormFieldSymbols._ulava, value); }
    }
    public virtual XSharp.__Usual Umiestnenie {
        get { return FIELDGET(FormFieldSymbols._umiestnenie); }
        set { FIELDPUT(FormFieldSymbols._umiestnenie, value); }
    }
    /// <summary>
    /// VYMERA and VYMERA1 to VYMERA12 follow the same thirteen-member layout as the other numbered
    /// families. povolvymera above reads its own symbol, _povolvymera, and does not depend on any
    /// VYMERA value.
    /// </summary>
    public virtual XSharp.__Usual VYMERA {
        get { return FIELDGET(FormFieldSymbols._vymera); }
        set { FIELDPUT(FormFieldSymbols._vymera, value); }
    }
    public virtual XSharp.__Usual VYMERA1 {
        get { return FIELDGET(FormFieldSymbols._vymera1); }
        set { FIELDPUT(FormFieldSymbols._vymera1, value); }
    }
    public virtual XSharp.__Usual VYMERA10 {
        get { return FIELDGET(FormFieldSymbols._vymera10); }
        set { FIELDPUT(FormFieldSymbols._vymera10, value); }
    }
    public virtual XSharp.__Usual VYMERA11 {
        get { return FIELDGET(FormFieldSymbols._vymera11); }
        set { FIELDPUT(FormFieldSymbols._vymera11, value); }
    }
    public virtual XSharp.__Usual VYMERA12 {
        get { return FIELDGET(FormFieldSymbols._vymera12); }
        set { FIELDPUT(FormFieldSymbols._vymera12, value); }
    }
    public virtual XSharp.__Usual VYMERA2 {
        get { return FIELDGET(FormFieldSymbols._vymera2); }
        set { FIELDPUT(FormFieldSymbols._vymera2, value); }
    }
    public virtual XSharp.__Usual VYMERA3 {
        get { return FIELDGET(FormFieldSymbols._vymera3); }
        set { FIELDPUT(FormFieldSymbols._vymera3, value); }
    }
    public virtual XSharp.__Usual VYMERA4 {
        get { return FIELDGET(FormFieldSymbols._vymera4); }
        set { FIELDPUT(FormFieldSymbols._vymera4, value); }
    }
    public virtual XSharp.__Usual VYMERA5 {
        get { return FIELDGET(FormFieldSymbols._vymera5); }
        set { FIELDPUT(FormFieldSymbols._vymera5, value); }
    }
    public virtual XSharp.__Usual VYMERA6 {
        get { return FIELDGET(FormFieldSymbols._vymera6); }
        set { FIELDPUT(FormFieldSymbols._vymera6, value); }
    }
    public virtual XSharp.__Usual VYMERA7 {
        get { return FIELDGET(FormFieldSymbols._vymera7); }
        set { FIELDPUT(FormFieldSymbols._vymera7, value); }
    }
    public virtual XSharp.__Usual VYMERA8 {
        get { return FIELDGET(FormFieldSymbols._vymera8); }
        set { FIELDPUT(FormFieldSymbols._vymera8, value); }
    }
    public virtual XSharp.__Usual VYMERA9 {
        get { return FIELDGET(FormFieldSymbols._vymera9); }
        set { FIELDPUT(FormFieldSymbols._vymera9, value); }
    }
    public virtual XSharp.__Usual VYUZITIE {
        get { return FIELDGET(FormFieldSymbols._vyuzitie); }
        set { FIELDPUT(FormFieldSymbols._vyuzitie, value); }
    }
    public virtual XSharp.__Usual ziadost {
        get { return FIELDGET(FormFieldSymbols._ziadost); }
        set { FIELDPUT(FormFieldSymbols._ziadost, value); }
    }
    /// <summary>
    /// DisabilityCard maps to _ztp. Every property is virtual, so a subclass of W_Verej can
    /// override one to add checks. Code that goes through the property then gets the override,
    /// while a direct FIELDGET call with the symbol bypasses it.
    /// </summary>
    public virtual XSharp.__Usual DisabilityCard {
        get { return FIELDGET(FormFieldSymbols._ztp); }
        set { FIELDPUT(FormFieldSymbols._ztp, value); }
    }
    public virtual XSharp.__Usual IncreasedTax {
        get { return FIELDGET(FormFieldSymbols._zvysp_dan); }
        set { FIELDPUT(FormFieldSymbols._zvysp_dan, value); }
    }
    /// <summary>
    /// When adding a field, give it the same shape: one virtual __Usual property whose getter and
    /// setter both use the same single FormFieldSymbols entry, so reads and writes cannot go to
    /// different fields.
    /// </summary>
    public virtual XSharp.__Usual IncreasedTaxPayment {
        get { return FIELDGET(FormFieldSymbols._zvyspok); }
        set { FIELDPUT(FormFieldSymbols._zvyspok, value); }
    }
}
