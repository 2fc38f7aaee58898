// Replacement for the XihSolutions.DotMSN library (MSN Messenger client): only the members
// PelsaRel calls, talking over an Xmpps connection to the stand-in server's MSN network
// (messenger.hotmail.com:1863, domain hotmail.com).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using nsoftware.IPWorksSSL;

namespace XihSolutions.DotMSN
{
    public enum PresenceStatus
    {
        Offline,
        Online,
        Away
    }

    public delegate void ConversationCreatedEventHandler(object sender, ConversationCreatedEventArgs e);

    public delegate void TextMessageReceivedEventHandler(object sender, TextMessageEventArgs e);

    public class DisplayImage
    {
        public Image Image { get; set; }
    }

    public class Credentials
    {
        public string Account { get; set; }
        public string Password { get; set; }
        public string ClientID { get; set; }
        public string ClientCode { get; set; }
    }

    public class ContactGroup
    {
        public string Name { get; internal set; }
    }

    public class Contact
    {
        internal string Account;

        public string Name { get; internal set; }
        public PresenceStatus Status { get; internal set; }
        public ContactGroup ContactGroup { get; internal set; }

        public bool Online
        {
            get { return Status != PresenceStatus.Offline; }
        }
    }

    public class Owner
    {
        private Messenger messenger;
        private PresenceStatus status;

        internal Owner(Messenger messenger)
        {
            this.messenger = messenger;
        }

        public DisplayImage DisplayImage { get; set; }

        public PresenceStatus Status
        {
            get { return status; }
            set
            {
                status = value;
                messenger.SendPresence(value);
            }
        }
    }

    public class ContactList
    {
        private Dictionary<string, Contact> contacts = new Dictionary<string, Contact>(StringComparer.OrdinalIgnoreCase);

        // Contacts of the roster (a contact only seen through presence or a message has no group).
        public IEnumerable<Contact> All
        {
            get
            {
                lock (contacts)
                {
                    return contacts.Values.Where(c => c.ContactGroup != null).ToArray();
                }
            }
        }

        internal Contact Get(string strAccount)
        {
            lock (contacts)
            {
                Contact contact;
                if (!contacts.TryGetValue(strAccount, out contact))
                {
                    contact = new Contact();
                    contact.Account = strAccount;
                    contact.Name = strAccount.Split('@')[0];
                    contacts.Add(strAccount, contact);
                }
                return contact;
            }
        }
    }

    public class Nameserver
    {
        private Messenger messenger;

        internal Nameserver(Messenger messenger)
        {
            this.messenger = messenger;
        }

        public event EventHandler SignedIn;
        public event EventHandler SynchronizationCompleted;

