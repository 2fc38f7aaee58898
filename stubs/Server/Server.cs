// Stand-in for the Seltatec messaging server (its maker's, not to be had): the XMPP subset the
// client uses (stream, SASL PLAIN, bind, session, roster, presence, messages) on the Seltatec,
// Google, MSN and AIM addresses, one thread per connection, and the "server" bot (Bot.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using nsoftware.IPWorksSSL;

namespace SeltatecServer
{
    internal class Network
    {
        public string Name, Address, Domain;
        public int Port;
        public TcpListener Listener;

        public Network(string strName, string strAddress, int intPort, string strDomain)
        {
            Name = strName;
            Address = strAddress;
            Port = intPort;
            Domain = strDomain;
        }
    }

    internal class Session
    {
        public Network Net;
        public TcpClient Client;
        public UserRecord User;
        public string Resource;
        public string Show = "";
        public bool Available, Rostered;

        public string Jid
        {
            get { return User.Name + "@" + Net.Domain + "/" + Resource; }
        }

        // The Google network writes double quotes (all text in a stanza is escaped)
        public void Send(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Net.Name == "google" ? text.Replace('\'', '"') : text);
            try
            {
                lock (this)
                {
                    Client.GetStream().Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public class Server
    {
        internal readonly Network[] Networks =
        {
            new Network("seltatec", "127.0.0.1", 5222, "xmpp.messenger.example"),
            new Network("google", "127.0.0.2", 5222, "gmail.com"),
            new Network("msn", "127.0.0.1", 1863, "hotmail.com"),
            new Network("aim", "127.0.0.1", 5190, "aol.com")
        };
        private readonly object sync = new object();
        private readonly List<Session> sessions = new List<Session>();
        private readonly HashSet<UserRecord> signedIn = new HashSet<UserRecord>();
        private readonly Dictionary<UserRecord, List<string>> offline = new Dictionary<UserRecord, List<string>>();
        private readonly UserData data;
        private readonly Bot bot;

        public Server(string dataFile, string ftpRoot, string webRoot)
        {
            data = new UserData(dataFile);
            bot = new Bot(data, ftpRoot, webRoot);
        }

        public void Start()
        {
            foreach (Network net in Networks)
            {
                net.Listener = new TcpListener(IPAddress.Parse(net.Address), net.Port);
                net.Listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                net.Listener.Start();
                Network listening = net;
                new Thread(() => Accept(listening)) { IsBackground = true }.Start();
            }
        }

        public void Stop()
        {
            foreach (Network net in Networks)
            {
                net.Listener.Stop();
            }
            lock (sync)
            {
                foreach (Session s in sessions.ToArray())
                {
                    End(s);
                }
            }
        }

        // The only way to mark a user paid: a test's own in-process call
        public void SetPro(string user, bool paid)
        {
            lock (sync)
            {
                bot.SetPro(user, paid);
            }
        }

        internal static string Escape(string text)
        {
            return StanzaReader.Escape(text);
        }

        private void Accept(Network net)
        {
            try
            {
                while (true)
                {
                    Session s = new Session { Net = net, Client = net.Listener.AcceptTcpClient() };
                    new Thread(() => Run(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private void Run(Session s)
        {
            try
            {
                StanzaReader reader = new StanzaReader(s.Client.GetStream());
                string text;
                while ((text = reader.Next()) != null)
                {
                    if (text.StartsWith("<stream:stream"))
                    {
                        s.Send("<?xml version='1.0'?><stream:stream xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' id='" + s.GetHashCode() + "' from='" + s.Net.Domain + "' version='1.0'><stream:features>"
                            + (s.User == null ? "<mechanisms xmlns='urn:ietf:params:xml:ns:xmpp-sasl'><mechanism>PLAIN</mechanism></mechanisms>" : "<bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'/><session xmlns='urn:ietf:params:xml:ns:xmpp-session'/>")
                            + "</stream:features>");
                        continue;
                    }
                    XElement x = StanzaReader.Parse(text);
                    if (s.User == null)
                    {
                        if (!Auth(s, x))
                        {
                            break;
                        }
                    }
                    else if (x.Name.LocalName == "iq")
                    {
                        Iq(s, x);
                    }
                    else if (s.Resource == null)
                    {
                        break;
                    }
                    else if (x.Name.LocalName == "presence")
                    {
                        Presence(s, x);
                    }
                    else if (x.Name.LocalName == "message")
                    {
                        Message(s, x);
                    }
                }
            }
            catch (Exception)
            {
            }
            End(s);
        }

        private bool Auth(Session s, XElement x)
        {
            string[] parts = x.Name.LocalName == "auth" ? Encoding.UTF8.GetString(Convert.FromBase64String(x.Value)).Split('\0') : new string[0];
            UserRecord user = parts.Length == 3 ? data.Find(s.Net.Name, parts[1].Split('@')[0]) : null;
            if (user == null || user.Password != parts[2])
            {
                s.Send("<failure xmlns='urn:ietf:params:xml:ns:xmpp-sasl'><not-authorized/></failure></stream:stream>");
                return false;
            }
            s.User = user;
            s.Send("<success xmlns='urn:ietf:params:xml:ns:xmpp-sasl'/>");
            return true;
        }

        private void Iq(Session s, XElement x)
        {
            string id = Escape(StanzaReader.Attr(x, "id"));
            XElement child = x.Elements().FirstOrDefault();
            if (child == null)
            {
                return;
            }
            if (child.Name.LocalName == "bind")
            {
                XElement resource = StanzaReader.Child(child, "resource");
                Bind(s, resource == null ? "" : resource.Value);
                s.Send("<iq xmlns='jabber:client' type='result' id='" + id + "'><bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'><jid>" + Escape(s.Jid) + "</jid></bind></iq>");
            }
            else if (child.Name.LocalName == "session")
            {
                s.Send("<iq xmlns='jabber:client' type='result' id='" + id + "'/>");
            }
            else if (child.Name.NamespaceName == "jabber:iq:roster" && s.Resource != null)
            {
                Roster(s, id);
            }
        }

        // A resource signing in again drives out the older session; another resource is told to the others
        private void Bind(Session s, string resource)
        {
            lock (sync)
            {
                string jid = s.User.Name + "@" + s.Net.Domain + "/" + resource;
                foreach (Session old in sessions.Where(o => o.User == s.User).ToList())
                {
                    if (old.Resource == resource)
                    {
                        old.Send("<stream:error><conflict xmlns='urn:ietf:params:xml:ns:xmpp-streams'/></stream:error></stream:stream>");
                        End(old);
                    }
                    else
                    {
                        old.Send(PresenceStanza(old.Jid, jid, "", ""));
                    }
                }
                s.Resource = resource;
                sessions.Add(s);
                signedIn.Add(s.User);
            }
        }

        private void End(Session s)
        {
            lock (sync)
            {
                if (sessions.Remove(s) && s.Available)
                {
                    Broadcast(s, " type='unavailable'", "");
                }
            }
            s.Client.Close();
        }

        // Seltatec: name first on every item (the client cuts aliases from this text); Google: its own order, double quotes
        private void Roster(Session s, string id)
        {
            bool google = s.Net.Name == "google";
            StringBuilder sb = new StringBuilder(google
                ? "<iq to='" + Escape(s.Jid) + "' id='" + id + "' type='result'><query xmlns='jabber:iq:roster'>"
                : "<iq xmlns='jabber:client' type='result' id='" + id + "' to='" + Escape(s.Jid) + "'><query xmlns='jabber:iq:roster'>");
            foreach (UserRecord u in data.Users.Where(u => data.IsContact(s.User, u)))
            {
                string jid = Escape(u.Name + "@" + s.Net.Domain);
                sb.Append(google ? "<item jid='" + jid + "' name='" + Escape(u.Display) + "'" : "<item name='" + Escape(u.Display) + "' jid='" + jid + "' subscription='both'");
                sb.Append(u.Group == "" ? "/>" : "><group>" + Escape(u.Group) + "</group></item>");
            }
            s.Send(sb.Append("</query></iq>").ToString());
            lock (sync)
            {
                List<string> kept;
                if (!s.Rostered && offline.TryGetValue(s.User, out kept))
                {
                    offline.Remove(s.User);
                    kept.ForEach(s.Send);
                }
                s.Rostered = true;
            }
        }

        private static string PresenceStanza(string to, string from, string type, string inner)
        {
            return "<presence xmlns='jabber:client' to='" + Escape(to) + "' from='" + Escape(from) + "'" + type + ">" + inner + "</presence>";
        }

        private IEnumerable<Session> Contacts(Session s)
        {
            return sessions.Where(c => c.Available && data.IsContact(s.User, c.User)).ToList();
        }

        private void Broadcast(Session s, string type, string inner)
        {
            foreach (Session c in Contacts(s))
            {
                c.Send(PresenceStanza(c.Jid, s.Jid, type, inner));
            }
        }

        // The first available presence brings the online contacts' presences
        private void Presence(Session s, XElement x)
        {
            string type = StanzaReader.Attr(x, "type");
            if (type != "" && type != "unavailable")
            {
                return;
            }
            lock (sync)
            {
                bool first = !s.Available;
                s.Available = type == "";
                s.Show = string.Concat(x.Elements().Where(e => e.Name.LocalName == "show" || e.Name.LocalName == "status")
                    .Select(e => "<" + e.Name.LocalName + ">" + Escape(e.Value) + "</" + e.Name.LocalName + ">"));
                Broadcast(s, type == "" ? "" : " type='unavailable'", s.Show);
                if (first && s.Available)
                {
                    foreach (Session c in Contacts(s))
                    {
                        s.Send(PresenceStanza(s.Jid, c.Jid, "", c.Show));
                    }
                }
            }
        }

        // To all sessions of the user (or the one resource named); kept when none; 404 for a user who never signed in,
        // 400 for an address with no user
        private void Message(Session s, XElement x)
        {
            string to = StanzaReader.Attr(x, "to");
            string[] jid = StanzaReader.SplitJid(to);
            XElement subject = StanzaReader.Child(x, "subject");
            XElement body = StanzaReader.Child(x, "body");
            lock (sync)
            {
                if (jid[0].Equals("server", StringComparison.OrdinalIgnoreCase))
                {
                    bot.Handle(s, subject == null ? "" : subject.Value, body == null ? "" : body.Value);
                    return;
                }
                if (jid[0] == "")
                {
                    s.Send("<message xmlns='jabber:client' type='error' from='" + Escape(to) + "' to='" + Escape(s.Jid)
                        + "'><error type='modify' code='400'><jid-malformed xmlns='urn:ietf:params:xml:ns:xmpp-stanzas'/></error></message>");
                    return;
                }
                UserRecord user = data.Find(s.Net.Name, jid[0]);
                if (user == null || !signedIn.Contains(user))
                {
                    s.Send("<message xmlns='jabber:client' type='error' from='" + Escape(jid[0] + "@" + jid[1]) + "' to='" + Escape(s.Jid)
                        + "'><error type='cancel' code='404'><item-not-found xmlns='urn:ietf:params:xml:ns:xmpp-stanzas'/></error></message>");
                    return;
                }
                string type = StanzaReader.Attr(x, "type");
                string text = "<message xmlns='jabber:client' type='" + Escape(type == "" ? "normal" : type) + "' from='" + Escape(s.Jid) + "' to='" + Escape(to) + "'>"
                    + (subject == null ? "" : "<subject>" + Escape(subject.Value) + "</subject>")
                    + (body == null ? "" : "<body>" + Escape(body.Value) + "</body>") + "</message>";
                if (s.Net.Name == "seltatec" && body != null)
                {
                    bot.Log(s.User.Name, user.Name, body.Value);
                }
                List<Session> targets = sessions.Where(c => c.User == user).ToList();
                if (targets.Any(c => c.Resource == jid[2]))
                {
                    targets = targets.Where(c => c.Resource == jid[2]).ToList();
                }
                if (targets.Count == 0)
                {
                    if (!offline.ContainsKey(user))
                    {
                        offline[user] = new List<string>();
                    }
                    offline[user].Add(text);
                }
                targets.ForEach(c => c.Send(text));
            }
        }
    }
}
