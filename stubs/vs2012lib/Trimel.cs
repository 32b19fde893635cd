// Stands in for vs2012lib (the maker's .NET helper library, not to be had here): the Trimel objects — the root
// Trimel.Instance (GOLEAutoObjectTrimel), its DaP object (taxpayer rules read from the program's own tables:
// EVIDPOPL.CHKDP is the taxpayer's consent to e-mail, EMAIL holds the address; documents in DOKLADY), the database list,
// the print parameters and results of the HTML/HRM print, and the DMS (a service that is not here: see Root.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using XSharp;

namespace vs2012lib.Trimel
{
    /// <summary>The root object GOLEAutoObjectTrimel holds.</summary>
    public class Trimel : OleRoot
    {
        public static readonly Trimel Instance = new Trimel();
        /// <summary>The user the library works for (the post/registry user code).</summary>
        public string Uzivatel { get; set; } = "";
    }
}

namespace vs2012lib.Trimel.Sql
{
    /// <summary>The databases the library may reach, by role (DaP, Samoneur, Posta).</summary>
    public class Databazy
    {
        public readonly Dictionary<string, string> Zoznam = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public void Pridaj(string rola, string databaza) { Zoznam[rola ?? ""] = databaza ?? ""; }
    }
}

namespace vs2012lib.Trimel.DaP
{
    /// <summary>The tax program's rules the library answers (O_DaP).</summary>
    public class DaP
    {
        public static readonly DaP Instance = new DaP();

        /// <summary>True when the taxpayer agreed to e-mail (EVIDPOPL.CHKDP) and has an address in EMAIL.</summary>
        public bool JeEMailPovoleny(int rodcis)
        {
            var n = Db.Scalar("select count(*) from evidpopl p join email e on e.tmst = p.tmst where p.rodcis = ? and p.chkdp = '.T.' and coalesce(trim(e.email), '') <> ''", rodcis);
            return Convert.ToInt32(n) > 0;
        }

        /// <summary>Whether the taxpayer's ÚPVS box is active is asked of the ÚPVS service, which is not here: not known to be active.</summary>
        public bool JeSchrankaUPVSAktivna(int rodcis)
        {
            Service.Unreachable("upvs", "JeSchrankaUPVSAktivna", rodcis);
            return false;
        }

        /// <summary>The next document number (RODCIS1) of the taxpayer in the year and fee (DOKLADY).</summary>
        public int DOKLADY_VratNasledujuceRodcis1(string rok, string ks, int rodcis)
        {
            var n = Db.Scalar("select coalesce(max(rodcis1), 0) + 1 from doklady where a_rok = ? and ks = ? and rodcis = ?", (rok ?? "").Trim(), (ks ?? "").Trim(), rodcis);
            return Convert.ToInt32(n);
        }

