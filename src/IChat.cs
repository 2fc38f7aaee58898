using System;
using System.Windows.Forms;
using csammisrun.OscarLib;
using nsoftware.IPWorksSSL;
using XihSolutions.DotMSN;

namespace PelsaRel
{
    // The one-to-one chat window: GChat without the participant list.
    public class IChat : GChat
    {
        public Xmpps HistoryCon;
        private Conversation msnConversation;
        private Session aimSession;
        private string strScreenName;
        private Boolean blAdmin, blGoogle;
        private DateTime dtTyping;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // rtbConversation
            // 
            this.rtbConversation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // tbChat
            // 
            this.tbChat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbChat.TextChanged += new System.EventHandler(this.tbChat_TextChanged);
            // 
            // tvOnline
            // 
            this.tvOnline.Visible = false;
            // 
            // lvParticipants
            // 
            this.lvParticipants.Visible = false;
            // 
            // IChat
            // 
            this.Name = "IChat";
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public IChat()
            : base(null)
        {
            InitializeComponent();
            // Drop the participant column: as wide as the conversation and its margins.
            this.Width = rtbConversation.Right + rtbConversation.Left;
        }

        public IChat(Conversation conversation)
            : this()
        {
            msnConversation = conversation;
            msnConversation.TextMessageReceived += new TextMessageReceivedEventHandler(msnConversation_TextMessageReceived);
            initOther(conversation.Contact.Name);
        }

        public IChat(Session session, string screenName)
            : this()
        {
            aimSession = session;
            strScreenName = screenName;
            aimSession.MessageReceived += new MessageReceivedHandler(aimSession_MessageReceived);
            initOther(screenName);
        }

        private void initOther(string contact)
        {
            name = contact;
            this.Text = contact;
            this.Tag = contact;
            initName(contact);
            panFile.Visible = false;
            tbChat.AllowDrop = false;
        }

        public void initChat(Boolean admin)
        {
            blAdmin = admin;
            blGoogle = false;
            jids = new string[] { name };
            rtbConversation.Clear();
            notice();
            ClearStatusBar();
        }

        public void Google(Boolean google)
        {
            blGoogle = google;
        }

        public void MakeVisible()
        {
            this.Visible = true;
        }

        public override void MessageIn(string Message, Boolean newmessage)
        {
            showmessage(labName.Text, Message);
            labStatus.Text = "";
            if (newmessage == true)
            {
                this.Activate();
            }
        }

        public void close()
        {
            ClearStatusBar();
            labStatus.Text = this.Text + " has closed the chat window";
        }

        public void logoff()
        {
            ClearStatusBar();
            labStatus.Text = this.Text + " has logged off";
        }

        protected override Xmpps HistoryConnection()
        {
            return blGoogle || Con == null ? HistoryCon : Con;
        }

        private void sendXmpp(string text)
        {
            Con.MessageText = text;
            Con.MessageType = XmppsMessageTypes.mtChat;
            Con.MessageSubject = "";
            Con.SendMessage(name);
        }

        protected override void panSend_MouseClick(object sender, MouseEventArgs e)
        {
            if (tbChat.Text.Length > 0)
            {
                try
                {
                    if (msnConversation != null)
                    {
                        msnConversation.SendTextMessage(tbChat.Text);
                    }
                    else if (aimSession != null)
                    {
                        aimSession.SendMessage(strScreenName, tbChat.Text);
                    }
                    else
                    {
                        sendXmpp(tbChat.Text);
                        if (blAdmin && !blGoogle && frmMain.intAdminOnline == 1)
                        {
                            Con.MessageText = name + "@" + Con.Config("Domain") + "|" + tbChat.Text;
                            Con.SendMessage(frmMain.strAdminUser);
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("Unable to send message.", "PelsaRel");
                }
                showmessage("I said:", tbChat.Text);
                tbChat.Text = "";
                tbChat.Focus();
            }
        }

        private void tbChat_TextChanged(object sender, EventArgs e)
        {
            if (Con != null && tbChat.Text != "" && DateTime.Now > dtTyping)
            {
                dtTyping = DateTime.Now.AddSeconds(5);
                try
                {
                    sendXmpp("t!y!p!i!n!g!");
                }
                catch
                {
                }
            }
        }

        protected override void Chat_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown && Con != null)
            {
                try
                {
                    sendXmpp("c!l!o!s!e!");
                }
                catch
                {
                }
            }
        }

        // Closing, Escape and sign out all end here: free the window for frmMain.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Text = "";
                this.Tag = "";
                name = "";
                if (msnConversation != null)
                {
                    msnConversation.TextMessageReceived -= new TextMessageReceivedEventHandler(msnConversation_TextMessageReceived);
                }
                if (aimSession != null)
                {
                    aimSession.MessageReceived -= new MessageReceivedHandler(aimSession_MessageReceived);
                    frmMain.ClosedChat(strScreenName);
                }
            }
            base.Dispose(disposing);
        }

        private void msnConversation_TextMessageReceived(object sender, TextMessageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new TextMessageReceivedEventHandler(msnConversation_TextMessageReceived), new Object[] { sender, e });
                return;
            }
            MakeVisible();
            MessageIn(e.Text, false);
        }

        private void aimSession_MessageReceived(Session sess, IM message)
        {
            if (message.ScreenName != strScreenName)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MessageReceivedHandler(aimSession_MessageReceived), new Object[] { sess, message });
                return;
            }
            MessageIn(message.Message, false);
        }
    }
}