        // Blocks until the roster and the presences received before it are in.
        public void SynchronizeContactList()
        {
            messenger.Synchronize();
            SynchronizationCompleted?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseSignedIn()
        {
            SignedIn?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TextMessageEventArgs : EventArgs
    {
        public TextMessageEventArgs(Contact sender, string text)
        {
            Sender = sender;
            Text = text;
        }

        public Contact Sender { get; private set; }
        public string Text { get; private set; }
    }

    public class ConversationCreatedEventArgs : EventArgs
    {
        public ConversationCreatedEventArgs(Conversation conversation, object initiator)
        {
            Conversation = conversation;
            Initiator = initiator;
        }

        public Conversation Conversation { get; private set; }

        // The owner when this side created it; null when the other side opened it.
        public object Initiator { get; private set; }
    }

    public class Conversation
    {
        private Messenger messenger;

        internal Conversation(Messenger messenger)
        {
            this.messenger = messenger;
        }

        public Contact Contact { get; private set; }

        public event TextMessageReceivedEventHandler TextMessageReceived;

        internal bool Listened
        {
            get { return TextMessageReceived != null; }
        }

        public void Invite(Contact contact)
        {
            Contact = contact;
            messenger.Register(this);
        }

        public void SendTextMessage(string text)
        {
            messenger.Send(Contact.Account, text);
        }

        internal void Receive(Contact sender, string text)
        {
            TextMessageReceived?.Invoke(this, new TextMessageEventArgs(sender, text));
        }
    }

    public class Messenger
    {
        private Xmpps xmpp;
        private object objSync = new object();
        private int intPending;
        private Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, Conversation> conversations = new Dictionary<string, Conversation>(StringComparer.OrdinalIgnoreCase);

        public Messenger()
        {
            Credentials = new Credentials();
            Owner = new Owner(this);
            Nameserver = new Nameserver(this);
            ContactList = new ContactList();
        }

        public Credentials Credentials { get; private set; }
        public Owner Owner { get; private set; }
        public Nameserver Nameserver { get; private set; }
        public ContactList ContactList { get; private set; }

        public event ConversationCreatedEventHandler ConversationCreated;

        public bool Connected
        {
            get { return xmpp != null && xmpp.Connected; }
        }

        public void Connect()
        {
            xmpp = new Xmpps();
            xmpp.OnPITrail += new Xmpps.OnPITrailHandler(xmpp_OnPITrail);
            xmpp.OnSync += new Xmpps.OnSyncHandler(xmpp_OnSync);
            xmpp.OnPresence += new Xmpps.OnPresenceHandler(xmpp_OnPresence);
            xmpp.OnMessageIn += new Xmpps.OnMessageInHandler(xmpp_OnMessageIn);
            xmpp.IMServer = "messenger.hotmail.com";
            xmpp.IMPort = 1863;
            xmpp.Config("Domain=hotmail.com");
            intPending = 1;
            xmpp.Connect(Credentials.Account, Credentials.Password);
            Thread thread = new Thread(Nameserver.RaiseSignedIn);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Disconnect()
        {
            if (xmpp != null)
            {
                xmpp.Disconnect();
            }
        }

        public Conversation CreateConversation()
        {
            Conversation conversation = new Conversation(this);
            ConversationCreated?.Invoke(this, new ConversationCreatedEventArgs(conversation, Owner));
            return conversation;
        }

        internal void Register(Conversation conversation)
        {
            lock (conversations)
            {
                conversations[conversation.Contact.Account] = conversation;
            }
        }

        internal void Send(string strAccount, string strText)
        {
            lock (xmpp)
            {
                xmpp.MessageText = strText;
                xmpp.MessageType = XmppsMessageTypes.mtChat;
                xmpp.SendMessage(strAccount);
            }
        }

        internal void SendPresence(PresenceStatus status)
        {
            lock (xmpp)
            {
                xmpp.Status = status == PresenceStatus.Away ? "Away" : "Online";
                xmpp.Presence = status == PresenceStatus.Online ? XmppsPresences.pcChat : status == PresenceStatus.Away ? XmppsPresences.pcAway : XmppsPresences.pcOffline;
            }
        }

        // The server answers in order, so the presences it sent before this roster result are in.
        internal void Synchronize()
        {
            lock (objSync)
            {
                intPending++;
                xmpp.RetrieveRoster();
                while (intPending > 0 && Monitor.Wait(objSync, 10000))
                {
                }
            }
        }

        private void xmpp_OnPITrail(object sender, XmppsPITrailEventArgs e)
        {
            if (e.Pi.Contains("jabber:iq:roster"))
            {
                foreach (Match item in Regex.Matches(e.Pi, "<item [^>]*>"))
                {
                    names[Attribute(item.Value, "jid")] = Attribute(item.Value, "name");
                }
            }
        }

        private static string Attribute(string strTag, string strName)
        {
            return WebUtility.HtmlDecode(Regex.Match(strTag, "\\s" + strName + "=(['\"])(.*?)\\1").Groups[2].Value);
        }

        private void xmpp_OnSync(object sender, XmppsSyncEventArgs e)
        {
            for (int i = 1; i <= xmpp.BuddyCount; i++)
            {
                Contact contact = ContactList.Get(xmpp.BuddyId[i]);
                string strName;
                if (names.TryGetValue(xmpp.BuddyId[i], out strName) && strName != "")
                {
                    contact.Name = strName;
                }
                contact.ContactGroup = new ContactGroup { Name = xmpp.BuddyGroup[i] };
            }
            lock (objSync)
            {
                intPending--;
                Monitor.PulseAll(objSync);
            }
        }

        private void xmpp_OnPresence(object sender, XmppsPresenceEventArgs e)
        {
            Contact contact = ContactList.Get(e.User + "@" + e.Domain);
            contact.Status = e.Availability == 1 ? PresenceStatus.Online : e.Availability == 2 ? PresenceStatus.Away : PresenceStatus.Offline;
        }

        // A message from a contact with no listened conversation opens one, as the other side's.
        private void xmpp_OnMessageIn(object sender, XmppsMessageInEventArgs e)
        {
            if (string.IsNullOrEmpty(e.MessageText))
            {
                return;
            }
            Contact contact = ContactList.Get(e.From + "@" + e.Domain);
            Conversation conversation;
            lock (conversations)
            {
                conversations.TryGetValue(contact.Account, out conversation);
            }
            if (conversation == null || !conversation.Listened)
            {
                conversation = new Conversation(this);
                conversation.Invite(contact);
                ConversationCreated?.Invoke(this, new ConversationCreatedEventArgs(conversation, null));
            }
            conversation.Receive(contact, e.MessageText);
        }
    }
}