        /// <summary>The DMS file name of a printed document: type_VS_number_template.ext.</summary>
        public string VytvorNazovSuboruPreDMS(string sablona, string typ, int rodcis, int rodcis1)
        {
            var name = Path.GetFileNameWithoutExtension(sablona ?? "");
            var ext = Path.GetExtension(sablona ?? "");
            var t = new string(((typ ?? "").Trim()).Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
            return (t.Length > 0 ? t + "_" : "") + rodcis + "_" + rodcis1 + "_" + name + ext;
        }

        /// <summary>Sends a document (DOKLADY row by tmst) to the taxpayer by e-mail: the message is written to $DAP_DRIVES/out/mail/.</summary>
        public bool DOKLADY_OdosliEMailom(string tmst, __Usual subor = default, __Usual predmet = default)
        {
            using (var c = Db.Open())
            {
                string popis, datum, to;
                int rodcis, rodcis1; decimal suma;
                using (var cmd = Db.Command(c, "select rodcis, rodcis1, popis, datum, sumadokl from doklady where tmst = ?", new object[] { (tmst ?? "").Trim() }))
                using (var r = cmd.ExecuteReader())
                {
                    if (!r.Read()) throw new Exception("doklad " + tmst + " neexistuje");
                    rodcis = Convert.ToInt32(r.GetValue(0)); rodcis1 = r.IsDBNull(1) ? 0 : Convert.ToInt32(r.GetValue(1));
                    popis = Convert.ToString(r.GetValue(2)).Trim(); datum = Convert.ToString(r.GetValue(3)).Trim();
                    suma = r.IsDBNull(4) ? 0 : Convert.ToDecimal(r.GetValue(4));
                }
                using (var cmd = Db.Command(c, "select trim(e.email) from evidpopl p join email e on e.tmst = p.tmst where p.rodcis = ? and coalesce(trim(e.email), '') <> ''", new object[] { rodcis }))
                    to = Convert.ToString(cmd.ExecuteScalar());
                if (string.IsNullOrEmpty(to)) throw new Exception("poplatník " + rodcis + " nemá e-mailovú adresu");
                if (!ISSAMO.Core.Mail.EMail.IsEmailValid(to)) throw new Exception("neplatná e-mailová adresa " + to);
                var subject = predmet.IsString && ((string)predmet).Length > 0 ? (string)predmet : popis;
                var sb = new StringBuilder();
                sb.Append("To: ").Append(to).Append("\r\n");
                sb.Append("Subject: ").Append(subject).Append("\r\n");
                if (subor.IsString && ((string)subor).Length > 0) sb.Append("Attachment: ").Append((string)subor).Append("\r\n");
                sb.Append("\r\n").Append(popis).Append("\r\n");
                sb.Append("Variabilný symbol: ").Append(rodcis).Append(" / ").Append(rodcis1).Append("\r\n");
                sb.Append("Dátum: ").Append(datum).Append("\r\n");
                sb.Append("Suma: ").Append(suma.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).Append("\r\n");
                File.WriteAllText(Path.Combine(VO.OutLog.Dir("mail"), DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + rodcis + "_" + rodcis1 + ".eml"), sb.ToString(), Encoding.UTF8);
                return true;
            }
        }

        /// <summary>The type of the office's registry (see Fenrevia.Registratura.Nastavenie): "ISSAMO" for ISSAMO's registry
        /// database, "DATALAN" for that product's; an error when no registry is set or its database is not there.</summary>
        public Response CAVO_VratTypRegistratury()
        {
            Service.Record("registratura", "CAVO_VratTypRegistratury");
            var db = Fenrevia.Registratura.Nastavenie.Databaza();
            if (db.Length == 0) return new Response { ErrorCode = -1, ErrorMessage = "Registratúra nie je nastavená." };
            if (db.ToUpperInvariant() == "DATALAN") return Response.Ok("DATALAN");
            if (!Fenrevia.Registratura.Nastavenie.JeIssamo(db)) return new Response { ErrorCode = -1, ErrorMessage = "Databáza registratúry " + db + " neexistuje." };
            return Response.Ok("ISSAMO");
        }

        public Response CAVO_Registratura_VyberSpis(string kodLogin, __Usual rok, string ks, __Usual rozdel)
            => Service.Unreachable("registratura", "CAVO_Registratura_VyberSpis", kodLogin, rok, ks, rozdel);
    }
}

namespace vs2012lib.Trimel.Talmelor
{
    /// <summary>The print template (TLACLIB row) and the settings of one print run.</summary>
    public class PrintParameters
    {
        public TemplateRecord TemplateRecord { get; private set; }
        public string TemplatesRootDirectory { get; set; } = "";
        public VO.SQLSelect Records { get; set; }
        public bool WriteToDocuments { get; set; }
        public string CommandFileContent { get; set; } = "";
        public object FieldList { get; set; }

        public string TemplateFileName => Path.GetFileName(TemplateRecord.T_VZOR.Trim().Replace('\\', '/'));
        public string TemplateFullPath => Rooted(TemplateRecord.T_VZOR);
        public string CommandFileFullPath => Rooted(TemplateRecord.T_HRM);
        public string TemplateDescription => TemplateRecord.T_POPIS.Trim();
        public string TemplateDocumentType => TemplateRecord.DRUHDOKL.Trim();
        /// <summary>The folder the print work files go to (ISSAMO's print folder).</summary>
        public string PrintRootDirectory => ISSAMO.Core.Configuration.Instance.PrintTemp;

        string Rooted(string f)
        {
            f = (f ?? "").Trim();
            if (f.Length == 0 || f.Contains(":") || f.StartsWith("\\") || f.StartsWith("/") || TemplatesRootDirectory.Length == 0) return f;
            return TemplatesRootDirectory.TrimEnd('\\', '/') + "\\" + f;
        }

        /// <summary>Reads the template row of TLACLIB by its tmst.</summary>
        public static PrintParameters GetPrintParametersByTMST(ISSAMO.SQL.MSSQL.Connector connector, string tmst)
        {
            var rec = new TemplateRecord();
            using (var cmd = connector.Command("select * from tlaclib where tmst = ?", (tmst ?? "").Trim()))
            using (var r = cmd.ExecuteReader())
            {
                if (!r.Read()) throw new Exception("Vzor " + tmst + " sa nenašiel v TLACLIB.");
                foreach (var p in typeof(TemplateRecord).GetProperties())
                {
                    int i;
                    try { i = r.GetOrdinal(p.Name.ToLowerInvariant()); } catch (IndexOutOfRangeException) { continue; }
                    p.SetValue(rec, r.IsDBNull(i) ? "" : Convert.ToString(r.GetValue(i)));
                }
            }
            return new PrintParameters { TemplateRecord = rec };
        }
    }

