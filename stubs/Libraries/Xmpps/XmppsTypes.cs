// Part of the Xmpps replacement (see Xmpps.cs): its enums and event arguments.
using System;

namespace nsoftware.IPWorksSSL
{
    public enum XmppsMessageTypes
    {
        mtNormal,
        mtChat
    }

    public enum XmppsPresences
    {
        pcOffline,
        pcChat,
        pcAway
    }

    public enum XmppsSSLStartModes
    {
        sslExplicit
    }

    public class XmppsConnectedEventArgs : EventArgs
    {
        public XmppsConnectedEventArgs(int statusCode, string description)
        {
            StatusCode = statusCode;
            Description = description;
        }

        public int StatusCode { get; private set; }
        public string Description { get; private set; }
    }

    public class XmppsSyncEventArgs : EventArgs
    {
    }

    public class XmppsPresenceEventArgs : EventArgs
    {
        public XmppsPresenceEventArgs(string user, string domain, string resource, int availability, string status)
        {
            User = user;
            Domain = domain;
            Resource = resource;
            Availability = availability;
            Status = status;
        }

        public string User { get; private set; }
        public string Domain { get; private set; }
        public string Resource { get; private set; }
        // 1 available, 2 away, 0 unavailable
        public int Availability { get; private set; }
        public string Status { get; private set; }
    }

    public class XmppsMessageInEventArgs : EventArgs
    {
        public XmppsMessageInEventArgs(string from, string domain, string resource, string messageText, string subject)
        {
            From = from;
            Domain = domain;
            Resource = resource;
            MessageText = messageText;
            Subject = subject;
        }

        public string From { get; private set; }
        public string Domain { get; private set; }
        public string Resource { get; private set; }
        public string MessageText { get; private set; }
        public string Subject { get; private set; }
    }

    public class XmppsPITrailEventArgs : EventArgs
    {
        public XmppsPITrailEventArgs(string pi)
        {
            Pi = pi;
        }

        public string Pi { get; private set; }
    }
}
