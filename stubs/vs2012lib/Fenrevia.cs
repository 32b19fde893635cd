// Stands in for vs2012lib (the maker's .NET helper library, not to be had here): the Fenrevia web-service clients —
// IRSP (the e-government submission system), the DMS document store and the registry — and the ÚPVS general-agenda
// form. None of those services is here: each request is written to $DAP_DRIVES/out/<service>/ and answered as an
// unreachable service answers (see Root.cs), except the registry when the office's ISSAMO registry database is on this
// machine's server (PARAMSAMO 'posta'): then its request is taken. The form serializes itself for real.
using System;
using System.Security;
using System.Text;
using XSharp;

namespace vs2012lib.Fenrevia.Irsp
{
    public class Irsp
    {
        string _url = "", _user = "";
        public void VytvorKlienta(string url) { _url = url ?? ""; }
        public void NastavPrihlasovacieUdaje(string meno, string heslo) { _user = meno ?? ""; }
        public Response OdosliOdpoved(__Usual idZaznam, __Usual idUpvs, __Usual typ) => Service.Unreachable("irsp", "OdosliOdpoved", _url, _user, idZaznam, idUpvs, typ);
        public Response PripojPrilohuKZaznamu(__Usual idZaznam, __Usual subor, __Usual metaName, __Usual metaVersion, __Usual naOdoslanie)
            => Service.Unreachable("irsp", "PripojPrilohuKZaznamu", _url, _user, idZaznam, subor, metaName, metaVersion, naOdoslanie);
    }
}

namespace vs2012lib.Fenrevia.Dms
{
    public class Dms
    {
        public string Uzivatel { get; set; } = "";
        public Response UlozSuborSMetadata(__Usual id, string adresar) => Service.Unreachable("dms", "UlozSuborSMetadata", id, adresar);
        public Response VratSuborSMetadata(__Usual id) => Service.Unreachable("dms", "VratSuborSMetadata", id);
        public Response OtvorSuborSMetadata(__Usual id) => Service.Unreachable("dms", "OtvorSuborSMetadata", id);
    }
}

namespace vs2012lib.Fenrevia.Dms.Tabulky
{
    public class Dms_Metadata : Trimel.Dms.Tabulky.Dms_Metadata { }
    public class Dms_Metadata_Ext : Trimel.Dms.Tabulky.Dms_Metadata_Ext { }
}

namespace vs2012lib.Fenrevia.Registratura
{
    public class Registratura
    {
        public string Uzivatel { get; set; } = "";

        /// <summary>Attaches the form (XML) with its metadata to the registry record: the office's ISSAMO registry is on
        /// this machine's database server, so the request is taken (written to out/registratura/, its file is the
        /// Result); with no such registry the service is not reachable.</summary>
        public Response PripojPrilohu_EXT_XML(object metadata, object metadataExt, string xml)
        {
            if (!Nastavenie.JeIssamo(Nastavenie.Databaza()))
                return Service.Unreachable("registratura", "PripojPrilohu_EXT_XML", Uzivatel, metadata, metadataExt, xml);
            return Response.Ok(Service.Record("registratura", "PripojPrilohu_EXT_XML", Uzivatel, metadata, metadataExt, xml));
        }
    }

    /// <summary>The office's registry as this machine has it: the registry database the program's PARAMSAMO names
    /// (kod 'posta', of the latest year that sets it), on the program's own database server.</summary>
    internal static class Nastavenie
    {
        internal static string Databaza() =>
            Convert.ToString(Db.Scalar("select trim(hodnota) from paramsamo where lower(trim(kod)) = 'posta' and trim(coalesce(hodnota, '')) <> '' order by a_rok desc limit 1")) ?? "";

        /// <summary>ISSAMO's registry database: its day book table CISDENNIK is there (as the program's VyberPristup checks).</summary>
        internal static bool JeIssamo(string db) =>
            System.Text.RegularExpressions.Regex.IsMatch(db, @"^\w+$") && db.ToUpperInvariant() != "DATALAN" &&
            Convert.ToInt32(Db.Scalar(VO.SqlDialect.ToPostgres("select count(*) from " + db + ".dbo.sysobjects where name='cisdennik'"))) > 0;
    }
}

namespace vs2012lib.Nases.UPVS.Forms
{
    /// <summary>The ÚPVS general-agenda form (a subject and a text) and its identity.</summary>
    public class Doc_GeneralAgendaFiction
    {
        public string Subject { get; set; } = "";
        public string Text { get; set; } = "";
        public string meta_name => "App.GeneralAgenda";
        public string meta_version => "1.9";
        public string meta_class => "App.GeneralAgenda";

        public string Serialize()
        {
            var sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.Append("<GeneralAgenda xmlns=\"http://schemas.gov.sk/form/").Append(meta_name).Append("/").Append(meta_version).Append("\">");
            sb.Append("<subject>").Append(SecurityElement.Escape(Subject ?? "")).Append("</subject>");
            sb.Append("<text>").Append(SecurityElement.Escape(Text ?? "")).Append("</text>");
            sb.Append("</GeneralAgenda>");
            return sb.ToString();
        }
    }
}