    /// <summary>A TLACLIB row (the columns as text).</summary>
    public class TemplateRecord
    {
        public string TMST { get; set; } = "";
        public string T_POPIS { get; set; } = "";
        public string T_VZOR { get; set; } = "";
        public string T_HRM { get; set; } = "";
        public string T_RIAD { get; set; } = "";
        public string T_FORMAT { get; set; } = "";
        public string T_TYP { get; set; } = "";
        public string T_DOKLAD { get; set; } = "";
        public string DRUHDOKL { get; set; } = "";
        public string DRUHPREDPISU { get; set; } = "";
    }

    /// <summary>The files one print produced.</summary>
    public class PrintResult
    {
        public List<PrintResultItem> Items { get; } = new List<PrintResultItem>();
        /// <summary>The main file: the one of highest priority (the first of those).</summary>
        public PrintResultItem GetMainFile() => Items.Count == 0 ? null : Items.OrderByDescending(i => i.Priority).First();
    }

    public class PrintResultItem
    {
        public PrintResultItem(string filePath) { FilePath = filePath; File = new Dms.DmsFile { FilePath = filePath, FileName = Path.GetFileName(filePath) }; }
        public string FilePath { get; }
        public int Priority { get; set; }
        public bool ToSend { get; set; }
        public Dms.DmsFile File { get; }
    }
}

namespace vs2012lib.Trimel.Dms
{
    /// <summary>A file with its DMS metadata.</summary>
    public class DmsFile
    {
        public string FilePath { get; set; } = "";
        public string FileName { get; set; } = "";
        public Tabulky.Dms_Metadata metadata { get; } = new Tabulky.Dms_Metadata();
        public Tabulky.Dms_Metadata_Ext metadata_ext { get; } = new Tabulky.Dms_Metadata_Ext();
    }

    /// <summary>The document store (DMS), a service that is not here: requests go to $DAP_DRIVES/out/dms/.</summary>
    public class Dms
    {
        public static readonly Dms Instance = new Dms();
        public string Uzivatel { get; set; } = "";

        public Response ZapisSuborSMetadata(Tabulky.Dms_Metadata metadata, string subor) => Service.Unreachable("dms", "ZapisSuborSMetadata", Uzivatel, metadata, subor);
        public Response ZapisSubor2(DmsFile file) => Service.Unreachable("dms", "ZapisSubor2", Uzivatel, file.FilePath, file.FileName, file.metadata, file.metadata_ext);
        /// <summary>Setting up the DMS databases needs the DMS service: false.</summary>
        public bool Try_Nastav_Databazy_DMS(__Usual databazy = default) => Service.Unreachable("dms", "Try_Nastav_Databazy_DMS", databazy).ErrorCode == 0;
    }
}

namespace vs2012lib.Trimel.Dms.Tabulky
{
    /// <summary>A DMS_METADATA row.</summary>
    public class Dms_Metadata
    {
        public int ID { get; set; }
        public string ID_EXT_APP { get; set; } = "";
        public string VZNIK { get; set; } = "";
        public string DRUH { get; set; } = "";
        public string TYP { get; set; } = "";
        public string NAZOV { get; set; } = "";
        public string POPIS { get; set; } = "";
        public string EVC { get; set; } = "";
        public int VERZIA { get; set; }
        public decimal SUMA { get; set; }
        public string AUTOR_NAZ { get; set; } = "";
        public int AUTOR_IDADR { get; set; }
        public string PRISTUP { get; set; } = "";
        public string JAZYK { get; set; } = "";
        public string POZN { get; set; } = "";
        public string DETAIL1 { get; set; } = "";
        public string DETAIL2 { get; set; } = "";
        public int ROK { get; set; }
        public string EVC_DOKLAD { get; set; } = "";
        public string STUPEN_OCHR { get; set; } = "";
        public string FYZ_ULOZ { get; set; } = "";
        public string KAT_DOKL { get; set; } = "";
        public int DOBA_ARCH { get; set; }
        public string SUBOR_FS { get; set; } = "";
    }

    /// <summary>A DMS_METADATA_EXT row.</summary>
    public class Dms_Metadata_Ext
    {
        public string Neplatny { get; set; } = "";
        public string Platny_Do { get; set; } = "";
        public int Nahradeny_ID { get; set; }
        public string Busy { get; set; } = "";
        public string Uziv_Busy { get; set; } = "";
        public string ID_Podanie { get; set; } = "";
        public string ID_Priloha { get; set; } = "";
        public bool JePodpis { get; set; }
        public bool JeFormular { get; set; }
        public bool NaOdoslanie { get; set; }
        public string TypFormulara { get; set; } = "";
        public string VerziaFormulara { get; set; } = "";
        public bool JeBlokovany { get; set; }
    }
}
