using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Microsoft.Win32;
using csammisrun.OscarLib;
using nsoftware.IPWorksSSL;
using XihSolutions.DotMSN;

namespace PelsaRel
{
    public class frmMain : Form
    {
        #region delegate methods

        private delegate void ChatReclaim(int i);

        //removes the splash screen
        private delegate void CloseSplash();

        private delegate void CreateAIMConversation(Session sess, IM message);

        //delegate for creating converstion form
        private delegate void CreateConversationDelegate(Conversation conversation, bool blVisible);

        private delegate void AddAIMNode(TreeNode Tnode, bool blRoot);
        private delegate void MakeAIMVisible();

        //To set AIM online status
        private delegate void SetAIMStatus(string strName, short shstat);

        delegate void SetNodeImage();

        //Delegate for updating the contactlist treeview
        private delegate void UpdateContactlistDelegate();

        //Delegate for running an upgrade
        private delegate void Upgrade();

        //Delegate to display scratchpad popup
        delegate void scratchpad(string contact, string message);

        #endregion

        internal const string SetupPath = "C:\\Program Files\\Seltatec\\setup.exe";

        private static Xmpps XmppCon;
        private LogOn signIn;
        private Splash splashdlg;
        private int groupcount;
        private string[] alias;
        private Point newloc;
        private UserActivityHook actHook;
        private bool loadflag;
        private int retry;
        private bool blLoggedOn;
        private bool blClose;
        private bool blConnectionError;
        private bool blAutoLogon;
        private bool blSoundOnline;
        private bool blHideContacts;
        private bool blAwayInUse;
        private bool blAway;
        private bool blAutoReplyAway;
        private bool blAutoReplyAlways;
        private bool blCtrl;
        private bool blHistory;
        private bool blVirus;
        private bool blPro;
        private bool blGChat;
        private GChat GroupChat;
        private bool blnMoving;
        private int MouseDownX;
        private int MouseDownY;
        private bool blGoogle;
        private bool blEnableGoogle;
        private Xmpps XmppGoogle;
        private string[] galias;
        private bool blMSN;
        private bool blEnableMSN;
        private Messenger messenger;
        private bool blGotMSNContacts;
        private bool blAIM;
        private bool blEnableAIM;
        private static Session session;
        private bool blRemember;
        private bool blLicVisible;
        private bool blBlockLogout;
        private bool blGotUpdate;
        private HistoryDates UserHistory;
        public static Fileattach Fattach;

        private IContainer components;
        private NotifyIcon notifyIconPelsaRel;
        private ContextMenuStrip contextMenuChat;
        private ToolStripMenuItem messageContactToolStripMenuItem;
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.Timer VersionTimer;
        private System.Windows.Forms.Timer AwayTimer;
        private ImageList ilStatus;
        private ContextMenuStrip ctxSystemTrayMenu;
        private ToolStripMenuItem miRestore;
        private ToolStripMenuItem miExit;
        private ToolTip toolTipProvider;
        private Panel panAway;
        private ImageList ilAway;
        private Panel panUpdate;
        private Panel panOptions;
        private Panel panHelp;
        private Panel panClose;
        private Panel panMin;
        private TreeView tvContacts;
        private Panel panLogo;
        private ToolStripMenuItem broadcastToolStripMenuItem;
        private ToolStripMenuItem groupChatToolStripMenuItem;
        private TreeView tvGoogle;
        private TreeView tvMSN;
        private Panel panbar;
        private TreeView tvAIM;
        private Panel panel1;
        private Label labGoogle;
        private Label labMSN;
        private Label labAOL;
        private Label labSeltatec;
        private ToolStripMenuItem fileTransferToolStripMenuItem;
        private Panel panel2;
        private ToolStripMenuItem historyToolStripMenuItem;
        private System.Windows.Forms.Timer logoutTimer;

        [DllImport("winmm.dll", EntryPoint = "PlaySound")]
        private static extern bool PlaySound(string pszSound, IntPtr hMod, int sf);

        private string server = "";
        private string username = "";
        private string password = "";
        public int count = 10;
        private double Version = 0.93;
        private IChat[] chats = new IChat[10];
        private bool blFDesktop = true;
        private bool blFMobile = true;
        private bool blFSize = true;
        private DateTime dtLastAccessed = DateTime.Now;
        private int intAwayInterval = 300000;
        private string strBusinessID = "";
        private string strEnteredUsername = "";
        private string strUsername = "";
        private string strPassword = "";
        private string strCompanyID = "";
        private bool blAdmin = true;
        private bool blBroadcast = true;
        private bool blAutoReply = true;
        private string strReply = "";
        private bool blAutoLogOut = true;
        private int intLogOutInterval = 3600000;
        private string strGoogleUser = "";
        private string strGooglePass = "";
        private string strMSNUser = "";
        private string strMSNPass = "";
        private string strAIMUser = "";
        private string strAIMPass = "";
        private string strCurrentAIMGroup = "";
        private bool blIsHosted = true;

        public static string strServer = "";
        private static string strAIMChatters = "";
        public static int intAdminOnline = 0;
        public static string strAdminUser = "";
        public static string strDomain = "";

        public frmMain()
        {
            InitializeComponent();

            Process[] processes = Process.GetProcessesByName("PelsaRel");
            if (processes.Length != 1)
            {
                MessageBox.Show("An instance of PelsaRel is already running");
                blClose = true;
                return;
            }

            for (int i = 0; i < chats.Length; i++)
            {
                chats[i] = new IChat();
            }

            XmppCon = new Xmpps();
            XmppCon.OnConnected += new Xmpps.OnConnectedHandler(XmppCon_OnConnected);
            XmppCon.OnSync += new Xmpps.OnSyncHandler(XmppCon_OnSync);
            XmppCon.OnPresence += new Xmpps.OnPresenceHandler(XmppCon_OnPresence);
            XmppCon.OnMessageIn += new Xmpps.OnMessageInHandler(XmppCon_OnMessageIn);
            XmppCon.OnPITrail += new Xmpps.OnPITrailHandler(XmppCon_OnPITrail);
            XmppCon.Resource = "Seltatec Instant Messenger";
            XmppCon.IMPort = 5222;
            XmppCon.SSLStartMode = XmppsSSLStartModes.sslExplicit;

            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SeltatecIM");
            string first = Convert.ToString(key.GetValue("First", "true"));
            string hosted = Convert.ToString(key.GetValue("Hosted", "true"));
            if (first == "true")
            {
                key.Close();
                Registry.CurrentUser.DeleteSubKey("Software\\SeltatecIM");
                key = Registry.CurrentUser.CreateSubKey("Software\\SeltatecIM");
                key.SetValue("Hosted", hosted);
            }

            getSettings();

            double lastVersion = Convert.ToDouble(key.GetValue("VersionNumber", 0));
            if (blAutoLogon && lastVersion > 0d)
            {
                blLoggedOn = LogonToMessenger(false, true);
            }
            key.SetValue("VersionNumber", Version);
            key.SetValue("First", "false");
            key.Close();

            while (!blLoggedOn && !blClose)
            {
                if (splashdlg != null)
                {
                    splashdlg.Hide();
                }
                blLoggedOn = LogonToMessenger(true, true);
                if (!blLoggedOn && !blClose)
                {
                    ClassIPTest ipTest = new ClassIPTest();
                    if (ipTest.CheckXMPP())
                    {
                        if (MessageBox.Show("PelsaRel detected a problem during log on. Do you wish to try again?", "Connection Error", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            blClose = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show("PelsaRel detected a problem with your firewall. Please open port 5222", "Connection Error");
                        blClose = true;
                    }
                }
            }

            if (blLoggedOn)
            {
                GroupChat = new GChat(XmppCon);
                logoutTimer.Enabled = blAutoLogOut;
                AwayTimer.Interval = intAwayInterval;
                actHook = new UserActivityHook();
                actHook.OnMouseActivity += new MouseEventHandler(MouseMoved);
                actHook.KeyDown += new KeyEventHandler(MyKeyDown);
            }
        }

        private void XmppCon_OnConnected(object sender, XmppsConnectedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnConnectedHandler(XmppCon_OnConnected), new object[] { this, e });
                return;
            }

            if (e.StatusCode != 0)
            {
                ClassIPTest ipTest = new ClassIPTest();
                if (ipTest.CheckXMPP())
                {
                    if (MessageBox.Show("PelsaRel failed to connect to the server. Do you wish to try again?", "Connection Error", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            XmppCon.Connect(username, password);
                            blLoggedOn = true;
                        }
                        catch
                        {
                            blLoggedOn = false;
                        }
                    }
                    else
                    {
                        this.Hide();
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show("PelsaRel detected a problem with your firewall. Please open port 5222", "Connection Error");
                }
            }
            else
            {
                XmppCon.Config("Domain=" + strDomain);
                if (blRemember)
                {
                    blAutoLogon = true;
                    ClassReg reg = new ClassReg();
                    reg.WriteRegInt("AutoLogon", 1);
                    reg.WriteRegStr("AutoLogonPassword", XmppCon.Password);
                    reg.WriteRegStr("AutoLogonServer", XmppCon.IMServer);
                    if (blIsHosted)
                    {
                        reg.WriteRegStr("AutoLogonUsername", strEnteredUsername);
                        reg.WriteRegStr("Company", strBusinessID);
                    }
                    else
                    {
                        reg.WriteRegStr("AutoLogonUsername", XmppCon.User);
                        reg.WriteRegStr("Domain", strDomain);
                    }
                    reg.CloseReg();
                }
            }
        }

        private void XmppCon_OnSync(object sender, XmppsSyncEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnSyncHandler(XmppCon_OnSync), new object[] { this, e });
                return;
            }

            string strOnline = "";
            string strAway = "";
            foreach (TreeNode groupNode in tvContacts.Nodes)
            {
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (buddyNode.ImageIndex == 1)
                    {
                        strOnline = strOnline + buddyNode.Tag.ToString() + ",";
                    }
                    else if (buddyNode.ImageIndex == 3)
                    {
                        strAway = strAway + buddyNode.Tag.ToString() + ",";
                    }
                }
            }

            Hashtable groups = new Hashtable();
            groupcount = 0;
            for (int i = 1; i < XmppCon.BuddyCount + 1; i++)
            {
                if (XmppCon.BuddyGroup[i] != "")
                {
                    string[] groupNames = sepGroups(XmppCon.BuddyGroup[i]);
                    for (int n = 0; n < groupNames.Length; n++)
                    {
                        if (!groups.ContainsKey(groupNames[n]))
                        {
                            groups.Add(groupNames[n], groupNames[n]);
                        }
                        groupcount++;
                    }
                }
                else if (!groups.ContainsKey("Friends"))
                {
                    groups.Add("Friends", XmppCon.BuddyGroup[i]);
                }
            }

            ArrayList validNodes = new ArrayList();
            foreach (DictionaryEntry entry in groups)
            {
                TreeNode groupNode;
                if (entry.Value.ToString() != "")
                {
                    groupNode = AddGroupNode(entry.Value.ToString());
                }
                else
                {
                    groupNode = AddGroupNode("Friends");
                }
                validNodes.Add(groupNode);

                for (int i = 1; i < XmppCon.BuddyCount + 1; i++)
                {
                    string[] buddyGroups = sepGroups(XmppCon.BuddyGroup[i]);
                    if (buddyGroups[buddyGroups.Length - 1].Equals(entry.Value.ToString()))
                    {
                        string buddyId = XmppCon.BuddyId[i];
                        if (!buddyId.Contains("rozmicadmin"))
                        {
                            int at = buddyId.IndexOf('@');
                            if (at > 0)
                            {
                                buddyId = buddyId.Remove(at);
                            }
                            string buddyName = alias[i - 1];
                            validNodes.Add(AddGroupBuddy(groupNode, buddyName, buddyId, strOnline, strAway));
                        }
                        else
                        {
                            strAdminUser = buddyId;
                        }
                    }
                }
            }

