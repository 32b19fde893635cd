// Stands in for ISSAMO (the maker's .NET library, not to be had here): the e-mail address check of ISSAMO.Core.Mail.
using System.Text.RegularExpressions;

namespace ISSAMO.Core.Mail
{
    public static class EMail
    {
        static readonly Regex Address = new Regex(@"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,.]+$");
        /// <summary>True for one address of the form name@domain.tld.</summary>
        public static bool IsEmailValid(string address) => address != null && Address.IsMatch(address.Trim());
    }
}
