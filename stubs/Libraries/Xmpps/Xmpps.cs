// Replacement for the commercial XMPP client component the program was written against: a small
// XMPP client over plain TCP (stream, SASL PLAIN, resource binding, session, roster, presence and
// messages), with only the members PelsaRel calls. Events come from its own reader thread;
// Connect returns once the roster is in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace nsoftware.IPWorksSSL
{
    public class Xmpps
    {
        public delegate void OnConnectedHandler(object sender, XmppsConnectedEventArgs e);
        public delegate void OnSyncHandler(object sender, XmppsSyncEventArgs e);
        public delegate void OnPresenceHandler(object sender, XmppsPresenceEventArgs e);
        public delegate void OnMessageInHandler(object sender, XmppsMessageInEventArgs e);
        public delegate void OnPITrailHandler(object sender, XmppsPITrailEventArgs e);

        public event OnConnectedHandler OnConnected;
        public event OnSyncHandler OnSync;
        public event OnPresenceHandler OnPresence;
        public event OnMessageInHandler OnMessageIn;
        public event OnPITrailHandler OnPITrail;

        // 1-based, read-only view of the roster's jids or groups
        public class BuddyList
        {
            private string[] items;

            internal BuddyList(string[] strItems)
            {
                items = strItems;
            }

            public string this[int i]
            {
                get { return items[i - 1]; }
            }
        }

        private readonly object objLock = new object();
        private readonly Dictionary<string, string> config = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private TcpClient tcpClient;
        private Stream stream;
        private bool blConnected;
        private string strUserDomain = "";
        private XmppsPresences presence = XmppsPresences.pcOffline;
        private string[] buddyIds = new string[0];
        private string[] buddyGroups = new string[0];

        public string User { get; set; } = "";
        public string Password { get; set; } = "";
        public string IMServer { get; set; } = "";
        public int IMPort { get; set; } = 5222;
        public string Resource { get; set; } = "";
        public XmppsSSLStartModes SSLStartMode { get; set; }
        public string Status { get; set; } = "";
        public string MessageText { get; set; } = "";
        public XmppsMessageTypes MessageType { get; set; }
        public string MessageSubject { get; set; } = "";

        public bool Connected
        {
            get { return blConnected; }
        }

        public int BuddyCount
        {
            get { return buddyIds.Length; }
        }

        public BuddyList BuddyId
        {
            get { return new BuddyList(buddyIds); }
        }

        public BuddyList BuddyGroup
        {
            get { return new BuddyList(buddyGroups); }
        }

        public XmppsPresences Presence
        {
            get { return presence; }
            // set while not connected: kept as a setting, nothing sent (sending calls throw then)
            set
            {
                lock (objLock)
                {
                    presence = value;
                    if (!blConnected)
                    {
                        return;
                    }
                    if (value == XmppsPresences.pcOffline)
                    {
                        Send("<presence type='unavailable'/>");
                    }
                    else if (value == XmppsPresences.pcAway)
                    {
                        Send("<presence><show>away</show><status>" + StanzaReader.Escape(Status) + "</status></presence>");
                    }
                    else
                    {
                        Send("<presence/>");
                    }
                }
            }
        }

        // "Name=value" sets a setting, "Name" reads it
        public string Config(string setting)
        {
            int eq = setting.IndexOf('=');
            if (eq >= 0)
            {
                config[setting.Remove(eq).Trim()] = setting.Substring(eq + 1).Trim();
                return "";
            }
            string value;
            return config.TryGetValue(setting.Trim(), out value) ? value : "";
        }

        public void Connect(string user, string password)
        {
            Disconnect();
            int at = user.IndexOf('@');
            strUserDomain = at < 0 ? "" : user.Substring(at + 1);
            User = at < 0 ? user : user.Remove(at);
            Password = password;
            string header = "<?xml version='1.0'?><stream:stream to='" + StanzaReader.Escape(Domain()) + "' xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' version='1.0'>";
            TcpClient client = new TcpClient(IMServer, IMPort);
            try
            {
                Stream s = client.GetStream();
                StanzaReader reader = new StanzaReader(s);
                Write(s, header);
                Expect(reader, "features");
                Write(s, "<auth xmlns='urn:ietf:params:xml:ns:xmpp-sasl' mechanism='PLAIN'>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + User + "\0" + password)) + "</auth>");
                Expect(reader, "success");
                Write(s, header);
                Expect(reader, "features");
                Write(s, "<iq type='set' id='bind_1'><bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'><resource>" + StanzaReader.Escape(Resource) + "</resource></bind></iq>");
                Expect(reader, "iq");
                Write(s, "<iq type='set' id='sess_1'><session xmlns='urn:ietf:params:xml:ns:xmpp-session'/></iq>");
                Expect(reader, "iq");
                lock (objLock)
                {
                    tcpClient = client;
                    stream = s;
                    blConnected = true;
                }
                RetrieveRoster();
                ManualResetEvent roster = new ManualResetEvent(false);
                Thread thread = new Thread(() => ReadLoop(client, reader, roster));
                thread.IsBackground = true;
                thread.Start();
                // Connect returns once the roster is in (OnSync raised) or the connection has ended
                roster.WaitOne();
            }
            catch
            {
                client.Close();
                throw;
            }
        }

        public void Disconnect()
        {
            lock (objLock)
            {
                if (tcpClient == null)
                {
                    return;
                }
                try
                {
                    if (blConnected)
                    {
                        Write(stream, "</stream:stream>");
                    }
                }
                catch (IOException)
                {
                }
                tcpClient.Close();
                tcpClient = null;
                blConnected = false;
            }
        }

        public void SendMessage(string jid)
        {
            if (!jid.Contains("@"))
            {
                jid += "@" + Domain();
            }
            string subject = string.IsNullOrEmpty(MessageSubject) ? "" : "<subject>" + StanzaReader.Escape(MessageSubject) + "</subject>";
            string type = MessageType == XmppsMessageTypes.mtChat ? "chat" : "normal";
            Send("<message to='" + StanzaReader.Escape(jid) + "' type='" + type + "'>" + subject + "<body>" + StanzaReader.Escape(MessageText) + "</body></message>");
        }

        public void SendCommand(string xml)
        {
            Send(xml);
        }

        public void RetrieveRoster()
        {
            Send("<iq type='get' id='03'><query xmlns='jabber:iq:roster'/></iq>");
        }

        private string Domain()
        {
            string domain = Config("Domain");
            return domain != "" ? domain : strUserDomain != "" ? strUserDomain : IMServer;
        }

        private static void Write(Stream s, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            s.Write(bytes, 0, bytes.Length);
        }

        private void Send(string text)
        {
            lock (objLock)
            {
                if (!blConnected)
                {
                    throw new InvalidOperationException("Not connected");
                }
                try
                {
                    Write(stream, text);
                }
                catch
                {
                    blConnected = false;
                    throw;
                }
            }
        }

        // Reads the next element of the sign-in exchange; a refusal or anything else throws.
        private static void Expect(StanzaReader reader, string name)
        {
            string text;
            do
            {
                text = reader.Next();
                if (text == null)
                {
                    throw new IOException("Connection closed by the server");
                }
            }
            while (text.StartsWith("<stream:stream"));
            XElement x = StanzaReader.Parse(text);
            if (x.Name.LocalName != name || StanzaReader.Attr(x, "type") == "error")
            {
                throw new Exception("Refused by the server: " + text);
            }
        }

        private void ReadLoop(TcpClient client, StanzaReader reader, ManualResetEvent roster)
        {
            try
            {
                OnConnected?.Invoke(this, new XmppsConnectedEventArgs(0, "Connected"));
                string text;
                while ((text = reader.Next()) != null)
                {
                    OnPITrail?.Invoke(this, new XmppsPITrailEventArgs(text));
                    XElement x = StanzaReader.Parse(text);
                    Handle(x);
                    if (x.Name.LocalName == "iq" && StanzaReader.Attr(x, "id") == "03")
                    {
                        roster.Set();
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                // thrown by an event handler: shown, and the connection ends
                Console.Error.WriteLine(e);
            }
            roster.Set();
            lock (objLock)
            {
                if (tcpClient == client)
                {
                    blConnected = false;
                }
            }
            client.Close();
        }

        private void Handle(XElement x)
        {
            string type = StanzaReader.Attr(x, "type");
            string[] from = StanzaReader.SplitJid(StanzaReader.Attr(x, "from"));
            XElement query = StanzaReader.Child(x, "query");
            if (x.Name.LocalName == "iq" && type == "result" && query != null && query.Name.NamespaceName == "jabber:iq:roster")
            {
                List<XElement> items = query.Elements().ToList();
                buddyGroups = items.Select(i => string.Join(",", i.Elements().Where(g => g.Name.LocalName == "group").Select(g => g.Value))).ToArray();
                buddyIds = items.Select(i => StanzaReader.Attr(i, "jid")).ToArray();
                if (StanzaReader.Attr(x, "id") == "03")
                {
                    OnSync?.Invoke(this, new XmppsSyncEventArgs());
                }
            }
            else if (x.Name.LocalName == "presence" && (type == "" || type == "unavailable"))
            {
                XElement show = StanzaReader.Child(x, "show");
                XElement status = StanzaReader.Child(x, "status");
                int availability = type != "" ? 0 : show != null && show.Value != "chat" ? 2 : 1;
                OnPresence?.Invoke(this, new XmppsPresenceEventArgs(from[0], from[1], from[2], availability, status == null ? "" : status.Value));
            }
            else if (x.Name.LocalName == "message" && type != "error" && StanzaReader.Child(x, "body") != null)
            {
                XElement subject = StanzaReader.Child(x, "subject");
                OnMessageIn?.Invoke(this, new XmppsMessageInEventArgs(from[0], from[1], from[2], StanzaReader.Child(x, "body").Value, subject == null ? "" : subject.Value));
            }
        }
    }
}