            ClearRemovedBuddies(validNodes);
            XmppCon.Status = "Online";
            XmppCon.Presence = XmppsPresences.pcChat;
            tvContacts.Sort();
            VersionTimer_Tick(sender, e);
            refreshTimer.Enabled = true;
            AwayTimer.Enabled = blAwayInUse;
            logoutTimer.Enabled = blAutoLogOut;
            VersionTimer.Enabled = true;
        }

        private TreeNode AddGroupNode(string strName)
        {
            TreeNode groupNode = TVContainsName(tvContacts.Nodes, strName);
            if (groupNode == null)
            {
                groupNode = tvContacts.Nodes.Add(strName);
                groupNode.ImageIndex = 2;
                groupNode.ForeColor = Color.Blue;
            }
            return groupNode;
        }

        private TreeNode TVContainsName(TreeNodeCollection tncNodes, string strName)
        {
            foreach (TreeNode node in tncNodes)
            {
                if (node.Text == strName)
                {
                    return node;
                }
            }
            return null;
        }

        private TreeNode AddGroupBuddy(TreeNode tnGroup, string strName, string strID, string strOnline, string strAway)
        {
            TreeNode buddyNode = TVContainsName(tnGroup.Nodes, strName);
            if (buddyNode == null)
            {
                buddyNode = new TreeNode(strName);
                buddyNode.Tag = strID;
                tnGroup.Nodes.Add(buddyNode);
            }

            if (strOnline.Contains(strID))
            {
                buddyNode.ImageIndex = 1;
            }
            else if (strAway.Contains(strID))
            {
                buddyNode.ImageIndex = 3;
            }
            else
            {
                buddyNode.ImageIndex = 0;
            }
            return buddyNode;
        }

        private void ClearRemovedBuddies(ArrayList alNodesThatAreOK)
        {
            ArrayList removedGroups = new ArrayList();
            foreach (TreeNode groupNode in tvContacts.Nodes)
            {
                if (!alNodesThatAreOK.Contains(groupNode))
                {
                    removedGroups.Add(groupNode);
                }
            }
            foreach (TreeNode groupNode in removedGroups)
            {
                tvContacts.Nodes.Remove(groupNode);
            }

            foreach (TreeNode groupNode in tvContacts.Nodes)
            {
                ArrayList removedBuddies = new ArrayList();
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (!alNodesThatAreOK.Contains(buddyNode))
                    {
                        removedBuddies.Add(buddyNode);
                    }
                    else if (blHideContacts && buddyNode.ImageIndex == 0)
                    {
                        removedBuddies.Add(buddyNode);
                    }
                }
                foreach (TreeNode buddyNode in removedBuddies)
                {
                    groupNode.Nodes.Remove(buddyNode);
                }
            }
        }

        private void XmppCon_OnPresence(object sender, XmppsPresenceEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnPresenceHandler(XmppCon_OnPresence), new object[] { this, e });
                return;
            }

            if (e.User.Contains("rozmicadmin"))
            {
                intAdminOnline = e.Availability;
                return;
            }

            TreeNode buddyNode = FindRosterTreeViewItem(e.User, tvContacts);
            if (buddyNode != null)
            {
                if (e.Availability == 1)
                {
                    if (buddyNode.ImageIndex != 1)
                    {
                        buddyNode.Name = e.Resource;
                        if (e.Resource == "Seltatec Instant Messenger")
                        {
                            buddyNode.ImageIndex = 1;
                        }
                        else
                        {
                            buddyNode.ImageIndex = 4;
                        }
                        if (blSoundOnline)
                        {
                            PlaySound("C:\\WINDOWS\\Media\\Windows XP Information Bar.wav", IntPtr.Zero, 1);
                        }
                        for (int i = 0; i < count; i++)
                        {
                            if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.User.ToLower())
                            {
                                chats[i].ClearStatusBar();
                                break;
                            }
                        }
                    }
                }
                else if (e.Availability == 2)
                {
                    if (buddyNode.ImageIndex != 3)
                    {
                        buddyNode.Name = e.Resource;
                        buddyNode.ImageIndex = 3;
                        for (int i = 0; i < count; i++)
                        {
                            if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.User.ToLower())
                            {
                                chats[i].ClearStatusBar();
                                break;
                            }
                        }
                    }
                }
                else if (!blHideContacts)
                {
                    buddyNode.Name = e.Resource;
                    buddyNode.ImageIndex = 0;
                    for (int i = 0; i < count; i++)
                    {
                        if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.User.ToLower())
                        {
                            chats[i].logoff();
                            break;
                        }
                    }
                    if (GroupChat != null && GroupChat.Visible)
                    {
                        GroupChat.close(buddyNode.Tag.ToString(), false);
                    }
                }
                else
                {
                    buddyNode.Remove();
                }
                SetSelectedNodeImage();
            }
            else if (e.Availability == 1)
            {
                foreach (TreeNode groupNode in tvContacts.Nodes)
                {
                    for (int i = 1; i < XmppCon.BuddyCount + 1; i++)
                    {
                        string buddyId = XmppCon.BuddyId[i];
                        if (buddyId == e.User + "@" + XmppCon.IMServer)
                        {
                            string[] buddyGroups = sepGroups(XmppCon.BuddyGroup[i]);
                            if (buddyGroups[buddyGroups.Length - 1].Equals(groupNode.Text))
                            {
                                string fullId = XmppCon.BuddyId[i];
                                int at = fullId.IndexOf('@');
                                string shortId;
                                if (at > 0)
                                {
                                    shortId = fullId.Remove(at);
                                }
                                else
                                {
                                    shortId = fullId;
                                }
                                TreeNode newNode = new TreeNode(alias[i - 1]);
                                newNode.Tag = shortId;
                                newNode.Name = e.Resource;
                                if (e.Resource == "Seltatec Instant Messenger")
                                {
                                    newNode.ImageIndex = 1;
                                }
                                else
                                {
                                    newNode.ImageIndex = 4;
                                }
                                groupNode.Nodes.Add(newNode);
                                break;
                            }
                        }
                    }
                }
            }

            if (GroupChat != null && GroupChat.Visible)
            {
                TreeNode onlineNodes = GetOnlineNodes();
                GroupChat.setTree(onlineNodes);
            }
        }

        private void SetSelectedNodeImage()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetNodeImage(SetSelectedNodeImage), new object[0]);
                return;
            }
            if (tvContacts.SelectedNode != null)
            {
                tvContacts.SelectedNode.SelectedImageIndex = tvContacts.SelectedNode.ImageIndex;
            }
        }

        private void XmppCon_OnMessageIn(object sender, XmppsMessageInEventArgs e)
        {
            while (!loadflag)
            {
            }

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnMessageInHandler(XmppCon_OnMessageIn), new object[] { this, e });
                return;
            }

            if (e.From == "server")
            {
                if (string.Equals(e.Domain, XmppCon.Config("Domain"), StringComparison.OrdinalIgnoreCase))
                {
                    parseservermsg(e.MessageText);
                }
                return;
            }

            if (e.MessageText.Contains("f!i!l!e!s!h!a!r!e!"))
            {
                bool allowed = false;
                if (e.Resource == "Seltatec Instant Messenger" && blFDesktop)
                {
                    allowed = true;
                }
                else if (e.Resource != "Seltatec Instant Messenger" && blFMobile)
                {
                    allowed = true;
                }
                if (allowed)
                {
                    parsescratchpadmsg(e.From, e.MessageText);
                }
            }
            else if (e.MessageText.Contains("G!r!o!u!p!C!h!a!t!"))
            {
                NewGroupChat(e.MessageText);
            }
            else if (e.MessageText.Contains("G!r!o!u!p!A!d!d!"))
            {
                if (GroupChat != null && GroupChat.Visible)
                {
                    int space = e.MessageText.IndexOf(" ", 18);
                    string jid = e.MessageText.Substring(17, space - 17);
                    string name = e.MessageText.Substring(space);
                    GroupChat.addParticipant(jid, name);
                }
            }
            else if (e.MessageText.Contains("G!r!o!u!p!"))
            {
                if (e.MessageText.Contains("c!l!o!s!e!"))
                {
                    if (GroupChat != null && GroupChat.Visible)
                    {
                        GroupChat.close(e.From, true);
                    }
                }
                else
                {
                    GroupChat.MessageIn(e.From + " " + e.MessageText.Remove(0, 11), false);
                    GroupChat.time();
                }
            }
            else
            {
                bool found = false;
                for (int i = 0; i < count; i++)
                {
                    if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.From.ToLower() && chats[i].Text != "")
                    {
                        ReclaimChat(i, e);
                        found = true;
                    }
                }
                if (!found)
                {
                    for (int i = 1; i < XmppCon.BuddyCount + 1; i++)
                    {
                        if (XmppCon.BuddyId[i] == e.From + "@" + XmppCon.IMServer)
                        {
                            NewChat(alias[i - 1], true, e, XmppCon);
                            return;
                        }
                    }
                }
            }
        }

        private string[] getNames(string[] jids)
        {
            string[] names = new string[XmppCon.BuddyCount];
            int index = 0;
            foreach (string jid in jids)
            {
                foreach (TreeNode groupNode in tvContacts.Nodes)
                {
                    foreach (TreeNode buddyNode in groupNode.Nodes)
                    {
                        if (jid == buddyNode.Tag.ToString())
                        {
                            names[index] = buddyNode.Text;
                            index++;
                            break;
                        }
                    }
                }
            }
            return names;
        }

        private void XmppCon_OnPITrail(object sender, XmppsPITrailEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnPITrailHandler(XmppCon_OnPITrail), new object[] { this, e });
                return;
            }

            if (e.Pi.Contains("<iq xmlns='jabber:client' type='result'") && e.Pi.Contains("<query xmlns='jabber:iq:roster'>"))
            {
                string roster = e.Pi.Remove(0, 80);
                string[] items = roster.Split('<');
                string names = "";
                int itemCount;
                if (items.Length == 1)
                {
                    itemCount = 2;
                }
                else
                {
                    itemCount = items.Length;
                }
                for (int i = 0; i < itemCount - 1; i++)
                {
                    if (items[i].IndexOf("item name") != -1)
                    {
                        items[i] = items[i].Remove(0, 11);
                        int quote = items[i].IndexOf("'");
                        items[i] = items[i].Remove(quote, items[i].Length - quote);
                        names = names + items[i] + ",";
                    }
                }
                alias = names.Split(',');
                return;
            }

            if (e.Pi.Contains("<error type='cancel' code='404'><item-not-found"))
            {
                string rest = e.Pi.Remove(0, 50);
                string user = rest.Substring(0, rest.IndexOf("@"));
                TreeNode buddyNode = FindRosterTreeViewItem(user, tvContacts);
                string displayName = user;
                if (buddyNode != null)
                {
                    displayName = buddyNode.Text;
                }
                if (displayName.ToLower() != "server")
                {
                    MessageBox.Show(displayName + " has never logged in, you are unable to chat with them");
                }
            }
            else if (e.Pi.Contains("conflict xmlns='urn:ietf:params:xml:ns:xmpp-streams'"))
            {
                BootedOff(false);
            }
            else if (e.Pi.Contains("<presence xmlns='jabber:client' to='" + XmppCon.User) && e.Pi.Contains("from='" + XmppCon.User))
            {
                BootedOff(true);
            }
        }

        private void BootedOff(bool blMobile)
        {
            if (blBlockLogout)
            {
                return;
            }

            blBlockLogout = true;
            AwayTimer.Stop();
            logoutTimer.Stop();
            VersionTimer.Stop();
            refreshTimer.Stop();
            if (blMobile)
            {
                XmppCon.Disconnect();
            }
            if (XmppGoogle != null && XmppGoogle.Connected)
            {
                XmppGoogle.Disconnect();
            }
            if (messenger != null && messenger.Connected && blGotMSNContacts)
            {
                try
                {
                    messenger.Disconnect();
                }
                catch
                {
                }
            }
            if (session != null && session.LoggedIn)
            {
                session.Logoff();
            }

            if (MessageBox.Show("You have logged on at another location. Click OK to reconnect", "PelsaRel", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                LogonToMessenger(false, false);
                blBlockLogout = false;
                return;
            }
            this.Hide();
            Close();
        }

        private void XmppGoogle_OnSync(object sender, XmppsSyncEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnSyncHandler(XmppGoogle_OnSync), new object[] { this, e });
                return;
            }

            string strOnline = "";
            string strAway = "";
            foreach (TreeNode groupNode in tvGoogle.Nodes)
            {
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (buddyNode.ImageIndex == 1)
                    {
                        strOnline = strOnline + buddyNode.Tag.ToString() + ",";
                    }
                    else if (buddyNode.ImageIndex == 3)
                    {
                        strAway = strAway + buddyNode.Tag.ToString() + ",";
                    }
                }
            }

            Hashtable groups = new Hashtable();
            groupcount = 0;
            for (int i = 1; i < XmppGoogle.BuddyCount + 1; i++)
            {
                if (XmppGoogle.BuddyGroup[i] != "")
                {
                    string[] groupNames = sepGroups(XmppGoogle.BuddyGroup[i]);
                    for (int n = 0; n < groupNames.Length; n++)
                    {
                        if (!groups.ContainsKey(groupNames[n]))
                        {
                            groups.Add(groupNames[n], groupNames[n]);
                        }
                        groupcount++;
                    }
                }
                else if (!groups.ContainsKey("Friends"))
                {
                    groups.Add("Friends", XmppGoogle.BuddyGroup[i]);
                }
            }

            ArrayList validNodes = new ArrayList();
            foreach (DictionaryEntry entry in groups)
            {
                TreeNode groupNode;
                if (entry.Value.ToString() != "")
                {
                    groupNode = AddGoogleNode(entry.Value.ToString());
                }
                else
                {
                    groupNode = AddGoogleNode("Friends");
                }
                validNodes.Add(groupNode);

                for (int i = 1; i < XmppGoogle.BuddyCount + 1; i++)
                {
                    string[] buddyGroups = sepGroups(XmppGoogle.BuddyGroup[i]);
                    if (buddyGroups[buddyGroups.Length - 1].Equals(entry.Value.ToString()))
                    {
                        string buddyId = XmppGoogle.BuddyId[i];
                        int at = buddyId.IndexOf('@');
                        if (at > 0)
                        {
                            buddyId = buddyId.Remove(at);
                        }
                        string buddyName = galias[i - 1];
                        validNodes.Add(AddGroupBuddy(groupNode, buddyName, buddyId, strOnline, strAway));
                    }
                }
            }

            ClearRemovedGoogleBuddies(validNodes);
            tvGoogle.Sort();
            tvGoogle.ExpandAll();
            labGoogle.Enabled = true;
        }

        private TreeNode AddGoogleNode(string strName)
        {
            TreeNode groupNode = TVContainsName(tvGoogle.Nodes, strName);
            if (groupNode == null)
            {
                groupNode = tvGoogle.Nodes.Add(strName);
                groupNode.ImageIndex = 2;
                groupNode.ForeColor = Color.Blue;
            }
            return groupNode;
        }

        private void ClearRemovedGoogleBuddies(ArrayList alNodesThatAreOK)
        {
            ArrayList removedGroups = new ArrayList();
            foreach (TreeNode groupNode in tvGoogle.Nodes)
            {
                if (!alNodesThatAreOK.Contains(groupNode))
                {
                    removedGroups.Add(groupNode);
                }
            }
            foreach (TreeNode groupNode in removedGroups)
            {
                tvGoogle.Nodes.Remove(groupNode);
            }

            foreach (TreeNode groupNode in tvGoogle.Nodes)
            {
                ArrayList removedBuddies = new ArrayList();
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (!alNodesThatAreOK.Contains(buddyNode))
                    {
                        removedBuddies.Add(buddyNode);
                    }
                    else if (blHideContacts && buddyNode.ImageIndex == 0)
                    {
                        removedBuddies.Add(buddyNode);
                    }
                }
                foreach (TreeNode buddyNode in removedBuddies)
                {
                    groupNode.Nodes.Remove(buddyNode);
                }
            }
        }

        private void XmppGoogle_OnPresence(object sender, XmppsPresenceEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnPresenceHandler(XmppGoogle_OnPresence), new object[] { this, e });
                return;
            }

            TreeNode buddyNode = FindRosterTreeViewItem(e.User, tvGoogle);
            if (buddyNode != null)
            {
                buddyNode.Name = e.Resource;
                if (e.Availability == 1)
                {
                    if (buddyNode.ImageIndex != 1)
                    {
                        buddyNode.ImageIndex = 1;
                        if (blSoundOnline)
                        {
                            PlaySound("C:\\WINDOWS\\Media\\Windows XP Information Bar.wav", IntPtr.Zero, 1);
                        }
                        for (int i = 0; i < count; i++)
                        {
                            if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.User.ToLower())
                            {
                                chats[i].ClearStatusBar();
                                break;
                            }
                        }
                    }
                }
                else if (e.Availability == 2)
                {
                    if (buddyNode.ImageIndex != 3)
                    {
                        buddyNode.ImageIndex = 3;
                        for (int i = 0; i < count; i++)
                        {
                            if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.User.ToLower())
                            {
                                chats[i].ClearStatusBar();
                                break;
                            }
                        }
                    }
                }
                else if (!blHideContacts)
                {
                    buddyNode.ImageIndex = 0;
                    for (int i = 0; i < count; i++)
                    {
                        if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.User.ToLower())
                        {
                            chats[i].logoff();
                            break;
                        }
                    }
                }
                else
                {
                    buddyNode.Remove();
                }

                if (tvGoogle.SelectedNode != null)
                {
                    tvGoogle.SelectedNode.SelectedImageIndex = tvGoogle.SelectedNode.ImageIndex;
                }
            }
            else if (e.Availability == 1)
            {
                foreach (TreeNode groupNode in tvGoogle.Nodes)
                {
                    for (int i = 1; i < XmppGoogle.BuddyCount + 1; i++)
                    {
                        string buddyId = XmppGoogle.BuddyId[i];
                        if (buddyId.Substring(0, buddyId.IndexOf("@")) == e.User)
                        {
                            string[] buddyGroups = sepGroups(XmppGoogle.BuddyGroup[i]);
                            if (buddyGroups[buddyGroups.Length - 1].Equals(groupNode.Text) || buddyGroups[buddyGroups.Length - 1] == "")
                            {
                                string fullId = XmppGoogle.BuddyId[i];
                                int at = fullId.IndexOf('@');
                                string shortId;
                                if (at > 0)
                                {
                                    shortId = fullId.Remove(at);
                                }
                                else
                                {
                                    shortId = fullId;
                                }
                                TreeNode newNode = new TreeNode(galias[i - 1]);
                                newNode.Tag = shortId;
                                newNode.ImageIndex = 1;
                                newNode.Name = e.Resource;
                                groupNode.Nodes.Add(newNode);
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void XmppGoogle_OnMessageIn(object sender, XmppsMessageInEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnMessageInHandler(XmppGoogle_OnMessageIn), new object[] { this, e });
                return;
            }

            bool found = false;
            for (int i = 0; i < count; i++)
            {
                if (chats[i] != null && chats[i].Text != "" && chats[i].Tag.ToString().ToLower() == e.From.ToLower() && chats[i].Text != "")
                {
                    ReclaimChat(i, e);
                    found = true;
                }
            }
            if (!found)
            {
                for (int i = 1; i < XmppGoogle.BuddyCount + 1; i++)
                {
                    string buddyId = XmppGoogle.BuddyId[i];
                    if (XmppGoogle.BuddyId[i].Substring(0, buddyId.IndexOf("@")) == e.From)
                    {
                        NewChat(galias[i - 1], true, e, XmppGoogle);
                        return;
                    }
                }
            }
        }

        private void XmppGoogle_OnPITrail(object sender, XmppsPITrailEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Xmpps.OnPITrailHandler(XmppGoogle_OnPITrail), new object[] { this, e });
                return;
            }

            if (e.Pi.Contains("id=\"03\" type=\"result"))
            {
                string roster = e.Pi.Remove(0, e.Pi.IndexOf("<item"));
                string[] items = roster.Split('<');
                string names = "";
                int itemCount;
                if (items.Length == 1)
                {
                    itemCount = 2;
                }
                else
                {
                    itemCount = items.Length;
                }
                for (int i = 0; i < itemCount - 1; i++)
                {
                    if (items[i].IndexOf("item jid=") != -1)
                    {
                        if (items[i].IndexOf("name") != -1)
                        {
                            items[i] = items[i].Remove(0, items[i].IndexOf("name"));
                            items[i] = items[i].Remove(0, 6);
                            names = names + items[i].Substring(0, items[i].IndexOf("\"")) + ",";
                        }
                        else
                        {
                            items[i] = items[i].Remove(0, items[i].IndexOf("jid="));
                            items[i] = items[i].Remove(0, 5);
                            names = names + items[i].Substring(0, items[i].IndexOf("@")) + ",";
                        }
                    }
                }
                galias = names.Split(',');
            }
        }

        private void Nameserver_SignedIn(object sender, EventArgs e)
        {
            messenger.Owner.Status = PresenceStatus.Online;
            DisplayImage displayImage = new DisplayImage();
            displayImage.Image = Properties.Resources.msnthing;
            messenger.Owner.DisplayImage = displayImage;
            messenger.Nameserver.SynchronizeContactList();
            this.Invoke(new UpdateContactlistDelegate(UpdateContactlist));
        }

        private void Nameserver_SynchronizationCompleted(object sender, EventArgs e)
        {
            blGotMSNContacts = true;
        }

        private void UpdateContactlist()
        {
            if (!messenger.Connected)
            {
                return;
            }

            tvMSN.Nodes.Clear();
            foreach (Contact contact in messenger.ContactList.All)
            {
                TreeNode contactNode = new TreeNode();
                contactNode.Text = contact.Name;
                contactNode.Tag = contact;
                if (contact.Status == PresenceStatus.Online)
                {
                    contactNode.ImageIndex = 1;
                }
                else if (contact.Status == PresenceStatus.Away)
                {
                    contactNode.ImageIndex = 3;
                }
                else
                {
                    contactNode.ImageIndex = 0;
                }

                TreeNode[] groupNodes = tvMSN.Nodes.Find(contact.ContactGroup.Name, false);
                if (groupNodes.Length == 0)
                {
                    TreeNode groupNode = new TreeNode(contact.ContactGroup.Name);
                    groupNode.Name = contact.ContactGroup.Name;
                    groupNode.ImageIndex = 2;
                    groupNode.ForeColor = Color.Blue;
                    tvMSN.Nodes.Add(groupNode);
                    groupNode.Nodes.Add(contactNode);
                }
                else
                {
                    groupNodes[0].Nodes.Add(contactNode);
                }
            }
            tvMSN.ExpandAll();
            labMSN.Visible = true;
            labMSN.Enabled = true;
            if (labGoogle.Visible)
            {
                labMSN.Location = new Point(98, 0);
            }
        }

        private void messenger_ConversationCreated(object sender, ConversationCreatedEventArgs e)
        {
            if (e.Initiator == null)
            {
                this.Invoke(new CreateConversationDelegate(CreateConversationForm), new object[] { e.Conversation, false });
            }
        }

        private void CreateConversationForm(Conversation conversation, bool blVisible)
        {
            IChat chat = new IChat(conversation);
            chat.HistoryCon = XmppCon;
            chat.SetupHistory(blPro, blHistory, blFSize);
            if (blVisible)
            {
                chat.Show();
            }
            chat.Handle.ToInt32();
        }

        private void session_UserInfoReceived(Session sess, UserInfoResponse info)
        {
            if (info.AwayMessage != null && info.AwayMessage != "")
            {
                AIMStatus(info.Info.ScreenName, 3);
                return;
            }
            AIMStatus(info.Info.ScreenName, 1);
        }

        private void session_UserOffline(Session sess, UserInfo userinfo)
        {
            AIMStatus(userinfo.ScreenName, 0);
        }

        private void session_UserStatusReceived(Session sess, UserInfo userinfo)
        {
            AIMStatus(userinfo.ScreenName, 1);
            session.RequestUserInfo(userinfo.ScreenName, UserInfoRequest.AwayMessage);
        }

        private void session_BuddyItemReceived(Session sess, SSIBuddy buddy)
        {
            TreeNode buddyNode = new TreeNode();
            buddyNode.Tag = buddy.Name;
            if (buddy.DisplayName != null && buddy.DisplayName != "")
            {
                buddyNode.Text = buddy.DisplayName;
            }
            else
            {
                buddyNode.Text = buddy.Name;
            }
            buddyNode.Name = buddy.Name;
            buddyNode.ImageIndex = 0;
            buddyNode.Tag = strCurrentAIMGroup;
            AddAimItem(buddyNode, false);
        }

        private void session_GroupItemReceived(Session sess, SSIGroup group)
        {
            TreeNode groupNode = new TreeNode(group.Name);
            groupNode.ImageIndex = 2;
            groupNode.Name = group.Name;
            AddAimItem(groupNode, true);
            strCurrentAIMGroup = group.Name;
        }

        private void session_LoginFailed(Session sess, LoginErrorCode errorcode)
        {
            MessageBox.Show("Failed to Connect To AIM " + errorcode.ToString());
        }

        private void session_ErrorMessage(Session sess, ServerErrorCode errorcode)
        {
            MessageBox.Show("Error during connection to AIM " + errorcode.ToString());
        }

        private void session_ContactListFinished(Session sess)
        {
            sess.ActivateBuddyList();
        }

        private void session_MessageReceived(Session sess, IM message)
        {
            NewAIMChat(sess, message);
        }

        private void session_LoginCompleted(Session sess)
        {
            ShowAIM();
        }

        private bool LogonToMessenger(bool blPrompt, bool blSplashScreen)
        {
            bool connected = false;
            if (blPrompt)
            {
                if (blIsHosted)
                {
                    signIn = new LogOn();
                    if (strEnteredUsername == "")
                    {
                        strEnteredUsername = strUsername;
                    }
                    signIn.tbUsername.Text = strEnteredUsername;
                    if (signIn.ShowDialog() == DialogResult.OK)
                    {
                        strEnteredUsername = signIn.tbUsername.Text;
                        if (signIn.tbComp.Text != "")
                        {
                            strBusinessID = signIn.tbComp.Text;
                        }
                        username = signIn.tbUsername.Text + "_public_" + strBusinessID;
                        password = signIn.tbPassword.Text;
                        blRemember = signIn.cbRemember.Checked;
                        signIn.Dispose();
                    }
                    else
                    {
                        blClose = true;
                    }
                }
                else
                {
                    NewLogOn logOn = new NewLogOn();
                    if (strEnteredUsername == "")
                    {
                        strEnteredUsername = strUsername;
                    }
                    logOn.tbUsername.Text = strEnteredUsername;
                    if (logOn.ShowDialog() == DialogResult.OK)
                    {
                        strEnteredUsername = logOn.tbUsername.Text;
                        username = logOn.tbUsername.Text;
                        password = logOn.tbPassword.Text;
                        strServer = logOn.tbServer.Text;
                        strDomain = logOn.tbDomain.Text;
                        blRemember = logOn.cbRemember.Checked;
                        logOn.Dispose();
                    }
                    else
                    {
                        blClose = true;
                    }
                }
                strUsername = strEnteredUsername;
                strPassword = password;
            }
            else
            {
                username = strUsername;
                if (blIsHosted)
                {
                    username = username + "_public_" + strBusinessID;
                }
                password = strPassword;
            }

            if (!blClose)
            {
                if (blSplashScreen)
                {
                    splashdlg = new Splash(newloc);
                    splashdlg.Size = Size;
                    splashdlg.Show();
                }
                server = strServer;
                XmppCon.IMServer = server;
                if ((strBusinessID == "0" || strBusinessID == "") && blIsHosted)
                {
                    MessageBox.Show("Invalid Business ID. Please try again", "");
                    return connected;
                }
                try
                {
                    XmppCon.Connect(username, password);
                    connected = true;
                }
                catch
                {
                    if (!blPrompt && blSplashScreen)
                    {
                        if (MessageBox.Show("PelsaRel detected a problem trying to logon automatically. Do you wish to try manually?", "Connection Error", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            blClose = true;
                        }
                    }
                }
            }
            return connected;
        }

        private void tvContacts_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            beginChat();
        }

        private void beginChat()
        {
            bool found = false;
            if (tvContacts.SelectedNode == null || tvContacts.SelectedNode.ImageIndex == 2)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                if (chats[i] != null && chats[i].Text == tvContacts.SelectedNode.Text)
                {
                    ReclaimChat(i);
                    found = true;
                }
            }
            if (!found)
            {
                NewChat(tvContacts.SelectedNode.Tag.ToString(), tvContacts.SelectedNode.Text, true, XmppCon);
            }
        }

        private void ReclaimChat(int index)
        {
            if (chats[index].InvokeRequired)
            {
                this.Invoke(new ChatReclaim(ReclaimChat), new object[] { index });
                return;
            }
            chats[index].Focus();
        }

        private void NewChat(string tag, string buddy, bool setfocus, Xmpps Con)
        {
            int index = 0;
            while (index < chats.Length && chats[index].Text != "")
            {
                index++;
            }

            if (index < chats.Length)
            {
                try
                {
                    chats[index].name = tag;
                    chats[index].Text = buddy;
                    chats[index].Tag = tag;
                    chats[index].Con = Con;
                    chats[index].initChat(blAdmin);
                    chats[index].initName(buddy);
                    chats[index].SetupHistory(blPro, blHistory, blFSize);
                    if (Con == XmppGoogle)
                    {
                        chats[index].Google(true);
                        chats[index].HistoryCon = XmppCon;
                        chats[index].Resource = tvGoogle.SelectedNode.Name;
                    }
                    else
                    {
                        chats[index].Resource = tvContacts.SelectedNode.Name;
                    }
                    chats[index].MakeVisible();
                }
                catch
                {
                    chats[index] = new IChat();
                    chats[index].name = tag;
                    chats[index].Text = buddy;
                    chats[index].Tag = tag;
                    chats[index].Con = Con;
                    chats[index].initChat(blAdmin);
                    chats[index].initName(buddy);
                    chats[index].SetupHistory(blPro, blHistory, blFSize);
                    if (Con == XmppGoogle)
                    {
                        chats[index].Google(true);
                        chats[index].HistoryCon = XmppCon;
                        chats[index].Resource = tvGoogle.SelectedNode.Name;
                    }
                    else
                    {
                        chats[index].Resource = tvContacts.SelectedNode.Name;
                    }
                    chats[index].MakeVisible();
                }
            }
            else
            {
                MessageBox.Show("Maximum number of chats reached. Close one before continuing");
            }
        }

        private void ReclaimChat(int index, XmppsMessageInEventArgs e)
        {
            if (e.MessageText == "t!y!p!i!n!g!")
            {
                chats[index].typing();
                return;
            }
            if (e.MessageText == "c!l!o!s!e!")
            {
                chats[index].close();
                return;
            }

            bool isAutoReply = false;
            string text = e.MessageText;
            if (e.MessageText.Length > 18 && e.MessageText.Substring(0, 18) == "A!U!T!O!R!E!P!L!Y!")
            {
                text = e.MessageText.Remove(0, 18);
                isAutoReply = true;
            }
            chats[index].MessageIn(text, false);
            chats[index].time();
            if (blSoundOnline)
            {
                PlaySound("C:\\WINDOWS\\Media\\notify.wav", IntPtr.Zero, 1);
            }
            if (blAutoReply && !isAutoReply)
            {
                AutoReplyMessage(e.From);
            }
        }

        private void NewChat(string buddy, bool setfocus, XmppsMessageInEventArgs e, Xmpps Con)
        {
            if (e.MessageText == "c!l!o!s!e!" || e.MessageText == "t!y!p!i!n!g!")
            {
                return;
            }

            int index = 0;
            while (index < chats.Length && chats[index].Text != "")
            {
                index++;
            }

            if (index < chats.Length)
            {
                try
                {
                    chats[index].name = e.From;
                    chats[index].Text = buddy;
                    chats[index].Tag = e.From;
                    chats[index].Con = Con;
                    chats[index].initChat(blAdmin);
                    chats[index].Resource = e.Resource;
                    chats[index].initName(buddy);
                    chats[index].SetupHistory(blPro, blHistory, blFSize);
                    if (Con == XmppGoogle)
                    {
                        chats[index].Google(true);
                        chats[index].HistoryCon = XmppCon;
                    }
                    chats[index].MakeVisible();
                    XmppCon_OnMessageIn(new object(), e);
                    if (blSoundOnline)
                    {
                        PlaySound("C:\\WINDOWS\\Media\\notify.wav", IntPtr.Zero, 1);
                    }
                }
                catch
                {
                    chats[index] = new IChat();
                    chats[index].name = e.From;
                    chats[index].Text = buddy;
                    chats[index].Tag = e.From;
                    chats[index].Resource = e.Resource;
                    chats[index].Con = Con;
                    chats[index].initChat(blAdmin);
                    chats[index].initName(buddy);
                    chats[index].SetupHistory(blPro, blHistory, blFSize);
                    if (Con == XmppGoogle)
                    {
                        chats[index].Google(true);
                        chats[index].HistoryCon = XmppCon;
                    }
                    chats[index].MakeVisible();
                    chats[index].MessageIn(e.MessageText, true);
                    if (blSoundOnline)
                    {
                        PlaySound("C:\\WINDOWS\\Media\\notify.wav", IntPtr.Zero, 1);
                    }
                    if (blAutoReply)
                    {
                        AutoReplyMessage(e.From);
                    }
                }
            }
            else
            {
                MessageBox.Show("Maximum number of chats reached. Close one before continuing");
            }
        }

        private void NewGroupChat(string message)
        {
            int position = 0;
            int jidCount = 0;
            string[] jids = new string[XmppCon.BuddyCount];
            string participants = message.Remove(0, 19);
            while (position < participants.Length)
            {
                int space = participants.IndexOf(" ", position + 1);
                if (space > -1)
                {
                    jids[jidCount] = participants.Substring(position, space - position);
                    position = space + 1;
                }
                else
                {
                    jids[jidCount] = participants.Substring(position, participants.Length - position);
                    position = participants.Length;
                }
                jidCount++;
            }

            if (!GroupChat.Visible)
            {
                string[] names = getNames(jids);
                try
                {
                    GroupChat.SetJids(jids, names, jidCount);
                    GroupChat.setTree(GetOnlineNodes());
                    GroupChat.SetupHistory(blPro, blHistory, blFSize);
                    GroupChat.Show();
                }
                catch
                {
                    GroupChat = new GChat(XmppCon);
                    GroupChat.SetJids(jids, names, jidCount);
                    GroupChat.setTree(GetOnlineNodes());
                    GroupChat.SetupHistory(blPro, blHistory, blFSize);
                    GroupChat.Show();
                }
            }
            else
            {
                foreach (string jid in jids)
                {
                    if (jid != null)
                    {
                        XmppCon.MessageText = "G!r!o!u!p! c!l!o!s!e!";
                        XmppCon.MessageType = XmppsMessageTypes.mtChat;
                        XmppCon.MessageSubject = "G!r!o!u!p! c!l!o!s!e!";
                        XmppCon.SendMessage(jid.Trim());
                    }
                }
            }
        }

        private void AutoReplyMessage(string name)
        {
            if (blAutoReplyAlways || blAutoReplyAway && XmppCon.Presence == XmppsPresences.pcAway)
            {
                try
                {
                    XmppCon.MessageText = "A!U!T!O!R!E!P!L!Y!" + strReply;
                    XmppCon.MessageType = XmppsMessageTypes.mtChat;
                    XmppCon.MessageSubject = "";
                    XmppCon.SendMessage(name);
                }
                catch
                {
                }
            }
        }

        private TreeNode FindRosterTreeViewItem(string buddy, TreeView tree)
        {
            foreach (TreeNode groupNode in tree.Nodes)
            {
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (buddy.ToLower() == buddyNode.Tag.ToString().ToLower())
                    {
                        return buddyNode;
                    }
                }
            }
            return null;
        }

        private Hashtable getGroups()
        {
            Hashtable groups = new Hashtable();
            for (int i = 1; i < XmppCon.BuddyCount + 1; i++)
            {
                if (XmppCon.BuddyGroup[i] != "")
                {
                    string[] groupNames = sepGroups(XmppCon.BuddyGroup[i]);
                    for (int n = 0; n < groupNames.Length; n++)
                    {
                        if (!groups.ContainsKey(groupNames[n]))
                        {
                            groups.Add(groupNames[n], groupNames[n]);
                        }
                    }
                }
            }
            return groups;
        }

        private string[] sepGroups(string groups)
        {
            return groups.Split(',');
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized != WindowState && FormWindowState.Maximized != WindowState)
            {
                ClassReg reg = new ClassReg();
                reg.WriteRegInt("HSize", Size.Height);
                reg.WriteRegInt("WSize", Size.Width);
                reg.CloseReg();
            }
        }

        private void notifyIconPelsaRel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.Show();
            miRestore.Visible = false;
            WindowState = FormWindowState.Normal;
        }

        private void tvContacts_DragDrop(object sender, DragEventArgs e)
        {
            Point dropPoint = tvContacts.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = tvContacts.GetNodeAt(dropPoint);
            tvContacts.SelectedNode = targetNode;
            if (allowFileTrans())
            {
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                sendFileTrans(fileNames);
                return;
            }
            MessageBox.Show("You are unable to send files to this contact. Please contact your IT support staff", "Seltatec File Share");
        }

        private void tvContacts_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        private bool allowFileTrans()
        {
            bool allowed = false;
            if (tvContacts.SelectedNode.Name == "")
            {
                allowed = blFDesktop;
            }
            else if (tvContacts.SelectedNode.Name == "Seltatec Instant Messenger" && blFDesktop)
            {
                allowed = true;
            }
            else if (tvContacts.SelectedNode.Name != "Seltatec Instant Messenger" && blFMobile)
            {
                allowed = true;
            }
            return allowed;
        }

        private void sendFileTrans(string[] fileNames)
        {
            bool limitSize = blFSize && blPro;
            Fileattach attach = new Fileattach(fileNames, XmppCon, limitSize);
            attach.Tag = tvContacts.SelectedNode.Tag.ToString();
            attach.Show(this);
            attach.BringToFront();
        }

        private void parsescratchpadmsg(string contact, string message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new scratchpad(parsescratchpadmsg), new object[] { contact, message });
                return;
            }

            if (MessageBox.Show(this, "File available for download. Would you like to proceed?", "Seltatec File Share", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int space = message.IndexOf(" ");
                int bar = message.IndexOf("|", space + 1);
                string fileName = message.Substring(space + 1, bar - (space + 1));
                string fileLocation = message.Substring(bar + 1, message.Length - (bar + 1));

                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Title = "Specifiy Destination Folder";
                saveDialog.FileName = fileName;
                if (saveDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                fileName = saveDialog.FileName;
                saveDialog.Dispose();

                string senderName = contact;
                TreeNode senderNode = FindRosterTreeViewItem(contact, tvContacts);
                if (senderNode != null)
                {
                    senderName = senderNode.Text;
                }
                Fileattach attach = new Fileattach(fileLocation, fileName, senderName, XmppCon);
                attach.Tag = contact;
                attach.Show();
            }
        }

        public void getSettings()
        {
            ClassReg reg = new ClassReg();
            blAwayInUse = reg.ReadRegBool("AutoAwayStatus", true);
            blAutoLogon = reg.ReadRegBool("AutoLogon", false);
            blSoundOnline = reg.ReadRegBool("OnLineAlert", false);
            blHideContacts = reg.ReadRegBool("Hide", false);
            blAutoLogOut = reg.ReadRegBool("AutoLogout", true);
            intAwayInterval = reg.ReadRegInt("AutoAwayTime", intAwayInterval);
            strUsername = reg.ReadRegStr("AutoLogonUsername", "");
            strPassword = reg.ReadRegStr("AutoLogonPassword", "");
            strBusinessID = reg.ReadRegStr("Company", "");
            strServer = reg.ReadRegStr("AutoLogonServer", "xmpp.messenger.example");
            strDomain = reg.ReadRegStr("Domain", "xmpp.messenger.example");
            blFDesktop = reg.ReadRegBool("File_Desktop", true);
            blFMobile = reg.ReadRegBool("File_Mobile", true);
            blFSize = reg.ReadRegBool("File_Size", false);
            blAdmin = reg.ReadRegBool("Admin", false);
            blBroadcast = reg.ReadRegBool("Broadcast", true);
            blAutoReply = reg.ReadRegBool("AutoReply", true);
            blAutoReplyAway = reg.ReadRegBool("AutoReplyAway", false);
            blAutoReplyAlways = reg.ReadRegBool("AutoReplyAlways", false);
            blGChat = reg.ReadRegBool("GroupChat", true);
            strReply = reg.ReadRegStr("Reply", "");
            int x = reg.ReadRegInt("XPos", Location.X);
            int y = reg.ReadRegInt("YPos", Location.Y);
            newloc = new Point(x, y);
            blGoogle = reg.ReadRegBool("Google", true);
            blEnableGoogle = reg.ReadRegBool("EnableGoogle", false);
            strGoogleUser = reg.ReadRegStr("GoogleUser", "");
            strGooglePass = reg.ReadRegStr("GooglePass", "");
            blMSN = reg.ReadRegBool("MSN", true);
            blEnableMSN = reg.ReadRegBool("EnableMSN", false);
            strMSNUser = reg.ReadRegStr("MSNUser", "");
            strMSNPass = reg.ReadRegStr("MSNPass", "");
            blAIM = reg.ReadRegBool("AIM", true);
            blEnableAIM = reg.ReadRegBool("EnableAIM", false);
            strAIMUser = reg.ReadRegStr("AIMUser", "");
            strAIMPass = reg.ReadRegStr("AIMPass", "");
            blHistory = reg.ReadRegBool("History", true);
            blVirus = reg.ReadRegBool("Virus", true);
            blPro = reg.ReadRegBool("Pro", false);
            blIsHosted = reg.ReadRegBool("Hosted", true);

            if (blPro)
            {
                panLogo.BackgroundImage = Properties.Resources.rozmicpro;
                panLogo.Invalidate();
            }
            else
            {
                panLogo.BackgroundImage = Properties.Resources.rozmiclite;
                panLogo.Invalidate();
            }
            if (strBusinessID == "175" || strCompanyID == "175")
            {
                blPro = true;
                panLogo.BackgroundImage = Properties.Resources.evopowerdbyrozmic;
                panLogo.Invalidate();
            }
            if (strBusinessID == "168" || strCompanyID == "168")
            {
                blPro = true;
                panLogo.BackgroundImage = Properties.Resources.melmeliapowerdbyrozmic;
                panLogo.Invalidate();
            }

            AwayTimer.Stop();
            AwayTimer.Interval = intAwayInterval;
            AwayTimer.Start();
            AwayTimer.Enabled = blAwayInUse;
            reg.CloseReg();
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                XmppCon.SendCommand("<iq type='get' id='roster_1'><query xmlns='jabber:iq:roster'/></iq>");
            }
            catch
            {
                if (blLoggedOn && !XmppCon.Connected)
                {
                    VersionTimer.Stop();
                    blLoggedOn = LogonToMessenger(false, false);
                    while (!blLoggedOn && !blClose)
                    {
                        if (retry < 5)
                        {
                            retry++;
                            try
                            {
                                XmppCon.Connect(username, password);
                                blLoggedOn = true;
                            }
                            catch
                            {
                            }
                            continue;
                        }
                        retry = 0;
                        if (MessageBox.Show("PelsaRel detected a problem with the network. Do you wish to try login on again?", "Connection Error", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            blLoggedOn = LogonToMessenger(false, true);
                            splashdlg.Hide();
                        }
                        else
                        {
                            blClose = true;
                        }
                    }
                }
                if (blClose)
                {
                    blConnectionError = true;
                    for (int i = 0; i < count; i++)
                    {
                        if (chats[i] != null)
                        {
                            chats[i].Dispose();
                        }
                    }
                    this.Hide();
                    Close();
                }
            }
        }

        private void resetTVcontactsNodes()
        {
            foreach (TreeNode node in tvContacts.Nodes[0].Nodes)
            {
                node.ForeColor = Color.Black;
                node.BackColor = Color.White;
            }
        }

        private void parseservermsg(string Message)
        {
            if (Message.Contains("Update"))
            {
                if (!blGotUpdate)
                {
                    blGotUpdate = true;
                    string newVersion = Message.Remove(0, 6).Trim();
                    if (Convert.ToDouble(newVersion) > Version)
                    {
                        Thread upgradeThread = new Thread(new ThreadStart(StartUpgrade));
                        upgradeThread.SetApartmentState(ApartmentState.STA);
                        upgradeThread.IsBackground = true;
                        upgradeThread.Start();
                    }
                }
            }
            else if (Message.Contains("file_desktop"))
            {
                Settings(Message);
            }
            else if (Message.Contains("VirusScan"))
            {
                VirusScan(Message);
            }
            else if (Message.Contains("History"))
            {
                Dates(Message);
            }
            else
            {
                History(Message);
            }
        }

        //Reads one "name 0|1" setting from the front of the message and stores it in the registry
        private bool ReadSettingFlag(ref string message, string name, string regKey, ClassReg reg)
        {
            message = message.Replace(name + " ", "");
            bool value = message.Substring(0, 1) != "0";
            reg.WriteRegBool(regKey, value);
            message = message.Remove(0, 1);
            return value;
        }

        private void Settings(string message)
        {
            try
            {
                ClassReg reg = new ClassReg();
                while (message.Length != 0)
                {
                    message = message.Trim();
                    if (message.StartsWith("file_desktop"))
                    {
                        blFDesktop = ReadSettingFlag(ref message, "file_desktop", "File_Desktop", reg);
                    }
                    else if (message.StartsWith("file_mobile"))
                    {
                        blFMobile = ReadSettingFlag(ref message, "file_mobile", "File_Mobile", reg);
                    }
                    else if (message.StartsWith("admin"))
                    {
                        blAdmin = ReadSettingFlag(ref message, "admin", "Admin", reg);
                    }
                    else if (message.StartsWith("broadcast"))
                    {
                        blBroadcast = ReadSettingFlag(ref message, "broadcast", "Broadcast", reg);
                    }
                    else if (message.StartsWith("autoreply"))
                    {
                        blAutoReply = ReadSettingFlag(ref message, "autoreply", "AutoReply", reg);
                    }
                    else if (message.StartsWith("groupchat"))
                    {
                        blGChat = ReadSettingFlag(ref message, "groupchat", "GroupChat", reg);
                    }
                    else if (message.StartsWith("google"))
                    {
                        blGoogle = ReadSettingFlag(ref message, "google", "Google", reg);
                    }
                    else if (message.StartsWith("msn"))
                    {
                        blMSN = ReadSettingFlag(ref message, "msn", "MSN", reg);
                    }
                    else if (message.StartsWith("aim"))
                    {
                        blAIM = ReadSettingFlag(ref message, "aim", "AIM", reg);
                    }
                    else if (message.StartsWith("file_size"))
                    {
                        blFSize = ReadSettingFlag(ref message, "file_size", "File_Size", reg);
                    }
                    else if (message.StartsWith("history"))
                    {
                        blHistory = ReadSettingFlag(ref message, "history", "History", reg);
                    }
                    else if (message.StartsWith("virus"))
                    {
                        blVirus = ReadSettingFlag(ref message, "virus", "Virus", reg);
                    }
                    else if (message.StartsWith("pro"))
                    {
                        message = message.Replace("pro ", "");
                        if (message.Substring(0, 1) == "0")
                        {
                            blPro = false;
                            panLogo.BackgroundImage = Properties.Resources.rozmiclite;
                            panLogo.Invalidate();
                        }
                        else
                        {
                            blPro = true;
                            panLogo.BackgroundImage = Properties.Resources.rozmicpro;
                            panLogo.Invalidate();
                        }
                        if (strBusinessID == "175" || strCompanyID == "175")
                        {
                            blPro = true;
                            panLogo.BackgroundImage = Properties.Resources.evopowerdbyrozmic;
                            panLogo.Invalidate();
                        }
                        if (strBusinessID == "168" || strCompanyID == "168")
                        {
                            blPro = true;
                            panLogo.BackgroundImage = Properties.Resources.melmeliapowerdbyrozmic;
                            panLogo.Invalidate();
                        }
                        reg.WriteRegBool("Pro", blPro);
                        message = message.Remove(0, 1);
                    }
                    else if (message.StartsWith("license"))
                    {
                        message = message.Replace("license ", "");
                        if (message.Substring(0, 1) == "0" && !blLicVisible)
                        {
                            blLicVisible = true;
                            LicForm licForm = new LicForm();
                            if (licForm.ShowDialog() == DialogResult.OK)
                            {
                                XmppCon.MessageSubject = "LICENSE";
                                XmppCon.MessageType = XmppsMessageTypes.mtNormal;
                                XmppCon.MessageText = "1";
                                XmppCon.SendMessage("server@" + XmppCon.Config("Domain"));
                            }
                            else
                            {
                                MessageBox.Show("You have not accepted the License Agreement", "PelsaRel");
                                this.Hide();
                                Close();
                            }
                            licForm.Close();
                            blLicVisible = false;
                        }
                        message = message.Remove(0, 1);
                    }
                    else
                    {
                        message = message.Remove(0, message.IndexOf(" ") + 2);
                    }
                }
                reg.CloseReg();
            }
            catch
            {
            }
        }

        private static void VirusScan(string message)
        {
            message = message.Remove(0, 10);
            Fattach.SendNotification(message.Remove(0, message.IndexOf(" ")));
        }

        private void Dates(string message)
        {
            string rest = message.Remove(0, 8);
            int bar = rest.IndexOf("|");
            string firstParty = rest.Substring(0, bar);
            rest = rest.Remove(0, bar + 1);
            bar = rest.IndexOf("|");
            string secondParty = rest.Substring(0, bar);
            rest = rest.Remove(0, bar + 1);

            HistoryDates historyDates = new HistoryDates(XmppCon);
            historyDates.SetDates(rest);
            historyDates.SetParties(firstParty, secondParty);
            historyDates.Show();
            UserHistory = historyDates;
        }

        private void History(string message)
        {
            string html = "<html><head></head><body><center><h3>Chat log:</center></h3><br><br>";
            int start = 0;
            int end;
            string speaker;
            string timestamp;
            string text;
            string firstSpeaker = "";
            string csv = "";

            while (start < message.Length - 1)
            {
                end = message.IndexOf("|", start + 1);
                if (start == 0)
                {
                    speaker = message.Substring(start, end - start);
                    if (speaker == XmppCon.User)
                    {
                        speaker = "I";
                    }
                    else
                    {
                        TreeNode speakerNode = FindRosterTreeViewItem(speaker, tvContacts);
                        if (speakerNode != null)
                        {
                            speaker = speakerNode.Text;
                        }
                    }
                    firstSpeaker = speaker;
                }
                else
                {
                    speaker = message.Substring(start + 1, end - start - 1);
                    if (speaker == XmppCon.User)
                    {
                        speaker = "I";
                    }
                    else
                    {
                        TreeNode speakerNode = FindRosterTreeViewItem(speaker, tvContacts);
                        if (speakerNode != null)
                        {
                            speaker = speakerNode.Text;
                        }
                    }
                }
                start = end;
                end = message.IndexOf("|", start + 1);
                timestamp = message.Substring(start + 1, end - start - 1);
                start = end;
                end = message.IndexOf("|", start + 1);
                text = message.Substring(start + 1, end - start - 1);
                start = end;

                if (text.Trim() != "t!y!p!i!n!g!" && text.Trim() != "c!l!o!s!e!")
                {
                    if (speaker == firstSpeaker)
                    {
                        html = html
                            + "<table width='100%' border='0' cellspacing='0' cellpadding='0'><tr><td align='left' width='1'><img src='http://images.messenger.example/blue_left.png'></td><td align='left' bgcolor='#D5E6FF'><font face='Verdana, Arial, Helvetica, sans-serif' size='1'><b>"
                            + speaker
                            + " Said :</b></font></td><td align='right' bgcolor='#D5E6FF'><font face='Verdana, Arial, Helvetica, sans-serif' size='1'>"
                            + timestamp
                            + "</font></td><td align='right' width='1'><img src='http://images.messenger.example/blue_right.png'></td></tr></table>";
                    }
                    else
                    {
                        html = html
                            + "<table width='100%' border='0' cellspacing='0' cellpadding='0'><tr><td align='left' width='1'><img src='http://images.messenger.example/grey_left.png'></td><td align='left' bgcolor='#DDDDDD'><font face='Verdana, Arial, Helvetica, sans-serif' size='1'><b>"
                            + speaker
                            + " Said :</b></font></td><td align='right' bgcolor='#DDDDDD'><font face='Verdana, Arial, Helvetica, sans-serif' size='1'>"
                            + timestamp
                            + "</font></td><td align='right' width='1'><img src='http://images.messenger.example/grey_right.png'></td></tr></table>";
                    }
                    html = html + "<p><font face='Verdana, Arial, Helvetica, sans-serif' size='2'>" + parseHistory(text) + "</p></font>";
                    csv = csv + speaker + "," + timestamp + "," + text + "\r\n";
                }
            }
            html = html.Replace("<****>", "|");
            html += "</body></html>";
            UserHistory.ShowHist(html, csv);
        }

        private string parseHistory(string message)
        {
            string result = "";

            if (message.IndexOf("f!i!l!e!s!h!a!r!e!", 0) != -1)
            {
                result = "Sent File " + message.Substring(18, message.IndexOf("<****>") - 18) + "</dd><br/>";
                return result;
            }

            int linkStart = message.IndexOf("http://www.", 0);
            if (linkStart != -1)
            {
                string link;
                int linkEnd = message.IndexOf(" ", linkStart);
                if (linkEnd == -1)
                {
                    link = message.Substring(linkStart);
                    message += "\">";
                }
                else
                {
                    link = message.Substring(linkStart, linkEnd - linkStart);
                    message = message.Insert(linkEnd, "\">");
                }
                message = message.Insert(linkStart, "<a target = \"_new\" href = \"");
                message = message + link + "</a>";
            }

            if (message.Length > 1)
            {
                result += message;
            }
            result += "</dd><br/>";
            return result;
        }

        private void VersionTimer_Tick(object sender, EventArgs e)
        {
            XmppCon.MessageSubject = "VERSION DESKTOP SELTATEC";
            XmppCon.MessageType = XmppsMessageTypes.mtNormal;
            XmppCon.MessageText = Version.ToString();
            XmppCon.SendMessage("server@" + XmppCon.Config("Domain"));
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!blClose)
            {
                XmppCon.Status = "Offline";
                XmppCon.Presence = XmppsPresences.pcOffline;
                if (blLoggedOn || blConnectionError)
                {
                    if (actHook != null)
                    {
                        actHook.Stop();
                    }
                    if (notifyIconPelsaRel != null)
                    {
                        notifyIconPelsaRel.Dispose();
                    }
                }
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                Close();
                return;
            }
            if (!blClose)
            {
                XmppCon.Status = "Offline";
                XmppCon.Presence = XmppsPresences.pcOffline;
            }
        }

        private void AwayTimer_Tick(object sender, EventArgs e)
        {
            TimeSpan idle = DateTime.Now.Subtract(dtLastAccessed);
            if (idle.TotalSeconds >= intAwayInterval / 1000)
            {
                AwayTimer.Stop();
                AwayTimer.Interval = intAwayInterval;
                AwayTimer.Start();
                setAway();
                return;
            }
            AwayTimer.Stop();
            AwayTimer.Interval = intAwayInterval - 1000 * (int)idle.TotalSeconds;
            AwayTimer.Start();
        }

        private void setAway()
        {
            XmppCon.Status = "Away";
            XmppCon.Presence = XmppsPresences.pcAway;
            if (XmppGoogle != null && XmppGoogle.Connected)
            {
                XmppGoogle.Status = "Away";
                XmppGoogle.Presence = XmppsPresences.pcAway;
            }
            if (messenger != null && messenger.Connected && blGotMSNContacts)
            {
                try
                {
                    messenger.Owner.Status = PresenceStatus.Away;
                }
                catch
                {
                }
            }
            if (session != null && session.LoggedIn)
            {
                session.SetAwayMessage("Away", Encoding.Default);
            }
        }

        private void frmMain_LocationChanged(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized != WindowState)
            {
                int x = Location.X;
                int y = Location.Y;
                ClassReg reg = new ClassReg();
                reg.WriteRegInt("XPos", x);
                reg.WriteRegInt("YPos", y);
                reg.CloseReg();
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            if (blClose)
            {
                this.Hide();
                Close();
            }
            if (blLoggedOn)
            {
                notifyIconPelsaRel.Visible = true;
                Location = newloc;
                miRestore.Visible = false;
            }
        }

        public void MouseMoved(object sender, MouseEventArgs e)
        {
            setHook();
        }

        public void MyKeyDown(object sender, KeyEventArgs e)
        {
            setHook();
        }

        private void setOnline()
        {
            if (XmppCon.Status == "Away" && !blAway)
            {
                XmppCon.Status = "Online";
                XmppCon.Presence = XmppsPresences.pcChat;
                if (XmppGoogle != null && XmppGoogle.Connected)
                {
                    XmppGoogle.Status = "Online";
                    XmppGoogle.Presence = XmppsPresences.pcChat;
                }
                if (messenger != null && messenger.Connected && blGotMSNContacts)
                {
                    try
                    {
                        messenger.Owner.Status = PresenceStatus.Online;
                    }
                    catch
                    {
                    }
                }
                if (session != null && session.LoggedIn)
                {
                    session.DropAwayMessage();
                }
            }
        }

        private void setHook()
        {
            dtLastAccessed = DateTime.Now;
            if (blAwayInUse)
            {
                setOnline();
            }
        }

        private void messageContactToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvContacts.Visible)
            {
                beginChat();
                resetTVcontactsNodes();
            }
        }

        private void fileTransferToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvContacts.SelectedNode == null || tvContacts.SelectedNode.ImageIndex == 2)
            {
                return;
            }
            if (allowFileTrans())
            {
                OpenFileDialog openDialog = new OpenFileDialog();
                openDialog.Title = "Select a File ";
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    sendFileTrans(openDialog.FileNames);
                }
                openDialog.Dispose();
                return;
            }
            MessageBox.Show("You are unable to send files to this contact. Please contact your IT support staff", "Seltatec File Share");
        }

        private void broadcastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formBroadcast broadcastForm = new formBroadcast();
            bool isGroup = false;
            if (broadcastForm.ShowDialog() == DialogResult.OK)
            {
                string broadcastMessage = broadcastForm.BroadcastMessage();
                for (int i = 1; i < XmppCon.BuddyCount + 1; i++)
                {
                    if (XmppCon.BuddyGroup[i].Contains(tvContacts.SelectedNode.Text))
                    {
                        isGroup = true;
                        break;
                    }
                }

                if (isGroup)
                {
                    for (int i = 1; i < XmppCon.BuddyCount + 1; i++)
                    {
                        XmppCon.MessageText = "BROADCAST " + broadcastMessage;
                        XmppCon.MessageType = XmppsMessageTypes.mtChat;
                        XmppCon.MessageSubject = "";
                        XmppCon.SendMessage(XmppCon.BuddyId[i]);
                    }
                }
                else
                {
                    foreach (TreeNode buddyNode in tvContacts.Nodes[0].Nodes)
                    {
                        if (buddyNode.BackColor == Color.FromArgb(49, 106, 197))
                        {
                            XmppCon.MessageText = "BROADCAST " + broadcastMessage;
                            XmppCon.MessageType = XmppsMessageTypes.mtChat;
                            XmppCon.MessageSubject = "";
                            XmppCon.SendMessage(buddyNode.Tag.ToString());
                        }
                    }
                }
            }
            broadcastForm.Close();
            tvContacts.SelectedNode.Expand();
            resetTVcontactsNodes();
        }

        private void groupChatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GroupChat.Visible)
            {
                MessageBox.Show("You are already in a group chat please close the group chat window and try again. Alternatively add more participants to the chat.");
                return;
            }

            string[] names = new string[XmppCon.BuddyCount];
            string[] jids = new string[XmppCon.BuddyCount];
            string jidList = "";
            int participantCount = 0;
            foreach (TreeNode groupNode in tvContacts.Nodes)
            {
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (buddyNode == tvContacts.SelectedNode || buddyNode.BackColor == Color.FromArgb(49, 106, 197))
                    {
                        if (buddyNode.ImageIndex == 1)
                        {
                            names[participantCount] = buddyNode.Text;
                            jids[participantCount] = buddyNode.Tag.ToString();
                            jidList = jidList + buddyNode.Tag.ToString() + " ";
                            participantCount++;
                            buddyNode.BackColor = Color.White;
                            buddyNode.ForeColor = Color.Black;
                        }
                    }
                }
            }

            for (int i = 0; i < participantCount; i++)
            {
                string invitation = "G!r!o!u!p!C!h!a!t! " + jidList;
                XmppCon.MessageText = invitation.Replace(jids[i], XmppCon.User);
                XmppCon.MessageType = XmppsMessageTypes.mtChat;
                XmppCon.MessageSubject = "";
                XmppCon.SendMessage(jids[i]);
            }

            try
            {
                GroupChat.SetJids(jids, names, participantCount);
                GroupChat.setTree(GetOnlineNodes());
                GroupChat.SetupHistory(blPro, blHistory, blFSize);
                GroupChat.Show();
            }
            catch
            {
                GroupChat = new GChat(XmppCon);
                GroupChat.SetJids(jids, names, participantCount);
                GroupChat.setTree(GetOnlineNodes());
                GroupChat.SetupHistory(blPro, blHistory, blFSize);
                GroupChat.Show();
            }
        }

        private void historyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (blHistory && blPro)
            {
                Fileattach historyForm = new Fileattach(true, XmppCon);
                historyForm.Tag = tvContacts.SelectedNode.Tag;
                historyForm.Show();
                return;
            }
            if (blPro)
            {
                MessageBox.Show("Chat history is disabled. Please contact your administrator.");
                return;
            }
            MessageBox.Show("Chat History is not available in PelsaRel Lite. Please contact your administrator to upgrade.");
        }

        private TreeNode GetOnlineNodes()
        {
            TreeNode root = new TreeNode("Online Contacts");
            foreach (TreeNode groupNode in tvContacts.Nodes)
            {
                TreeNode onlineGroup = new TreeNode(groupNode.Text);
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (buddyNode.ImageIndex == 1)
                    {
                        onlineGroup.Nodes.Add((TreeNode)buddyNode.Clone());
                    }
                }
                root.Nodes.Add(onlineGroup);
            }
            return root;
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            if (!blLoggedOn)
            {
                this.Hide();
                Close();
            }
            if (!blClose)
            {
                tvContacts.ExpandAll();
                DisposeSplash();
                LogonToGoogle();
                LogonToMSN();
                LogonToAIM();
                IMPanels(true);
                loadflag = true;
            }
        }

        private void DisposeSplash()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseSplash(DisposeSplash), new object[0]);
                return;
            }
            splashdlg.Dispose();
        }

        private void tvContacts_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode clickedNode = tvContacts.GetNodeAt(new Point(e.X, e.Y));
            if (blCtrl)
            {
                tvContacts.SelectedNode.BackColor = Color.FromArgb(49, 106, 197);
                tvContacts.SelectedNode.ForeColor = Color.White;
                blCtrl = false;
                return;
            }
            resetTVcontactsNodes();
            tvContacts.SelectedNode = clickedNode;
        }

        private void tvContacts_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                blCtrl = true;
                return;
            }
            blCtrl = false;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.Visible)
            {
                miRestore.Visible = true;
                this.Hide();
                e.Cancel = true;
                return;
            }
            base.OnClosing(e);
        }

        private void miRestore_Click(object sender, EventArgs e)
        {
            base.Show();
            this.BringToFront();
            miRestore.Visible = false;
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            this.Hide();
            Close();
        }

        private void tvContacts_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (e.Node.Tag != null)
            {
                messageContactToolStripMenuItem.Visible = true;
                fileTransferToolStripMenuItem.Visible = true;
                historyToolStripMenuItem.Visible = true;
                bool hasSelection = false;
                foreach (TreeNode buddyNode in tvContacts.Nodes[0].Nodes)
                {
                    if (buddyNode.BackColor == Color.FromArgb(49, 106, 197))
                    {
                        hasSelection = true;
                        break;
                    }
                }
                broadcastToolStripMenuItem.Visible = hasSelection;
                groupChatToolStripMenuItem.Visible = blGChat;
            }
            else
            {
                messageContactToolStripMenuItem.Visible = false;
                fileTransferToolStripMenuItem.Visible = false;
                groupChatToolStripMenuItem.Visible = false;
                historyToolStripMenuItem.Visible = false;
                broadcastToolStripMenuItem.Visible = blBroadcast;
            }
            contextMenuChat.Show(tvContacts, e.X, e.Y);
        }

        private void tvContacts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvContacts.SelectedNode != null)
            {
                tvContacts.SelectedNode.SelectedImageIndex = tvContacts.SelectedNode.ImageIndex;
            }
        }

        private void panOptions_MouseClick(object sender, MouseEventArgs e)
        {
            bool companyWasEmpty = false;
            if (strUsername == "")
            {
                if (blIsHosted)
                {
                    strUsername = username.Substring(0, username.IndexOf("_"));
                }
                else
                {
                    strUsername = XmppCon.User;
                }
            }
            if (strPassword == "")
            {
                strPassword = password;
            }
            if (strCompanyID == "")
            {
                strCompanyID = strBusinessID;
                companyWasEmpty = true;
            }

            bool oldHideContacts = blHideContacts;
            Options options = new Options(blAwayInUse, intAwayInterval / 60000, blAutoLogon, blIsHosted, strUsername, strPassword, username, password, strCompanyID, strServer, strDomain, blSoundOnline, blHideContacts, Version, blAutoReply, strReply, blAutoReplyAway, blAutoReplyAlways, blGoogle, blEnableGoogle, strGoogleUser, strGooglePass, blMSN, blEnableMSN, strMSNUser, strMSNPass, blAIM, blEnableAIM, strAIMUser, strAIMPass, blPro, blAutoLogOut);
            if (options.ShowDialog() == DialogResult.OK)
            {
                strUsername = options.tbxUsername.Text;
                strPassword = options.tbxPassword.Text;
                if (blIsHosted)
                {
                    strCompanyID = options.tbxCompanyID.Text;
                }
                else
                {
                    strServer = options.tbxCompanyID.Text;
                    strDomain = options.tbDomain.Text;
                }
                int awayMinutes = Convert.ToInt32(options.nudTimeLimit.Value);
                blAwayInUse = options.cbAutoAway.Checked;
                blAutoLogon = options.cbAutoLogon.Checked;
                blSoundOnline = options.cbAudioAlerts.Checked;
                blAutoLogOut = options.cbAutoLogOut.Checked;
                logoutTimer.Enabled = blAutoLogOut;
                blHideContacts = options.cbHideOfflineContacts.Checked;
                blEnableGoogle = options.cbAllowGoogle.Checked;
                strGoogleUser = options.tbGUser.Text;
                strGooglePass = options.tbGPass.Text;
                blEnableMSN = options.cbAllowMSN.Checked;
                strMSNUser = options.tbMSNUser.Text;
                strMSNPass = options.tbMSNPass.Text;
                blEnableAIM = options.cbAIM.Checked;
                strAIMUser = options.tbAIMUser.Text;
                strAIMPass = options.tbAIMPass.Text;

                ClassReg reg = new ClassReg();
                if (blAwayInUse)
                {
                    reg.WriteRegInt("AutoAwayStatus", 1);
                    reg.WriteRegInt("AutoAwayTime", awayMinutes * 60000);
                    if (intAwayInterval != awayMinutes * 60000)
                    {
                        intAwayInterval = awayMinutes * 60000;
                        AwayTimer.Stop();
                        AwayTimer.Interval = intAwayInterval;
                        AwayTimer.Start();
                        AwayTimer.Enabled = true;
                    }
                }
                else
                {
                    reg.WriteRegInt("AutoAwayStatus", 0);
                    AwayTimer.Enabled = false;
                }

                if (blAutoLogon)
                {
                    reg.WriteRegInt("AutoLogon", 1);
                    reg.WriteRegStr("AutoLogonUsername", strUsername);
                    reg.WriteRegStr("AutoLogonPassword", strPassword);
                }
                else
                {
                    reg.WriteRegInt("AutoLogon", 0);
                }

                if (strCompanyID != strBusinessID || companyWasEmpty)
                {
                    reg.WriteRegStr("Company", strCompanyID);
                }
                reg.WriteRegStr("AutoLogonServer", strServer);
                if (!blIsHosted)
                {
                    reg.WriteRegStr("Domain", strDomain);
                }

                reg.WriteRegInt("OnLineAlert", blSoundOnline ? 1 : 0);
                reg.WriteRegInt("AutoLogout", blAutoLogOut ? 1 : 0);
                reg.WriteRegInt("Hide", blHideContacts ? 1 : 0);

                if (blAutoReply)
                {
                    strReply = options.AutoReplyMessage();
                    reg.WriteRegStr("Reply", strReply);
                    blAutoReplyAlways = options.AutoReplyAlways();
                    blAutoReplyAway = options.AutoReplyAway();
                    reg.WriteRegBool("AutoReplyAway", blAutoReplyAway);
                    reg.WriteRegBool("AutoReplyAlways", blAutoReplyAlways);
                }

                if (blEnableGoogle)
                {
                    reg.WriteRegInt("EnableGoogle", 1);
                    reg.WriteRegStr("GoogleUser", strGoogleUser);
                    reg.WriteRegStr("GooglePass", strGooglePass);
                    if (XmppGoogle == null || !XmppGoogle.Connected)
                    {
                        LogonToGoogle();
                        if (!labSeltatec.Visible)
                        {
                            tvContacts.Height -= 12;
                        }
                        labSeltatec.Visible = true;
                        tvContacts.Location = new Point(32, 40);
                    }
                }
                else
                {
                    reg.WriteRegInt("EnableGoogle", 0);
                    if (XmppGoogle != null)
                    {
                        XmppGoogle.Disconnect();
                        labGoogle.Visible = false;
                        tvGoogle.Nodes.Clear();
                    }
                }

                if (blEnableMSN)
                {
                    reg.WriteRegInt("EnableMSN", 1);
                    reg.WriteRegStr("MSNUser", strMSNUser);
                    reg.WriteRegStr("MSNPass", strMSNPass);
                    if (messenger == null || !messenger.Connected)
                    {
                        LogonToMSN();
                        if (!labSeltatec.Visible)
                        {
                            tvContacts.Height -= 12;
                        }
                        labSeltatec.Visible = true;
                        panbar.Visible = true;
                        tvContacts.Location = new Point(32, 40);
                    }
                }
                else
                {
                    reg.WriteRegInt("EnableMSN", 0);
                    if (messenger != null)
                    {
                        messenger.Disconnect();
                        labMSN.Visible = false;
                        tvMSN.Nodes.Clear();
                    }
                }

                if (blEnableAIM)
                {
                    reg.WriteRegInt("EnableAIM", 1);
                    reg.WriteRegStr("AIMUser", strAIMUser);
                    reg.WriteRegStr("AIMPass", strAIMPass);
                    if (session == null || !session.LoggedIn)
                    {
                        LogonToAIM();
                        if (!labSeltatec.Visible)
                        {
                            tvContacts.Height -= 12;
                        }
                        labSeltatec.Visible = true;
                        tvContacts.Location = new Point(32, 40);
                    }
                }
                else
                {
                    reg.WriteRegInt("EnableAIM", 0);
                    if (session != null && session.LoggedIn)
                    {
                        session.Logoff();
                        labAOL.Visible = false;
                        tvAIM.Nodes.Clear();
                    }
                }

                IMPanels(false);
                if (oldHideContacts != blHideContacts)
                {
                    XmppCon.RetrieveRoster();
                }
                if (XmppGoogle != null && XmppGoogle.Connected)
                {
                    XmppGoogle.RetrieveRoster();
                }
                if (messenger != null && messenger.Connected && blGotMSNContacts)
                {
                    try
                    {
                        messenger.Nameserver.SynchronizeContactList();
                        this.Invoke(new UpdateContactlistDelegate(UpdateContactlist));
                    }
                    catch
                    {
                    }
                }
                if (session != null && session.LoggedIn)
                {
                    if (blHideContacts)
                    {
                        tvAIM.Nodes[0].Collapse();
                    }
                    else
                    {
                        tvAIM.Nodes[0].Expand();
                    }
                }
            }
            options.Close();
            labSeltatec_Click(sender, e);
        }

        private void panOptions_MouseDown(object sender, MouseEventArgs e)
        {
            panOptions.BackgroundImage = Properties.Resources.opps2;
        }

        private void panOptions_MouseUp(object sender, MouseEventArgs e)
        {
            panOptions.BackgroundImage = Properties.Resources.opps;
        }

        private void panHelp_MouseClick(object sender, MouseEventArgs e)
        {
            Process.Start("http://www.messenger.example/IM_help.html");
        }

        private void panHelp_MouseDown(object sender, MouseEventArgs e)
        {
            panHelp.BackgroundImage = Properties.Resources.help2;
        }

        private void panHelp_MouseUp(object sender, MouseEventArgs e)
        {
            panHelp.BackgroundImage = Properties.Resources.help;
        }

        private void panAway_MouseClick(object sender, MouseEventArgs e)
        {
            if (!blAway)
            {
                blAway = true;
                panAway.BackgroundImage = Properties.Resources.status2;
                toolTipProvider.SetToolTip(panAway, "Your Status is Away");
                setAway();
                return;
            }
            blAway = false;
            panAway.BackgroundImage = Properties.Resources.status;
            toolTipProvider.SetToolTip(panAway, "Your Status is Online");
            setOnline();
        }

        private void panUpdate_MouseClick(object sender, MouseEventArgs e)
        {
            Thread upgradeThread = new Thread(new ThreadStart(RestartUpgrade));
            upgradeThread.SetApartmentState(ApartmentState.STA);
            upgradeThread.IsBackground = true;
            upgradeThread.Start();
        }

        private void panUpdate_MouseDown(object sender, MouseEventArgs e)
        {
            panUpdate.BackgroundImage = Properties.Resources.update2;
        }

        private void panUpdate_MouseUp(object sender, MouseEventArgs e)
        {
            panUpdate.BackgroundImage = Properties.Resources.update;
        }

        private void panMin_MouseClick(object sender, MouseEventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void panMin_MouseDown(object sender, MouseEventArgs e)
        {
            panMin.BackgroundImage = Properties.Resources.whitemin;
        }

        private void panMin_MouseUp(object sender, MouseEventArgs e)
        {
            panMin.BackgroundImage = Properties.Resources.min;
        }

        private void panClose_MouseClick(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void panClose_MouseDown(object sender, MouseEventArgs e)
        {
            panClose.BackgroundImage = Properties.Resources.whiteclose;
        }

        private void panClose_MouseUp(object sender, MouseEventArgs e)
        {
            panClose.BackgroundImage = Properties.Resources.close;
        }

        private void frmMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                blnMoving = true;
                MouseDownX = e.X;
                MouseDownY = e.Y;
            }
        }

        private void frmMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                blnMoving = false;
            }
        }

        private void frmMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (blnMoving)
            {
                Location = new Point(Location.X + (e.X - MouseDownX), Location.Y + (e.Y - MouseDownY));
            }
        }

        private void labSeltatec_Click(object sender, EventArgs e)
        {
            if (!tvContacts.Visible)
            {
                setSelectedPanel(true, false, false, false);
            }
        }

        private void labGoogle_Click(object sender, EventArgs e)
        {
            if (!tvGoogle.Visible)
            {
                setSelectedPanel(false, true, false, false);
            }
        }

        private void labMSN_Click(object sender, EventArgs e)
        {
            if (tvMSN.Visible)
            {
                return;
            }

            foreach (TreeNode groupNode in tvMSN.Nodes)
            {
                foreach (TreeNode contactNode in groupNode.Nodes)
                {
                    Contact contact = (Contact)contactNode.Tag;
                    if (contact.Online)
                    {
                        contactNode.ImageIndex = 1;
                    }
                    else if (blHideContacts)
                    {
                        contactNode.Remove();
                    }
                }
            }
            setSelectedPanel(false, false, true, false);
        }

        private void labAOL_Click(object sender, EventArgs e)
        {
            if (!tvAIM.Visible)
            {
                setSelectedPanel(false, false, false, true);
            }
        }

        private void setSelectedPanel(bool blRoz, bool blGoo, bool blmsn, bool blaim)
        {
            labSeltatec.ForeColor = blRoz ? Color.Black : Color.White;
            labGoogle.ForeColor = blGoo ? Color.Black : Color.White;
            labMSN.ForeColor = blmsn ? Color.Black : Color.White;
            labAOL.ForeColor = blaim ? Color.Black : Color.White;
            tvContacts.Visible = blRoz;
            tvGoogle.Visible = blGoo;
            tvMSN.Visible = blmsn;
            tvAIM.Visible = blaim;
        }

        private void IMPanels(bool blFirst)
        {
            if (!blEnableGoogle && !blEnableMSN && !blEnableAIM)
            {
                if (labSeltatec.Visible || blFirst)
                {
                    tvContacts.Height += 12;
                }
                labSeltatec.Visible = false;
                panbar.Visible = false;
                tvContacts.Location = new Point(32, 31);
                return;
            }

            Point firstSlot = new Point(51, 0);
            Point secondSlot = new Point(98, 0);
            Point thirdSlot = new Point(135, 0);
            if (blEnableGoogle)
            {
                labGoogle.Location = firstSlot;
                if (blEnableMSN)
                {
                    labMSN.Location = secondSlot;
                    labAOL.Location = thirdSlot;
                }
                else
                {
                    labAOL.Location = secondSlot;
                }
            }
            else if (blEnableMSN)
            {
                labMSN.Location = firstSlot;
                labAOL.Location = new Point(88, 0);
            }
            else
            {
                labAOL.Location = firstSlot;
            }
            panbar.Visible = true;
        }

        private void tvGoogle_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvGoogle.SelectedNode != null)
            {
                tvGoogle.SelectedNode.SelectedImageIndex = tvGoogle.SelectedNode.ImageIndex;
            }
        }

        private void LogonToGoogle()
        {
            if (blEnableGoogle && blGoogle && blPro)
            {
                XmppGoogle = new Xmpps();
                XmppGoogle.OnSync += new Xmpps.OnSyncHandler(XmppGoogle_OnSync);
                XmppGoogle.OnPresence += new Xmpps.OnPresenceHandler(XmppGoogle_OnPresence);
                XmppGoogle.OnMessageIn += new Xmpps.OnMessageInHandler(XmppGoogle_OnMessageIn);
                XmppGoogle.OnPITrail += new Xmpps.OnPITrailHandler(XmppGoogle_OnPITrail);
                XmppGoogle.Resource = "Seltatec Instant Messenger";
                XmppGoogle.IMPort = 5222;
                XmppGoogle.SSLStartMode = XmppsSSLStartModes.sslExplicit;
                XmppGoogle.IMServer = "talk.google.com";
                XmppGoogle.Config("AuthMechanism = SASL/PLAIN");
                try
                {
                    XmppGoogle.Connect(strGoogleUser, strGooglePass);
                    XmppGoogle.Presence = XmppsPresences.pcChat;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to Connect To Google Talk " + ex.Message);
                }
                labGoogle.Visible = true;
                return;
            }
            labGoogle.Visible = false;
        }

        private void tvGoogle_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            bool found = false;
            if (tvGoogle.SelectedNode == null || tvGoogle.SelectedNode.ImageIndex == 2)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                if (chats[i] != null && chats[i].Text == tvGoogle.SelectedNode.Text)
                {
                    ReclaimChat(i);
                    found = true;
                }
            }
            if (!found)
            {
                NewChat(tvGoogle.SelectedNode.Tag.ToString(), tvGoogle.SelectedNode.Text, true, XmppGoogle);
            }
        }

        private void tvMSN_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvMSN.SelectedNode != null)
            {
                tvMSN.SelectedNode.SelectedImageIndex = tvMSN.SelectedNode.ImageIndex;
            }
        }

        private void LogonToMSN()
        {
            if (blEnableMSN && blMSN && blPro)
            {
                try
                {
                    messenger = new Messenger();
                    messenger.Nameserver.SignedIn += new EventHandler(Nameserver_SignedIn);
                    messenger.ConversationCreated += new ConversationCreatedEventHandler(messenger_ConversationCreated);
                    messenger.Nameserver.SynchronizationCompleted += new EventHandler(Nameserver_SynchronizationCompleted);
                    messenger.Credentials.Account = strMSNUser;
                    messenger.Credentials.Password = strMSNPass;
                    messenger.Credentials.ClientID = "YOUR_MSN_CLIENT_ID";
                    messenger.Credentials.ClientCode = "YOUR_MSN_CLIENT_CODE";
                    messenger.Connect();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to Connect To Windows Live " + ex.Message);
                }
            }
            else
            {
                labMSN.Visible = false;
            }
        }

        private void tvMSN_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvMSN.SelectedNode == null)
            {
                return;
            }
            Contact contact = (Contact)tvMSN.SelectedNode.Tag;
            if (contact != null && contact.Online)
            {
                Conversation conversation = messenger.CreateConversation();
                conversation.Invite(contact);
                CreateConversationForm(conversation, true);
            }
        }

        private void tvAIM_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvAIM.SelectedNode != null)
            {
                tvAIM.SelectedNode.SelectedImageIndex = tvAIM.SelectedNode.ImageIndex;
            }
        }

        private void LogonToAIM()
        {
            if (blEnableAIM && blAIM && blPro)
            {
                try
                {
                    session = new Session(strAIMUser, strAIMPass);
                    session.ClientCapabilities = Capabilities.OscarLib;
                    session.LoginCompleted += new LoginCompletedHandler(session_LoginCompleted);
                    session.LoginFailed += new LoginFailedHandler(session_LoginFailed);
                    session.ErrorMessage += new ErrorMessageHandler(session_ErrorMessage);
                    session.ContactListFinished += new ContactListFinishedHandler(session_ContactListFinished);
                    session.MessageReceived += new MessageReceivedHandler(session_MessageReceived);
                    session.GroupItemReceived += new GroupItemReceivedHandler(session_GroupItemReceived);
                    session.BuddyItemReceived += new BuddyItemReceivedHandler(session_BuddyItemReceived);
                    session.UserStatusReceived += new UserStatusReceivedHandler(session_UserStatusReceived);
                    session.UserOffline += new UserOfflineHandler(session_UserOffline);
                    session.UserInfoReceived += new UserInfoReceivedHandler(session_UserInfoReceived);
                    session.Logon("login.oscar.aol.com", 5190);
                    session.ClientIdentification.ClientName = "PelsaRel";
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to Connect To AIM " + ex.Message);
                }
            }
            else
            {
                labAOL.Visible = false;
            }
        }

        private void NewAIMChat(Session sess, IM message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CreateAIMConversation(NewAIMChat), new object[] { sess, message });
                return;
            }

            if (!strAIMChatters.Contains(message.ScreenName))
            {
                IChat chat = new IChat(sess, message.ScreenName);
                chat.HistoryCon = XmppCon;
                chat.SetupHistory(blPro, blHistory, blFSize);
                chat.MakeVisible();
                chat.Focus();
                chat.MessageIn(message.Message, false);
                strAIMChatters = strAIMChatters + message.ScreenName + " ";
            }
        }

        private void ShowAIM()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MakeAIMVisible(ShowAIM), new object[0]);
                return;
            }
            labAOL.Visible = true;
            labAOL.Enabled = true;
        }

        private void AddAimItem(TreeNode Tnode, bool blIsRoot)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AddAIMNode(AddAimItem), new object[] { Tnode, blIsRoot });
                return;
            }
            if (blIsRoot)
            {
                tvAIM.Nodes.Add(Tnode);
                return;
            }
            tvAIM.Nodes[0].Nodes.Add(Tnode);
        }

        private void AIMStatus(string strname, short shstat)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetAIMStatus(AIMStatus), new object[] { strname, shstat });
                return;
            }

            if (strname == null)
            {
                return;
            }

            foreach (TreeNode groupNode in tvAIM.Nodes)
            {
                foreach (TreeNode buddyNode in groupNode.Nodes)
                {
                    if (buddyNode.Text.ToLower() == strname.ToLower())
                    {
                        if (buddyNode.ImageIndex == 0 && shstat == 1)
                        {
                            movetvAIMNodes(buddyNode, buddyNode.Tag.ToString(), shstat);
                        }
                        else if (buddyNode.ImageIndex == 1 && shstat == 0)
                        {
                            movetvAIMNodes(buddyNode, "Offline", shstat);
                        }
                        else
                        {
                            buddyNode.ImageIndex = shstat;
                        }
                        return;
                    }
                }
            }
        }

        private void movetvAIMNodes(TreeNode node, string strDestination, short shstat)
        {
            int destinationIndex = tvAIM.Nodes.IndexOfKey(strDestination);
            TreeNode movedNode = tvAIM.Nodes[destinationIndex].Nodes.Add(node.Text);
            movedNode.Name = node.Name;
            movedNode.ImageIndex = shstat;
            movedNode.Tag = node.Tag;
            if (!blHideContacts)
            {
                tvAIM.Nodes[destinationIndex].Expand();
            }
            else if (destinationIndex > 0)
            {
                tvAIM.Nodes[destinationIndex].Expand();
            }
            node.Remove();
        }

        private void tvAIM_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvAIM.SelectedNode == null)
            {
                return;
            }
            if (tvAIM.SelectedNode.ImageIndex != 2)
            {
                IChat chat = new IChat(session, tvAIM.SelectedNode.Name);
                chat.SetupHistory(blPro, blHistory, blFSize);
                chat.HistoryCon = XmppCon;
                chat.MakeVisible();
                strAIMChatters = strAIMChatters + tvAIM.SelectedNode.Name + " ";
            }
        }

        internal static void ClosedChat(string strScreenName)
        {
            strAIMChatters = strAIMChatters.Replace(strScreenName, "");
        }

        private void tvAIM_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (tvAIM.SelectedNode == tvAIM.Nodes[0] && blHideContacts)
            {
                e.Cancel = true;
            }
        }

        private void logoutTimer_Tick(object sender, EventArgs e)
        {
            TimeSpan idle = DateTime.Now.Subtract(dtLastAccessed);
            if (idle.TotalSeconds >= intLogOutInterval / 1000)
            {
                AwayTimer.Stop();
                logoutTimer.Stop();
                VersionTimer.Stop();
                refreshTimer.Stop();
                XmppCon.Disconnect();
                if (XmppGoogle != null && XmppGoogle.Connected)
                {
                    XmppGoogle.Disconnect();
                }
                if (messenger != null && messenger.Connected && blGotMSNContacts)
                {
                    try
                    {
                        messenger.Disconnect();
                    }
                    catch
                    {
                    }
                }
                if (session != null && session.LoggedIn)
                {
                    session.Logoff();
                }
                if (MessageBox.Show("The Auto Logout time limit has expired. Click OK to reconnect", "PelsaRel") == DialogResult.OK)
                {
                    LogonToMessenger(false, false);
                    return;
                }
                this.Hide();
                Close();
                return;
            }
            logoutTimer.Stop();
            logoutTimer.Start();
        }

        private bool GetUpgrade()
        {
            try
            {
                ClassUpgrade upgrade = new ClassUpgrade();
                if (File.Exists(SetupPath))
                {
                    upgrade.GetMD5();
                    string fileSum = upgrade.MD5SUMFromFile();
                    string expectedSum = upgrade.MD5SUM();
                    if (expectedSum == fileSum)
                    {
                        return true;
                    }
                    File.Delete(SetupPath);
                    return false;
                }
                upgrade.GetSetup();
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void StartUpgrade()
        {
            while (!GetUpgrade())
            {
            }
            ShowUpdate();
            if (MessageBox.Show("An Upgrade is available. Would you like to install it", "PelsaRel", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Process setup = new Process();
                setup.StartInfo.FileName = SetupPath;
                setup.Start();
                ShutDown();
            }
        }

        private void RestartUpgrade()
        {
            while (!GetUpgrade())
            {
            }
            Process setup = new Process();
            setup.StartInfo.FileName = SetupPath;
            setup.Start();
            ShutDown();
        }

        private void ShowUpdate()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Upgrade(ShowUpdate), new object[0]);
                return;
            }
            panUpdate.Enabled = true;
            panUpdate.BackgroundImage = Properties.Resources.update;
            panUpdate.Show();
        }

        private void ShutDown()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Upgrade(ShutDown), new object[0]);
                return;
            }
            this.Hide();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            TreeNode offlineNode = new TreeNode("Offline");
            contextMenuChat = new ContextMenuStrip(components);
            messageContactToolStripMenuItem = new ToolStripMenuItem();
            broadcastToolStripMenuItem = new ToolStripMenuItem();
            groupChatToolStripMenuItem = new ToolStripMenuItem();
            fileTransferToolStripMenuItem = new ToolStripMenuItem();
            historyToolStripMenuItem = new ToolStripMenuItem();
            ilStatus = new ImageList(components);
            notifyIconPelsaRel = new NotifyIcon(components);
            ctxSystemTrayMenu = new ContextMenuStrip(components);
            miRestore = new ToolStripMenuItem();
            miExit = new ToolStripMenuItem();
            refreshTimer = new System.Windows.Forms.Timer(components);
            VersionTimer = new System.Windows.Forms.Timer(components);
            AwayTimer = new System.Windows.Forms.Timer(components);
            toolTipProvider = new ToolTip(components);
            panAway = new Panel();
            panHelp = new Panel();
            panUpdate = new Panel();
            panOptions = new Panel();
            ilAway = new ImageList(components);
            panel1 = new Panel();
            panel2 = new Panel();
            tvContacts = new TreeView();
            panbar = new Panel();
            labSeltatec = new Label();
            labAOL = new Label();
            labMSN = new Label();
            labGoogle = new Label();
            panMin = new Panel();
            tvGoogle = new TreeView();
            tvMSN = new TreeView();
            tvAIM = new TreeView();
            panClose = new Panel();
            panLogo = new Panel();
            logoutTimer = new System.Windows.Forms.Timer(components);
            contextMenuChat.SuspendLayout();
            ctxSystemTrayMenu.SuspendLayout();
            panel1.SuspendLayout();
            panbar.SuspendLayout();
            this.SuspendLayout();
            //
            // contextMenuChat
            //
            contextMenuChat.Items.AddRange(new ToolStripItem[] {
                messageContactToolStripMenuItem,
                broadcastToolStripMenuItem,
                groupChatToolStripMenuItem,
                fileTransferToolStripMenuItem,
                historyToolStripMenuItem});
            contextMenuChat.Name = "contextMenuChat";
            contextMenuChat.ShowImageMargin = false;
            contextMenuChat.Size = new Size(121, 114);
            //
            // messageContactToolStripMenuItem
            //
            messageContactToolStripMenuItem.Name = "messageContactToolStripMenuItem";
            messageContactToolStripMenuItem.Size = new Size(120, 22);
            messageContactToolStripMenuItem.Text = "Chat";
            messageContactToolStripMenuItem.Click += new EventHandler(messageContactToolStripMenuItem_Click);
            //
            // broadcastToolStripMenuItem
            //
            broadcastToolStripMenuItem.Name = "broadcastToolStripMenuItem";
            broadcastToolStripMenuItem.Size = new Size(120, 22);
            broadcastToolStripMenuItem.Text = "Broadcast";
            broadcastToolStripMenuItem.Click += new EventHandler(broadcastToolStripMenuItem_Click);
            //
            // groupChatToolStripMenuItem
            //
            groupChatToolStripMenuItem.Name = "groupChatToolStripMenuItem";
            groupChatToolStripMenuItem.Size = new Size(120, 22);
            groupChatToolStripMenuItem.Text = "Group Chat";
            groupChatToolStripMenuItem.Click += new EventHandler(groupChatToolStripMenuItem_Click);
            //
            // fileTransferToolStripMenuItem
            //
            fileTransferToolStripMenuItem.Name = "fileTransferToolStripMenuItem";
            fileTransferToolStripMenuItem.Size = new Size(120, 22);
            fileTransferToolStripMenuItem.Text = "File Transfer";
            fileTransferToolStripMenuItem.Click += new EventHandler(fileTransferToolStripMenuItem_Click);
            //
            // historyToolStripMenuItem
            //
            historyToolStripMenuItem.Name = "historyToolStripMenuItem";
            historyToolStripMenuItem.Size = new Size(120, 22);
            historyToolStripMenuItem.Text = "History";
            historyToolStripMenuItem.Click += new EventHandler(historyToolStripMenuItem_Click);
            //
            // ilStatus
            //
            ilStatus.ImageStream = (ImageListStreamer)resources.GetObject("ilStatus.ImageStream");
            ilStatus.TransparentColor = Color.Transparent;
            ilStatus.Images.SetKeyName(0, "");
            ilStatus.Images.SetKeyName(1, "");
            ilStatus.Images.SetKeyName(2, "");
            ilStatus.Images.SetKeyName(3, "");
            ilStatus.Images.SetKeyName(4, "mobileicon2.png");
            //
            // notifyIconPelsaRel
            //
            notifyIconPelsaRel.ContextMenuStrip = ctxSystemTrayMenu;
            notifyIconPelsaRel.Icon = (Icon)resources.GetObject("notifyIconPelsaRel.Icon");
            notifyIconPelsaRel.Text = "PelsaRel";
            notifyIconPelsaRel.MouseDoubleClick += new MouseEventHandler(notifyIconPelsaRel_MouseDoubleClick);
            //
            // ctxSystemTrayMenu
            //
            ctxSystemTrayMenu.Items.AddRange(new ToolStripItem[] {
                miRestore,
                miExit});
            ctxSystemTrayMenu.Name = "contextMenuChat";
            ctxSystemTrayMenu.ShowImageMargin = false;
            ctxSystemTrayMenu.Size = new Size(99, 48);
            //
            // miRestore
            //
            miRestore.Name = "miRestore";
            miRestore.Size = new Size(98, 22);
            miRestore.Text = "Restore";
            miRestore.Click += new EventHandler(miRestore_Click);
            //
            // miExit
            //
            miExit.Name = "miExit";
            miExit.Size = new Size(98, 22);
            miExit.Text = "Exit";
            miExit.Click += new EventHandler(miExit_Click);
            //
            // refreshTimer
            //
            refreshTimer.Interval = 360000;
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            //
            // VersionTimer
            //
            VersionTimer.Interval = 360000;
            VersionTimer.Tick += new EventHandler(VersionTimer_Tick);
            //
            // AwayTimer
            //
            AwayTimer.Enabled = true;
            AwayTimer.Interval = 300000;
            AwayTimer.Tick += new EventHandler(AwayTimer_Tick);
            //
            // panAway
            //
            panAway.Anchor = AnchorStyles.None;
            panAway.BackColor = Color.Transparent;
            panAway.BackgroundImage = Properties.Resources.status;
            panAway.BackgroundImageLayout = ImageLayout.None;
            panAway.Location = new Point(48, 352);
            panAway.Name = "panAway";
            panAway.Size = new Size(16, 16);
            panAway.TabIndex = 13;
            toolTipProvider.SetToolTip(panAway, "Your Status is Online");
            panAway.MouseClick += new MouseEventHandler(panAway_MouseClick);
            //
            // panHelp
            //
            panHelp.Anchor = AnchorStyles.None;
            panHelp.BackColor = Color.Transparent;
            panHelp.BackgroundImage = Properties.Resources.help;
            panHelp.BackgroundImageLayout = ImageLayout.None;
            panHelp.Location = new Point(64, 352);
            panHelp.Margin = new Padding(0);
            panHelp.Name = "panHelp";
            panHelp.Size = new Size(16, 16);
            panHelp.TabIndex = 18;
            toolTipProvider.SetToolTip(panHelp, "Help");
            panHelp.MouseDown += new MouseEventHandler(panHelp_MouseDown);
            panHelp.MouseClick += new MouseEventHandler(panHelp_MouseClick);
            panHelp.MouseUp += new MouseEventHandler(panHelp_MouseUp);
            //
            // panUpdate
            //
            panUpdate.Anchor = AnchorStyles.None;
            panUpdate.BackColor = Color.Transparent;
            panUpdate.BackgroundImage = Properties.Resources.bluestrip;
            panUpdate.BackgroundImageLayout = ImageLayout.Stretch;
            panUpdate.Enabled = false;
            panUpdate.Location = new Point(80, 352);
            panUpdate.Name = "panUpdate";
            panUpdate.Size = new Size(16, 16);
            panUpdate.TabIndex = 14;
            toolTipProvider.SetToolTip(panUpdate, "Update Software");
            panUpdate.MouseDown += new MouseEventHandler(panUpdate_MouseDown);
            panUpdate.MouseClick += new MouseEventHandler(panUpdate_MouseClick);
            panUpdate.MouseUp += new MouseEventHandler(panUpdate_MouseUp);
            //
            // panOptions
            //
            panOptions.Anchor = AnchorStyles.None;
            panOptions.BackColor = Color.Transparent;
            panOptions.BackgroundImage = Properties.Resources.opps;
            panOptions.BackgroundImageLayout = ImageLayout.None;
            panOptions.Location = new Point(32, 352);
            panOptions.Name = "panOptions";
            panOptions.Size = new Size(16, 16);
            panOptions.TabIndex = 16;
            toolTipProvider.SetToolTip(panOptions, "Options");
            panOptions.MouseDown += new MouseEventHandler(panOptions_MouseDown);
            panOptions.MouseClick += new MouseEventHandler(panOptions_MouseClick);
            panOptions.MouseUp += new MouseEventHandler(panOptions_MouseUp);
            //
            // ilAway
            //
            ilAway.ImageStream = (ImageListStreamer)resources.GetObject("ilAway.ImageStream");
            ilAway.TransparentColor = Color.Transparent;
            ilAway.Images.SetKeyName(0, "away2.jpg");
            ilAway.Images.SetKeyName(1, "away1.jpg");
            //
            // panel1
            //
            panel1.BackColor = Color.Transparent;
            panel1.BackgroundImage = (Image)resources.GetObject("panel1.BackgroundImage");
            panel1.BackgroundImageLayout = ImageLayout.None;
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(panUpdate);
            panel1.Controls.Add(tvContacts);
            panel1.Controls.Add(panbar);
            panel1.Controls.Add(panMin);
            panel1.Controls.Add(tvGoogle);
            panel1.Controls.Add(tvMSN);
            panel1.Controls.Add(tvAIM);
            panel1.Controls.Add(panClose);
            panel1.Controls.Add(panLogo);
            panel1.Controls.Add(panAway);
            panel1.Controls.Add(panHelp);
            panel1.Controls.Add(panOptions);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(286, 455);
            panel1.TabIndex = 27;
            panel1.MouseDown += new MouseEventHandler(frmMain_MouseDown);
            panel1.MouseMove += new MouseEventHandler(frmMain_MouseMove);
            panel1.MouseUp += new MouseEventHandler(frmMain_MouseUp);
            //
            // panel2
            //
            panel2.BackColor = Color.Transparent;
            panel2.BackgroundImage = Properties.Resources.bluestrip;
            panel2.BackgroundImageLayout = ImageLayout.Stretch;
            panel2.Location = new Point(96, 352);
            panel2.Name = "panel2";
            panel2.Size = new Size(156, 16);
            panel2.TabIndex = 26;
            //
            // tvContacts
            //
            tvContacts.AllowDrop = true;
            tvContacts.Anchor = AnchorStyles.None;
            tvContacts.BackColor = Color.White;
            tvContacts.BorderStyle = BorderStyle.None;
            tvContacts.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            tvContacts.ForeColor = SystemColors.WindowText;
            tvContacts.HideSelection = false;
            tvContacts.ImageIndex = 0;
            tvContacts.ImageList = ilStatus;
            tvContacts.Location = new Point(32, 40);
            tvContacts.Name = "tvContacts";
            tvContacts.SelectedImageIndex = 0;
            tvContacts.ShowLines = false;
            tvContacts.ShowPlusMinus = false;
            tvContacts.ShowRootLines = false;
            tvContacts.Size = new Size(220, 306);
            tvContacts.TabIndex = 1;
            tvContacts.MouseDoubleClick += new MouseEventHandler(tvContacts_MouseDoubleClick);
            tvContacts.DragDrop += new DragEventHandler(tvContacts_DragDrop);
            tvContacts.MouseClick += new MouseEventHandler(tvContacts_MouseClick);
            tvContacts.AfterSelect += new TreeViewEventHandler(tvContacts_AfterSelect);
            tvContacts.NodeMouseClick += new TreeNodeMouseClickEventHandler(tvContacts_NodeMouseClick);
            tvContacts.DragEnter += new DragEventHandler(tvContacts_DragEnter);
            tvContacts.KeyDown += new KeyEventHandler(tvContacts_KeyDown);
            //
            // panbar
            //
            panbar.BackColor = Color.Transparent;
            panbar.BackgroundImage = (Image)resources.GetObject("panbar.BackgroundImage");
            panbar.BackgroundImageLayout = ImageLayout.Stretch;
            panbar.Controls.Add(labSeltatec);
            panbar.Controls.Add(labAOL);
            panbar.Controls.Add(labMSN);
            panbar.Controls.Add(labGoogle);
            panbar.Location = new Point(32, 28);
            panbar.Name = "panbar";
            panbar.Size = new Size(220, 12);
            panbar.TabIndex = 24;
            //
            // labSeltatec
            //
            labSeltatec.AutoSize = true;
            labSeltatec.BackColor = Color.Transparent;
            labSeltatec.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labSeltatec.ForeColor = Color.Black;
            labSeltatec.Location = new Point(6, -1);
            labSeltatec.Name = "labSeltatec";
            labSeltatec.Size = new Size(42, 13);
            labSeltatec.TabIndex = 27;
            labSeltatec.Text = "Seltatec";
            labSeltatec.Click += new EventHandler(labSeltatec_Click);
            //
            // labAOL
            //
            labAOL.AutoSize = true;
            labAOL.BackColor = Color.Transparent;
            labAOL.Enabled = false;
            labAOL.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labAOL.ForeColor = Color.White;
            labAOL.Location = new Point(135, -1);
            labAOL.Name = "labAOL";
            labAOL.Size = new Size(28, 13);
            labAOL.TabIndex = 28;
            labAOL.Text = "AOL";
            labAOL.Click += new EventHandler(labAOL_Click);
            //
            // labMSN
            //
            labMSN.AutoSize = true;
            labMSN.BackColor = Color.Transparent;
            labMSN.Enabled = false;
            labMSN.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labMSN.ForeColor = Color.White;
            labMSN.Location = new Point(98, -1);
            labMSN.Name = "labMSN";
            labMSN.Size = new Size(31, 13);
            labMSN.TabIndex = 29;
            labMSN.Text = "MSN";
            labMSN.Click += new EventHandler(labMSN_Click);
            //
            // labGoogle
            //
            labGoogle.AutoSize = true;
            labGoogle.BackColor = Color.Transparent;
            labGoogle.Enabled = false;
            labGoogle.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            labGoogle.ForeColor = Color.White;
            labGoogle.Location = new Point(51, -1);
            labGoogle.Name = "labGoogle";
            labGoogle.Size = new Size(41, 13);
            labGoogle.TabIndex = 30;
            labGoogle.Text = "Google";
            labGoogle.Click += new EventHandler(labGoogle_Click);
            //
            // panMin
            //
            panMin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panMin.BackColor = Color.Transparent;
            panMin.BackgroundImage = Properties.Resources.min;
            panMin.BackgroundImageLayout = ImageLayout.Stretch;
            panMin.Location = new Point(242, 12);
            panMin.Name = "panMin";
            panMin.Size = new Size(10, 10);
            panMin.TabIndex = 1;
            panMin.MouseDown += new MouseEventHandler(panMin_MouseDown);
            panMin.MouseClick += new MouseEventHandler(panMin_MouseClick);
            panMin.MouseUp += new MouseEventHandler(panMin_MouseUp);
            //
            // tvGoogle
            //
            tvGoogle.AllowDrop = true;
            tvGoogle.Anchor = AnchorStyles.None;
            tvGoogle.BorderStyle = BorderStyle.None;
            tvGoogle.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            tvGoogle.HideSelection = false;
            tvGoogle.ImageIndex = 0;
            tvGoogle.ImageList = ilStatus;
            tvGoogle.Location = new Point(32, 40);
            tvGoogle.Name = "tvGoogle";
            tvGoogle.SelectedImageIndex = 0;
            tvGoogle.ShowLines = false;
            tvGoogle.ShowPlusMinus = false;
            tvGoogle.ShowRootLines = false;
            tvGoogle.Size = new Size(220, 306);
            tvGoogle.TabIndex = 21;
            tvGoogle.Visible = false;
            tvGoogle.MouseDoubleClick += new MouseEventHandler(tvGoogle_MouseDoubleClick);
            tvGoogle.AfterSelect += new TreeViewEventHandler(tvGoogle_AfterSelect);
            //
            // tvMSN
            //
            tvMSN.AllowDrop = true;
            tvMSN.Anchor = AnchorStyles.None;
            tvMSN.BorderStyle = BorderStyle.None;
            tvMSN.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            tvMSN.HideSelection = false;
            tvMSN.ImageIndex = 0;
            tvMSN.ImageList = ilStatus;
            tvMSN.Location = new Point(32, 40);
            tvMSN.Name = "tvMSN";
            tvMSN.SelectedImageIndex = 0;
            tvMSN.ShowLines = false;
            tvMSN.ShowPlusMinus = false;
            tvMSN.ShowRootLines = false;
            tvMSN.Size = new Size(220, 306);
            tvMSN.TabIndex = 22;
            tvMSN.Visible = false;
            tvMSN.MouseDoubleClick += new MouseEventHandler(tvMSN_MouseDoubleClick);
            tvMSN.AfterSelect += new TreeViewEventHandler(tvMSN_AfterSelect);
            //
            // tvAIM
            //
            tvAIM.AllowDrop = true;
            tvAIM.Anchor = AnchorStyles.None;
            tvAIM.BorderStyle = BorderStyle.None;
            tvAIM.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            tvAIM.HideSelection = false;
            tvAIM.ImageIndex = 0;
            tvAIM.ImageList = ilStatus;
            tvAIM.Location = new Point(32, 40);
            tvAIM.Name = "tvAIM";
            offlineNode.ImageIndex = 2;
            offlineNode.Name = "Offline";
            offlineNode.Text = "Offline";
            tvAIM.Nodes.AddRange(new TreeNode[] {
                offlineNode});
            tvAIM.SelectedImageIndex = 0;
            tvAIM.ShowLines = false;
            tvAIM.ShowPlusMinus = false;
            tvAIM.ShowRootLines = false;
            tvAIM.Size = new Size(220, 306);
            tvAIM.TabIndex = 25;
            tvAIM.Visible = false;
            tvAIM.MouseDoubleClick += new MouseEventHandler(tvAIM_MouseDoubleClick);
            tvAIM.BeforeExpand += new TreeViewCancelEventHandler(tvAIM_BeforeExpand);
            tvAIM.AfterSelect += new TreeViewEventHandler(tvAIM_AfterSelect);
            //
            // panClose
            //
            panClose.Anchor = AnchorStyles.None;
            panClose.BackColor = Color.Transparent;
            panClose.BackgroundImage = (Image)resources.GetObject("panClose.BackgroundImage");
            panClose.BackgroundImageLayout = ImageLayout.Stretch;
            panClose.Location = new Point(258, 12);
            panClose.Name = "panClose";
            panClose.Size = new Size(10, 10);
            panClose.TabIndex = 0;
            panClose.MouseDown += new MouseEventHandler(panClose_MouseDown);
            panClose.MouseClick += new MouseEventHandler(panClose_MouseClick);
            panClose.MouseUp += new MouseEventHandler(panClose_MouseUp);
            //
            // panLogo
            //
            panLogo.Anchor = AnchorStyles.None;
            panLogo.BackColor = Color.Transparent;
            panLogo.BackgroundImage = Properties.Resources.rozmicpro;
            panLogo.BackgroundImageLayout = ImageLayout.Center;
            panLogo.Location = new Point(32, 374);
            panLogo.Name = "panLogo";
            panLogo.Size = new Size(220, 69);
            panLogo.TabIndex = 0;
            //
            // logoutTimer
            //
            logoutTimer.Interval = 3600000;
            logoutTimer.Tick += new EventHandler(logoutTimer_Tick);
            //
            // frmMain
            //
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.Maroon;
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(286, 455);
            this.Controls.Add(panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "frmMain";
            this.Text = "Seltatec Desktop Messenger";
            this.TransparencyKey = Color.Maroon;
            this.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
            this.Resize += new EventHandler(frmMain_Resize);
            this.Shown += new EventHandler(frmMain_Shown);
            this.MouseUp += new MouseEventHandler(frmMain_MouseUp);
            this.FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            this.MouseMove += new MouseEventHandler(frmMain_MouseMove);
            this.LocationChanged += new EventHandler(frmMain_LocationChanged);
            this.MouseDown += new MouseEventHandler(frmMain_MouseDown);
            this.Load += new EventHandler(frmMain_Load);
            contextMenuChat.ResumeLayout(false);
            ctxSystemTrayMenu.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panbar.ResumeLayout(false);
            panbar.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
