// Seltatec server stand-in: the users of its networks and the Seltatec companies' settings,
// read from one plain data file (users.txt describes its lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SeltatecServer
{
    internal class UserRecord
    {
        public string Network, Name, Password, Display, Group;
    }

    internal class UserData
    {
        private static readonly string[] Keys = { "file_desktop", "file_mobile", "admin", "broadcast", "autoreply", "groupchat", "google", "msn", "aim", "file_size", "history", "virus" };
        public readonly List<UserRecord> Users = new List<UserRecord>();
        private readonly Dictionary<string, string> companies = new Dictionary<string, string>();

        public UserData(string strFile)
        {
            foreach (string line in File.ReadAllLines(strFile))
            {
                string[] f = line.Split('|').Select(p => p.Trim()).ToArray();
                if (line.TrimStart().StartsWith("#") || f.Length < 3)
                {
                    continue;
                }
                if (f[0] == "company")
                {
                    companies[f[1]] = f[2];
                }
                else
                {
                    Users.Add(new UserRecord { Network = f[0], Name = f[1], Password = f[2], Display = f.Length > 3 ? f[3] : f[1], Group = f.Length > 4 ? f[4] : "" });
                }
            }
        }

        public UserRecord Find(string strNetwork, string strName)
        {
            return Users.FirstOrDefault(u => u.Network == strNetwork && u.Name.Equals(strName, StringComparison.OrdinalIgnoreCase));
        }

        // Seltatec users are name_public_<company>
        public static string Company(UserRecord user)
        {
            int index = user.Name.IndexOf("_public_");
            return user.Network == "seltatec" && index >= 0 ? user.Name.Substring(index + 8) : "";
        }

        public bool IsContact(UserRecord user, UserRecord other)
        {
            return user != other && user.Network == other.Network && Company(user) == Company(other);
        }

        // The company's values for the known setting names only, in their fixed order
        public string Settings(UserRecord user)
        {
            string line;
            companies.TryGetValue(Company(user), out line);
            string[] words = (line ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> values = new Dictionary<string, string>();
            for (int i = 0; i + 1 < words.Length; i += 2)
            {
                values[words[i]] = words[i + 1];
            }
            return string.Join(" ", Keys.Select(k => k + " " + (values.ContainsKey(k) ? values[k] : "0")));
        }
    }
}
