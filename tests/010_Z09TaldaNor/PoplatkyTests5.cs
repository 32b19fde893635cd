// Tests of part 010, fifth file: the browse menu's Vymaž vetu of the fee windows that had no method for it, and the
// parking cards' batch recalculation from the menu, as the fee's demo user's register button opens the browse (helpers
// in PoplatkyTests.cs).
using System;
using System.Linq;
using Xunit;
using VO;
using Tests.Common;
using G = Global.Functions;

namespace Tests.Z09TaldaNor
{
    public partial class PoplatkyJobs
    {
        // Rôzne -> Vymaž vetu (answered yes): the row under the cursor is deleted, the other stays, the browse stays open
        [Theory]
        [InlineData("ODTAH", "42", typeof(Odtah))]
        [InlineData("TERASY", "37", typeof(W_Terasy))]
        [InlineData("PARKOVANIE", "38", typeof(W_Verej1))]
        [InlineData("PRIESTUPKY", "45", typeof(W_Priestupky))]
        public void Vymaz_vetu_z_menu(string cFormat, string cKS, Type tOkno)
        {
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav) values ('T010-V1'," + VS + ",1,'Horváth Peter','" + cKS
                    + "','.F.'),('T010-V2'," + VS + ",2,'Horváth Peter','" + cKS + "','.F.')");
                try
                {
                    var b = Prehlad(VS, tOkno);
                    string cTmst = DapSession.Run(() => ((string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(b.Server), "TMST")).Trim());
                    DapSession.Run(() => b.ChooseMenuItem("Rôzne_Vymaž_vetu"));
                    Assert.Equal(0, Pocet(cTab, "tmst='" + cTmst + "'"));
                    Assert.Equal(1, Pocet(cTab, "abs(rodcis)=" + VS));
                    Assert.Contains(b, DapSession.Run(() => Window.OpenWindows.ToList()));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // parking cards: Užívateľ 1 (Celkový prepočet, all rows) computes the card's tax anew (rate less the relief in
        // percent) and saves it, the card's empty dates blank
        [Fact]
        public void Parkovacia_karta_celkovy_prepocet_z_menu()
        {
            bool lPrepocet = G.PAR_CPREPOCET, lPrivileg = G.G_PRIVILEG;
            G.PAR_CPREPOCET = true;
            G.G_PRIVILEG = true;        // no list of the differences, only "Bez závad"
            AkoPoplatok("parkkarty", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,combopopis,sadzba,poplatok,ulavaperc,p_dan,datplatod,datplatdo) values "
                    + "('T010-PK'," + VS + ",1,'Horváth Peter','36','.F.','Parkovacia karta rezidenta',30,30,50,1,'01.01.2026','31.12.2026')");
                try
                {
                    var b = Prehlad<W_ParkKarty>(VS);
                    DapSession.Run(() =>
                    {
                        Window.OnShowModal = d => { if (d is DialogPrepocet) { d.PressButton("RadioVsetky"); d.PressButton("btnOK"); } };
                        try { b.ChooseMenuItem("Užívateľ__1"); }
                        finally { Window.OnShowModal = null; }
                    });
                    Assert.Equal(15.0, Cislo(Hodnota(cTab, "p_dan", "tmst='T010-PK'")));
                    Assert.Equal("", Text(cTab, "datum_zac_neplatnosti", "tmst='T010-PK'"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
            G.PAR_CPREPOCET = lPrepocet;
            G.G_PRIVILEG = lPrivileg;
        }
    }
}
