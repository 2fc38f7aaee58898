// Replacement for the csammisrun.OscarLib library (AIM client): only the members PelsaRel
// calls, talking over an Xmpps connection to the stand-in server's AIM network (domain aol.com;
// a screen name is the XMPP user name, an away message the presence's status text).
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using nsoftware.IPWorksSSL;

namespace csammisrun.OscarLib
{
    public enum Capabilities
    {
        OscarLib
    }

    public enum UserInfoRequest
    {
        AwayMessage
    }

    public enum LoginErrorCode
    {
        CantReachAuthServer,
        WrongPassword
    }

    public enum ServerErrorCode
    {
        RecipientUnavailable,
        ConnectionClosed
    }

    public delegate void LoginCompletedHandler(Session sess);
    public delegate void LoginFailedHandler(Session sess, LoginErrorCode errorcode);
    public delegate void ErrorMessageHandler(Session sess, ServerErrorCode errorcode);
    public delegate void ContactListFinishedHandler(Session sess);
    public delegate void MessageReceivedHandler(Session sess, IM message);
    public delegate void GroupItemReceivedHandler(Session sess, SSIGroup group);
    public delegate void BuddyItemReceivedHandler(Session sess, SSIBuddy buddy);
    public delegate void UserStatusReceivedHandler(Session sess, UserInfo userinfo);
    public delegate void UserOfflineHandler(Session sess, UserInfo userinfo);
    public delegate void UserInfoReceivedHandler(Session sess, UserInfoResponse info);

    public class ClientIdentification
    {
        public string ClientName { get; set; }
    }

    public class IM
    {
        public string ScreenName { get; internal set; }
        public string Message { get; internal set; }
    }

    public class SSIGroup
    {
        public string Name { get; internal set; }
    }

