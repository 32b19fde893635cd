// Stands in for EmailDLL (the maker's library for publishing and mailing, not to be had here): the published list of
// dogs (the town's web publication of the dog register). The rows go into the vs2012lib Psy object the code created;
// publishing writes the list to $DAP_DRIVES/out/email/ (the web host is not rebuilt).
using System;
using System.IO;
using System.Text;

namespace EmailDLL
{
    public static partial class Functions
    {
        static vs2012lib.vsclass.Psy List(object psy)
        {
            var o = psy is XSharp.__Usual u ? u.ToObject() : psy;
            return o as vs2012lib.vsclass.Psy ?? throw new ArgumentException("EmailDLL: not a vs2012lib.vsclass+Psy object");
        }

        /// <summary>Adds one dog (street, house number, tag, colour, breed, owner's surname, name, phone) to the list.</summary>
        public static bool ZverejneniePesTrieda(object psy, string ulica, string orient, string znamka, string farba, string rasa, string priezvisko, string meno, string telefon)
        {
            List(psy).Add(ulica, orient, znamka, farba, rasa, priezvisko, meno, telefon);
            return true;
        }

        /// <summary>As ZverejneniePesTrieda, for the list published with the owners' names and phones.</summary>
        public static bool ZverejneniePesTriedaCifer(object psy, string ulica, string orient, string znamka, string farba, string rasa, string priezvisko, string meno, string telefon)
            => ZverejneniePesTrieda(psy, ulica, orient, znamka, farba, rasa, priezvisko, meno, telefon);

        /// <summary>Publishes the list: $DAP_DRIVES/out/email/ZverejneniePes.txt.</summary>
        public static bool ZverejneniePes(object psy) => Publish(List(psy), "ZverejneniePes.txt", false);

        /// <summary>Publishes the list with the owners: $DAP_DRIVES/out/email/ZverejneniePesCifer.txt.</summary>
        public static bool ZverejneniePesCifer(object psy) => Publish(List(psy), "ZverejneniePesCifer.txt", true);

        static bool Publish(vs2012lib.vsclass.Psy psy, string file, bool owners)
        {
            var sb = new StringBuilder();
            sb.Append(owners ? "Ulica\tČíslo\tZnámka\tFarba\tRasa\tPriezvisko\tMeno\tTelefón" : "Ulica\tČíslo\tZnámka\tFarba\tRasa").Append("\r\n");
            foreach (var r in psy.Rows)
                sb.Append(string.Join("\t", owners ? r : new[] { r[0], r[1], r[2], r[3], r[4] })).Append("\r\n");
            File.WriteAllText(Path.Combine(VO.OutLog.Dir("email"), file), sb.ToString(), Encoding.UTF8);
            return true;
        }
    }
}
