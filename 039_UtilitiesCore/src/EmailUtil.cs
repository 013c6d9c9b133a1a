/*
 * Accepts an address only if MailAddress parses it and its Address equals the input exactly, so
 * display-name forms or surrounding spaces are rejected.
 */
using System.Net.Mail;

namespace UtilitiesCore
{
    public static class EmailUtil
    {
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
