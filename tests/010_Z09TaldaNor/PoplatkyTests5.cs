// Tests of part 010, fifth file: the browse menu's Vymaž vetu of the fee windows that had no method for it, and the
// parking cards' batch recalculation from the menu, as the register's fee button opens the browse (helpers in
// PoplatkyTests.cs and PoplatkyTests4.cs).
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
            using (var p = new Poplatok(cFormat, cKS))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + p.Tab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav) values ('T010-V1'," + VS + ",1,'Horváth Peter','" + cKS
                    + "','.F.'),('T010-V2'," + VS + ",2,'Horváth Peter','" + cKS + "','.F.')");
                try
                {
                    var b = Prehlad(tOkno);
                    string cTmst = DapSession.Run(() => ((string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(b.Server), "TMST")).Trim());
                    DapSession.Run(() => b.ChooseMenuItem("Rôzne_Vymaž_vetu"));
                    Assert.Equal(0, Pocet(p.Tab, "tmst='" + cTmst + "'"));
                    Assert.Equal(1, Pocet(p.Tab, "abs(rodcis)=" + VS));
                    Assert.Contains(b, DapSession.Run(() => Window.OpenWindows.ToList()));
                }
                finally { Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS); }
            }
        }

        // parking cards: Užívateľ 1 (Celkový prepočet, all rows) computes the card's tax anew (rate less the relief in
        // percent) and saves it, the card's empty dates blank
        [Fact]
        public void Parkovacia_karta_celkovy_prepocet_z_menu()
        {
            bool lPrepocet = G.PAR_CPREPOCET, lPrivileg = G.G_PRIVILEG;
            G.PAR_CPREPOCET = true;
            G.G_PRIVILEG = true;        // no list of the differences, only "Bez závad"
            using (var p = new Poplatok("PARKKARTY", "36"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + p.Tab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,combopopis,sadzba,poplatok,ulavaperc,p_dan,datplatod,datplatdo) values "
                    + "('T010-PK'," + VS + ",1,'Horváth Peter','36','.F.','Parkovacia karta rezidenta',30,30,50,1,'01.01.2026','31.12.2026')");
                try
                {
                    var b = Prehlad(typeof(W_ParkKarty));
                    DapSession.Run(() =>
                    {
                        Window.OnShowModal = d => { if (d is DialogPrepocet) { d.PressButton("RadioVsetky"); d.PressButton("btnOK"); } };
                        try { b.ChooseMenuItem("Užívateľ__1"); }
                        finally { Window.OnShowModal = null; }
                    });
                    Assert.Equal(15.0, Cislo(Hodnota(p.Tab, "p_dan", "tmst='T010-PK'")));
                    Assert.Equal("", Text(p.Tab, "datum_zac_neplatnosti", "tmst='T010-PK'"));
                }
                finally { Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS); }
            }
            G.PAR_CPREPOCET = lPrepocet;
            G.G_PRIVILEG = lPrivileg;
        }
    }
}