    public class SSIBuddy
    {
        public string Name { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class UserInfo
    {
        public string ScreenName { get; internal set; }
    }

    public class UserInfoResponse
    {
        public UserInfo Info { get; internal set; }
        public string AwayMessage { get; internal set; }
    }

    public class Session
    {
        private Xmpps xmpp;
        private string strScreenName;
        private string strPassword;
        private bool blActive;
        private object objLock = new object();
        private ManualResetEvent evRoster = new ManualResetEvent(false);
        private Dictionary<string, XmppsPresenceEventArgs> presences = new Dictionary<string, XmppsPresenceEventArgs>(StringComparer.OrdinalIgnoreCase);

        public Session(string screenName, string password)
        {
            strScreenName = screenName;
            strPassword = password;
            ClientIdentification = new ClientIdentification();
        }

        public Capabilities ClientCapabilities { get; set; }
        public ClientIdentification ClientIdentification { get; private set; }

        public bool LoggedIn
        {
            get { return xmpp != null && xmpp.Connected; }
        }

        public event LoginCompletedHandler LoginCompleted;
        public event LoginFailedHandler LoginFailed;
        public event ErrorMessageHandler ErrorMessage;
        public event ContactListFinishedHandler ContactListFinished;
        public event MessageReceivedHandler MessageReceived;
        public event GroupItemReceivedHandler GroupItemReceived;
        public event BuddyItemReceivedHandler BuddyItemReceived;
        public event UserStatusReceivedHandler UserStatusReceived;
        public event UserOfflineHandler UserOffline;
        public event UserInfoReceivedHandler UserInfoReceived;

        public void Logon(string host, int port)
        {
            xmpp = new Xmpps();
            xmpp.OnPITrail += new Xmpps.OnPITrailHandler(xmpp_OnPITrail);
            xmpp.OnSync += new Xmpps.OnSyncHandler(xmpp_OnSync);
            xmpp.OnPresence += new Xmpps.OnPresenceHandler(xmpp_OnPresence);
            xmpp.OnMessageIn += new Xmpps.OnMessageInHandler(xmpp_OnMessageIn);
            xmpp.IMServer = host;
            xmpp.IMPort = port;
            xmpp.Config("Domain=aol.com");
            Thread thread = new Thread(Login);
            thread.IsBackground = true;
            thread.Start();
        }

        // Signs in, then reports each group followed by its buddies, from the roster.
        private void Login()
        {
            try
            {
                xmpp.Connect(strScreenName, strPassword);
            }
            catch (Exception ex)
            {
                LoginFailed?.Invoke(this, ex is SocketException ? LoginErrorCode.CantReachAuthServer : LoginErrorCode.WrongPassword);
                return;
            }
            LoginCompleted?.Invoke(this);
            evRoster.WaitOne(10000);
            List<string> groups = new List<string>();
            for (int i = 1; i <= xmpp.BuddyCount; i++)
            {
                if (!groups.Contains(xmpp.BuddyGroup[i]))
                {
                    groups.Add(xmpp.BuddyGroup[i]);
                }
            }
            foreach (string strGroup in groups)
            {
                GroupItemReceived?.Invoke(this, new SSIGroup { Name = strGroup });
                for (int i = 1; i <= xmpp.BuddyCount; i++)
                {
                    if (xmpp.BuddyGroup[i] == strGroup)
                    {
                        BuddyItemReceived?.Invoke(this, new SSIBuddy { Name = xmpp.BuddyId[i].Split('@')[0], DisplayName = "" });
                    }
                }
            }
            ContactListFinished?.Invoke(this);
        }

        public void Logoff()
        {
            xmpp.Disconnect();
        }

        // Sends presence; from here on buddies' statuses are reported, starting with those known.
        public void ActivateBuddyList()
        {
            SetPresence("", XmppsPresences.pcChat);
            lock (objLock)
            {
                blActive = true;
                foreach (XmppsPresenceEventArgs e in presences.Values)
                {
                    if (e.Availability != 0)
                    {
                        Report(e);
                    }
                }
            }
        }

        public void RequestUserInfo(string screenName, UserInfoRequest request)
        {
            XmppsPresenceEventArgs e;
            lock (objLock)
            {
                presences.TryGetValue(screenName, out e);
            }
            string strAway = e != null && e.Availability == 2 ? e.Status : "";
            UserInfoReceived?.Invoke(this, new UserInfoResponse { Info = new UserInfo { ScreenName = screenName }, AwayMessage = strAway });
        }

        public void SetAwayMessage(string message, Encoding encoding)
        {
            SetPresence(message, XmppsPresences.pcAway);
        }

        public void DropAwayMessage()
        {
            SetPresence("", XmppsPresences.pcChat);
        }

        public void SendMessage(string screenName, string message)
        {
            lock (xmpp)
            {
                xmpp.MessageText = message;
                xmpp.MessageType = XmppsMessageTypes.mtChat;
                xmpp.SendMessage(screenName);
            }
        }

        private void SetPresence(string strStatus, XmppsPresences presence)
        {
            lock (xmpp)
            {
                xmpp.Status = strStatus;
                xmpp.Presence = presence;
            }
        }

        private void Report(XmppsPresenceEventArgs e)
        {
            UserInfo info = new UserInfo { ScreenName = e.User };
            if (e.Availability == 0)
            {
                UserOffline?.Invoke(this, info);
            }
            else
            {
                UserStatusReceived?.Invoke(this, info);
            }
        }

        private void xmpp_OnPITrail(object sender, XmppsPITrailEventArgs e)
        {
            if (e.Pi.StartsWith("<stream:error"))
            {
                ErrorMessage?.Invoke(this, ServerErrorCode.ConnectionClosed);
            }
            else if (Regex.IsMatch(e.Pi, "^<message [^>]*type=['\"]error"))
            {
                ErrorMessage?.Invoke(this, ServerErrorCode.RecipientUnavailable);
            }
        }

        private void xmpp_OnSync(object sender, XmppsSyncEventArgs e)
        {
            evRoster.Set();
        }

        private void xmpp_OnPresence(object sender, XmppsPresenceEventArgs e)
        {
            lock (objLock)
            {
                presences[e.User] = e;
                if (blActive)
                {
                    Report(e);
                }
            }
        }

        private void xmpp_OnMessageIn(object sender, XmppsMessageInEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.MessageText))
            {
                MessageReceived?.Invoke(this, new IM { ScreenName = e.From, Message = e.MessageText });
            }
        }
    }
}
