// The constructor of the login dialog SQL_LOGIN, which the VO window editor made and the first commit lacks:
// its 10 controls (the buttons carry the names of their handlers btnOK and btnaut, so that VO dispatch reaches them;
// the password shows marks), then PostInit as VO calls it.
using XSharp;
using VO;

public partial class SQL_LOGIN : DialogWindow
{
    public SQL_LOGIN(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "SQL_LOGIN")
    {
        Caption = "Prihlásenie";
        Size = new Dimension(360, 270);
        TitleText = new FixedText(this, "TitleText", new Point(20, 10), new Dimension(300, 22), "DaP");
        oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(10, 36), new Dimension(320, 120), "Prihlásenie do databázy");
        oDCFixedText1 = new FixedText(this, "FixedText1", new Point(25, 62), new Dimension(80, 20), "Kód:");
        oDCkod = new SingleLineEdit(this, "kod", new Point(110, 60), new Dimension(200, 22));
        oDCFixedText2 = new FixedText(this, "FixedText2", new Point(25, 92), new Dimension(80, 20), "Heslo:");
        oDCheslo = new SingleLineEdit(this, "heslo", new Point(110, 90), new Dimension(200, 22));
        Layout.Password(oDCheslo);
        new FixedText(this, "txtRok", new Point(25, 122), new Dimension(80, 20), "Rok:");
        YearComboBox = new ComboBox(this, "YearComboBox", new Point(110, 120), new Dimension(100, 160));
        OkButton = new PushButton(this, "btnOK", new Point(20, 180), new Dimension(100, 28), "OK");
        AutoLoginButton = new PushButton(this, "btnaut", new Point(130, 180), new Dimension(120, 28), "Aut. prihlásenie");
        AutoLoginButton.Hide();
        PostInit(args);
    }
}
