// Seltatec server stand-in: the "server" bot, answering the client's requests by message subject
// (settings line and upgrade, licence acceptance, virus scan of the file server's folder, chat
// history by day, group log). Called under the server's lock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SeltatecServer
{
    internal class Bot
    {
        private const string Eicar = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

        private class Entry
        {
            public string From, To, Text;
            public DateTime Time;
        }

        private readonly UserData data;
        private readonly string strFtpRoot, strWebRoot;
        private readonly HashSet<string> pro = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> licensed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Entry> log = new List<Entry>();
        internal readonly List<string> GroupLog = new List<string>();

        public Bot(UserData userData, string ftpRoot, string webRoot)
        {
            data = userData;
            strFtpRoot = ftpRoot;
            strWebRoot = webRoot;
        }

        public void SetPro(string user, bool paid)
        {
            user = user.Split('@')[0];
            if (paid)
            {
                pro.Add(user);
            }
            else
            {
                pro.Remove(user);
            }
        }

        public void Log(string from, string to, string text)
        {
            log.Add(new Entry { From = from, To = to, Text = text, Time = DateTime.Now });
        }

        public void Handle(Session s, string subject, string text)
        {
            string user = s.User.Name;
            string[] parts = (text + "||").Split('|');
            switch (subject)
            {
                case "VERSION DESKTOP SELTATEC":
                    Reply(s, data.Settings(s.User) + " pro " + (pro.Contains(user) ? 1 : 0) + " license " + (licensed.Contains(user) ? 1 : 0));
                    string file = Path.Combine(strWebRoot, "version.txt");
                    if (File.Exists(file) && Number(File.ReadAllText(file)) > Number(text))
                    {
                        Reply(s, "Update " + File.ReadAllText(file).Trim());
                    }
                    break;
                case "LICENSE":
                    if (text.Trim() == "1")
                    {
                        licensed.Add(user);
                    }
                    break;
                case "VIRUS SCAN":
                    Reply(s, "VirusScan " + text + " " + Scan(text));
                    break;
                case "HISTORY":
                    Reply(s, "History " + parts[0] + "|" + parts[1] + "|" + string.Concat(Entries(parts[0], parts[1]).Select(e => e.Time.ToString("yyyy-M-d", CultureInfo.InvariantCulture) + "|").Distinct()));
                    break;
                case "HISTORY DATE":
                    DateTime day;
                    DateTime.TryParseExact(parts[2], new string[] { "d-M-yyyy", "yyyy-M-d" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out day);
                    Reply(s, string.Concat(Entries(parts[0], parts[1]).Where(e => e.Time.Date == day)
                        .Select(e => e.From + "|" + e.Time.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "|" + e.Text.Replace("|", "<****>") + "|")));
                    break;
                case "GROUP":
                    GroupLog.Add(DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + "|" + user + "|" + text);
                    break;
            }
        }

        private static void Reply(Session s, string text)
        {
            s.Send("<message xmlns='jabber:client' type='chat' from='server@" + s.Net.Domain + "' to='" + Server.Escape(s.Jid) + "'><body>" + Server.Escape(text) + "</body></message>");
        }

        private static double Number(string text)
        {
            double value;
            return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private IEnumerable<Entry> Entries(string user, string contact)
        {
            return log.Where(e => e.From.Equals(user, StringComparison.OrdinalIgnoreCase) && e.To.Equals(contact, StringComparison.OrdinalIgnoreCase)
                || e.From.Equals(contact, StringComparison.OrdinalIgnoreCase) && e.To.Equals(user, StringComparison.OrdinalIgnoreCase));
        }

        // The uploaded file in the file server's folder: No, a virus name, or Error
        private string Scan(string name)
        {
            try
            {
                return Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Path.Combine(strFtpRoot, Path.GetFileName(name)))).Contains(Eicar) ? "Eicar-Test-Signature" : "No";
            }
            catch (Exception)
            {
                return "Error";
            }
        }
    }
}
