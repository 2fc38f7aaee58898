using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Mail;
using System.Runtime.InteropServices;

using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Media;
using System.Drawing.Imaging;
using nsoftware.IPWorksSSL;

namespace PelsaRel
{
    public class GChat : System.Windows.Forms.Form
    {
        public Boolean alive;
        public Xmpps Con;
        public String name;
        public int just = 1;
        public string Resource;
        private System.ComponentModel.IContainer components;
        private ImageList ilChat;
        public ImageList ilSmilies;
        private ToolTip toolTipProvider;
        protected Panel panFile;
        private Panel panHistory;
        private Panel panSend;
        protected TextBox tbChat;
        protected Khendys.Controls.ExRichTextBox rtbConversation;
        protected Label labStatus;
        private Panel panMin;
        private Panel panClose;
        private ImageList ilStrips;
        protected Label labName;
        private System.Windows.Forms.Timer StatusTimer;

        private Boolean blnMoving;
        private int MouseDownX, MouseDownY;
        protected string[] jids, names;

        private Boolean blPro, blHistory, blFSize;
        protected ListView lvParticipants;
        protected TreeView tvOnline;
        private ImageList ilStatus;
        private Panel panel2;

        [DllImport("User32.dll")]
        public static extern short GetKeyState(int keyCode);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GChat));
            this.ilChat = new System.Windows.Forms.ImageList(this.components);
            this.ilSmilies = new System.Windows.Forms.ImageList(this.components);
            this.toolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.panFile = new System.Windows.Forms.Panel();
            this.panHistory = new System.Windows.Forms.Panel();
            this.panSend = new System.Windows.Forms.Panel();
            this.tvOnline = new System.Windows.Forms.TreeView();
            this.ilStatus = new System.Windows.Forms.ImageList(this.components);
            this.rtbConversation = new Khendys.Controls.ExRichTextBox();
            this.tbChat = new System.Windows.Forms.TextBox();
            this.labStatus = new System.Windows.Forms.Label();
            this.panMin = new System.Windows.Forms.Panel();
            this.panClose = new System.Windows.Forms.Panel();
            this.ilStrips = new System.Windows.Forms.ImageList(this.components);
            this.labName = new System.Windows.Forms.Label();
            this.StatusTimer = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lvParticipants = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // ilChat
            // 
            this.ilChat.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilChat.ImageStream")));
            this.ilChat.TransparentColor = System.Drawing.Color.Transparent;
            this.ilChat.Images.SetKeyName(0, "littleblueman.png");
            this.ilChat.Images.SetKeyName(1, "littleGman.png");
            // 
            // ilSmilies
            // 
            this.ilSmilies.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilSmilies.ImageStream")));
            this.ilSmilies.TransparentColor = System.Drawing.Color.Transparent;
            this.ilSmilies.Images.SetKeyName(0, "happy.png");
            this.ilSmilies.Images.SetKeyName(1, "wink.png");
            this.ilSmilies.Images.SetKeyName(2, "sad.png");
            this.ilSmilies.Images.SetKeyName(3, "angry.png");
            this.ilSmilies.Images.SetKeyName(4, "confused.png");
            this.ilSmilies.Images.SetKeyName(5, "dude.png");
            this.ilSmilies.Images.SetKeyName(6, "shocked.png");
            this.ilSmilies.Images.SetKeyName(7, "silly.png");
            // 
            // panFile
            // 
            this.panFile.BackColor = System.Drawing.Color.Transparent;
            this.panFile.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarpaperclip1;
            this.panFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panFile.Location = new System.Drawing.Point(43, 341);
            this.panFile.Name = "panFile";
            this.panFile.Size = new System.Drawing.Size(30, 15);
            this.panFile.TabIndex = 14;
            this.toolTipProvider.SetToolTip(this.panFile, "Send a file");
            this.panFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panFile_MouseDown);
            this.panFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panFile_MouseClick);
            this.panFile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panFile_MouseUp);
            // 
            // panHistory
            // 
            this.panHistory.BackColor = System.Drawing.Color.Transparent;
            this.panHistory.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarhistory1;
            this.panHistory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panHistory.Location = new System.Drawing.Point(71, 341);
            this.panHistory.Name = "panHistory";
            this.panHistory.Size = new System.Drawing.Size(17, 15);
            this.panHistory.TabIndex = 15;
            this.toolTipProvider.SetToolTip(this.panHistory, "Get conversation history");
            this.panHistory.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panHistory_MouseDown);
            this.panHistory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panHistory_MouseClick);
            this.panHistory.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panHistory_MouseUp);
            // 
            // panSend
            // 
            this.panSend.BackColor = System.Drawing.Color.Transparent;
            this.panSend.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarsend1;
            this.panSend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panSend.Location = new System.Drawing.Point(24, 341);
            this.panSend.Name = "panSend";
            this.panSend.Size = new System.Drawing.Size(20, 15);
            this.panSend.TabIndex = 16;
            this.toolTipProvider.SetToolTip(this.panSend, "Send a Message");
            this.panSend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panSend_MouseDown);
            this.panSend.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panSend_MouseClick);
            this.panSend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panSend_MouseUp);
            // 
            // tvOnline
            // 
            this.tvOnline.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvOnline.ImageIndex = 0;
            this.tvOnline.ImageList = this.ilStatus;
            this.tvOnline.Location = new System.Drawing.Point(312, 39);
            this.tvOnline.Name = "tvOnline";
            this.tvOnline.SelectedImageIndex = 0;
            this.tvOnline.ShowLines = false;
            this.tvOnline.ShowPlusMinus = false;
            this.tvOnline.ShowRootLines = false;
            this.tvOnline.Size = new System.Drawing.Size(167, 252);
            this.tvOnline.TabIndex = 29;
            this.toolTipProvider.SetToolTip(this.tvOnline, "Double click to add to conference");
            this.tvOnline.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvOnline_MouseDoubleClick);
            this.tvOnline.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvOnline_AfterSelect);
            // 
            // ilStatus
            // 
            this.ilStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStatus.ImageStream")));
            this.ilStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.ilStatus.Images.SetKeyName(0, "green+man.png");
            this.ilStatus.Images.SetKeyName(1, "round.png");
            // 
            // rtbConversation
            // 
            this.rtbConversation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbConversation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbConversation.Font = new System.Drawing.Font("Lucida Console", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbConversation.HiglightColor = Khendys.Controls.RtfColor.White;
            this.rtbConversation.Location = new System.Drawing.Point(24, 39);
            this.rtbConversation.Name = "rtbConversation";
            this.rtbConversation.Size = new System.Drawing.Size(235, 296);
            this.rtbConversation.TabIndex = 1;
            this.rtbConversation.Text = "";
            this.rtbConversation.TextColor = Khendys.Controls.RtfColor.Black;
            this.rtbConversation.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtbConversation_LinkClicked);
            this.rtbConversation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbConversation_KeyDown);
            this.rtbConversation.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.rtbConversation_PreviewKeyDown);
            // 
            // tbChat
            // 
            this.tbChat.AllowDrop = true;
            this.tbChat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbChat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbChat.Location = new System.Drawing.Point(24, 363);
            this.tbChat.Multiline = true;
            this.tbChat.Name = "tbChat";
            this.tbChat.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbChat.Size = new System.Drawing.Size(235, 44);
            this.tbChat.TabIndex = 0;
            this.tbChat.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbChat_DragDrop);
            this.tbChat.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbChat_DragEnter);
            this.tbChat.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbChat_KeyUp);
            // 
            // labStatus
            // 
            this.labStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labStatus.AutoSize = true;
            this.labStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(190)))), ((int)(((byte)(192)))));
            this.labStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labStatus.Location = new System.Drawing.Point(26, 418);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(0, 12);
            this.labStatus.TabIndex = 4;
            // 
            // panMin
            // 
            this.panMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panMin.BackColor = System.Drawing.Color.Transparent;
            this.panMin.BackgroundImage = global::PelsaRel.Properties.Resources.min;
            this.panMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panMin.Location = new System.Drawing.Point(470, 12);
            this.panMin.Name = "panMin";
            this.panMin.Size = new System.Drawing.Size(9, 10);
            this.panMin.TabIndex = 17;
            this.panMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panMin_MouseDown);
            this.panMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panMin_MouseClick);
            this.panMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panMin_MouseUp);
            // 
            // panClose
            // 
            this.panClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panClose.BackColor = System.Drawing.Color.Transparent;
            this.panClose.BackgroundImage = global::PelsaRel.Properties.Resources.close;
            this.panClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panClose.Location = new System.Drawing.Point(485, 12);
            this.panClose.Name = "panClose";
            this.panClose.Size = new System.Drawing.Size(9, 10);
            this.panClose.TabIndex = 21;
            this.panClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseDown);
            this.panClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseClick);
            this.panClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseUp);
            // 
            // ilStrips
            // 
            this.ilStrips.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStrips.ImageStream")));
            this.ilStrips.TransparentColor = System.Drawing.Color.Transparent;
            this.ilStrips.Images.SetKeyName(0, "bluestrip.png");
            this.ilStrips.Images.SetKeyName(1, "graystrip.png");
            // 
            // labName
            // 
            this.labName.AutoSize = true;
            this.labName.BackColor = System.Drawing.Color.White;
            this.labName.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labName.Location = new System.Drawing.Point(22, 24);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(30, 12);
            this.labName.TabIndex = 23;
            this.labName.Text = "Name";
            // 
            // StatusTimer
            // 
            this.StatusTimer.Interval = 15000;
            this.StatusTimer.Tick += new System.EventHandler(this.StatusTimer_Tick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Location = new System.Drawing.Point(87, 341);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(172, 15);
            this.panel2.TabIndex = 30;
            // 
            // lvParticipants
            // 
            this.lvParticipants.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lvParticipants.BackgroundImage")));
            this.lvParticipants.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvParticipants.Location = new System.Drawing.Point(312, 297);
            this.lvParticipants.Name = "lvParticipants";
            this.lvParticipants.Size = new System.Drawing.Size(167, 176);
            this.lvParticipants.TabIndex = 28;
            this.lvParticipants.UseCompatibleStateImageBehavior = false;
            this.toolTipProvider.SetToolTip(this.lvParticipants, "Participants in conference");
            this.lvParticipants.View = System.Windows.Forms.View.List;
            // 
            // GChat
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(506, 498);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tvOnline);
            this.Controls.Add(this.lvParticipants);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.panClose);
            this.Controls.Add(this.panMin);
            this.Controls.Add(this.labStatus);
            this.Controls.Add(this.tbChat);
            this.Controls.Add(this.rtbConversation);
            this.Controls.Add(this.panSend);
            this.Controls.Add(this.panHistory);
            this.Controls.Add(this.panFile);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GChat";
            this.Text = "Chat";
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Chat_MouseUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Chat_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Chat_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Chat_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Chat_MouseDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public GChat(Xmpps XmppCon)
        {
            InitializeComponent();

            this.Text = "Group";

            labName.Text = "Group";
            Con = XmppCon;
            alive = true;

            notice();
        }

        protected void notice()
        {
            rtbConversation.AppendText("\r\n#########################################\r\n");
            rtbConversation.AppendText("  " +
                                        "NOTICE:\r\n");
            rtbConversation.AppendText("  " +
                                        "All messages on this system are logged \r\n" +
                                        "  by the Seltatec IM Firewall.\r\n");
            rtbConversation.AppendText("#########################################\r\n");
        }

        public void initName(string alias)
        {
            labName.Text = alias;
        }

        public void SetupHistory(Boolean Pro, Boolean Hist, Boolean size)
        {
            blPro = Pro;
            blHistory = Hist;
            blFSize = size;
        }

        public virtual void MessageIn(string Message, Boolean newmessage)
        {
            int i = Message.IndexOf(" ");
            string s = Message.Substring(0, i);
            for (int j = 0; j < jids.Length; j++)
            {
                if (jids[j] == s)
                {
                    showmessage(names[j],
                                Message.Substring(i, Message.Length - i));
                    break;
                }
            }
            labStatus.Text = "";
            if (newmessage == true)
            {
                this.Activate();
            }
        }

        public void time()
        {
            ClearStatusBar();
            labStatus.Text = "Last Message Received at " + DateTime.Now;
        }

        public void typing()
        {
            ClearStatusBar();
            labStatus.Text = this.Text + " is typing a message";

            StatusTimer.Enabled = true;
        }

        public void close(string jid, Boolean closing)
        {
            for (int i = 0; i < jids.Length; i++)
            {
                if (jids[i] == jid)
                {
                    jids[i] = "";
                    ClearStatusBar();
                    if (closing == true)
                    {
                        ClearStatusBar();
                        labStatus.Text = names[i] + " has closed the chat window";
                    }
                    else
                    {
                        ClearStatusBar();
                        labStatus.Text = names[i] + " has logged off";
                    }

                    foreach (ListViewItem lvi in lvParticipants.Items)
                    {
                        if (lvi.Text == names[i])
                        {
                            lvi.Remove();
                            break;
                        }
                    }

                    names[i] = "";
                    break;
                }
            }
        }

        public void ClearStatusBar()
        {
            labStatus.Text = "";
            labStatus.Invalidate();
            labStatus.Show();
        }

        protected void showmessage(string person, string message)
        {
            rtbConversation.AppendText("    ");
            if (person == "I said:")
            {
                rtbConversation.InsertImage(ilStrips.Images[0]);
            }
            else
            {
                rtbConversation.InsertImage(ilStrips.Images[1]);
            }

            rtbConversation.AppendText("\r\n");
            Color clr = new Color();
            if (person == "I said:")
            {
                rtbConversation.InsertImage(ilChat.Images[0]);
                clr = Color.FromArgb(0, 91, 171);
            }
            else
            {
                rtbConversation.InsertImage(ilChat.Images[1]);
                person += " said:";
                clr = Color.FromArgb(105, 106, 109);
            }

            if (person.Length > 24)
            {
                person = person.Substring(0, 16) + ".. said:";
            }
            else
            {
                int len = 26 - person.Length;
                for (int i = 0; i < len; i++)
                {
                    person += " ";
                }
            }
            int incr = rtbConversation.Text.Length;
            rtbConversation.AppendText(" " + person);
            string date = System.DateTime.Now.ToLongTimeString();
            rtbConversation.AppendText(" " + date + " ");
            rtbConversation.Select(incr + 1, (rtbConversation.Text.Length - incr + 1));
            rtbConversation.SelectionColor = clr;
            rtbConversation.AppendText("\r\n    ");
            if (person == "I said:")
            {
                rtbConversation.InsertImage(ilStrips.Images[0]);
            }
            else
            {
                rtbConversation.InsertImage(ilStrips.Images[1]);
            }
            incr = rtbConversation.Text.Length;

            if (person.Contains("I said:"))
            {
                message = message.Replace("/me", "/mei");
            }
            rtbConversation.AppendText("\r\n");
            int increm = smilies(message);
            if (increm > 0)
            {
                incr += increm;
            }
            rtbConversation.Select(incr, (rtbConversation.Text.Length - incr));
            rtbConversation.SelectionBackColor = Color.White;
            rtbConversation.SelectionColor = Color.Black;
            rtbConversation.Select(rtbConversation.Rtf.Length - 1, 1);
            rtbConversation.ScrollToCaret();
            rtbConversation.SelectionIndent = 0;
        }

        private int smilies(string message)
        {
            int pos = 0;
            int[] next = new int[15];
            int start = rtbConversation.Rtf.Length;
            int i;

            for (i = 0; i < 14; i++)
            {
                next[i] = -1;
            }

            if (message.Length == 1)
            {
                rtbConversation.AppendText(message);
                rtbConversation.AppendText("\r\n\r\n");
                return 0;
            }
            if (message.Length > 9 && message.Substring(0, 9) == "BROADCAST")
            {
                rtbConversation.AppendText(message.Substring(0, 9));
                rtbConversation.Select(rtbConversation.Text.Length - 9, 9);
                rtbConversation.SelectionColor = Color.Red;
                smilies(message.Remove(0, 9));
                rtbConversation.AppendText("\r\n\r\n");
                return 14;
            }
            if (message.Length > 3 && message.Substring(0, 4) == "/mei")
            {
                rtbConversation.AppendText("I");
                smilies(message.Remove(0, 4));
                return 5;
            }
            if (message.Length > 2 && message.Substring(0, 3) == "/me")
            {
                rtbConversation.AppendText(this.labName.Text);
                smilies(message.Remove(0, 3));
                return 5;
            }
            while (pos < message.Length - 1)
            {
                next[0] = message.IndexOf(":)", pos);
                next[1] = message.IndexOf(":-)", pos);
                next[2] = message.IndexOf(";)", pos);
                next[3] = message.IndexOf(";-)", pos);
                next[4] = message.IndexOf(":(", pos);
                next[5] = message.IndexOf(":-(", pos);
                next[6] = message.IndexOf("8o|", pos);
                next[7] = message.IndexOf(":|", pos);
                next[8] = message.IndexOf(":-|", pos);
                next[9] = message.IndexOf("B)", pos);
                next[10] = message.IndexOf("B-)", pos);
                next[11] = message.IndexOf(":o", pos);
                next[12] = message.IndexOf(":-o", pos);
                next[13] = message.IndexOf(":p", pos);
                next[14] = message.IndexOf(":-p", pos);
                int sum = 0;

                foreach (int n in next)
                {
                    sum += n;
                }

                if (sum > -15)
                {
                    int tmp = 1000000;
                    int count = -1;                                          // Checks where the next smilie in
                    // message is. And traces which smilie-type it is.
                    for (i = 0; i < next.Length; i++)
                    {
                        if (next[i] < tmp && next[i] > -1)
                        {
                            tmp = next[i];
                            count = i;
                        }
                    }
                    int icount = -1;
                    // Connects the right integer and smilie-type as
                    // string and image pos.

                    switch (count)
                    {
                        case 0:
                            icount = 0;
                            break;
                        case 1:
                            icount = 0;
                            break;
                        case 2:
                            icount = 1;
                            break;
                        case 3:
                            icount = 1;
                            break;
                        case 4:
                            icount = 2;
                            break;
                        case 5:
                            icount = 2;
                            break;
                        case 6:
                            icount = 3;
                            break;
                        case 7:
                            icount = 4;
                            break;
                        case 8:
                            icount = 4;
                            break;
                        case 9:
                            icount = 5;
                            break;
                        case 10:
                            icount = 5;
                            break;
                        case 11:
                            icount = 6;
                            break;
                        case 12:
                            icount = 6;
                            break;
                        case 13:
                            icount = 7;
                            break;
                        case 14:
                            icount = 7;
                            break;
                    } // End of switch

                    string tmp_str = "";
                    if (tmp < 2)
                    {
                        tmp = 0;
                        tmp_str = message.Substring(pos, (tmp - pos));
                        rtbConversation.AppendText(tmp_str);
                        rtbConversation.InsertImage(ilSmilies.Images[icount]);
                        pos = tmp + 3;
                    }
                    else
                    {
                        tmp_str = message.Substring(pos, tmp - pos);
                        rtbConversation.AppendText(tmp_str);
                        rtbConversation.InsertImage(ilSmilies.Images[icount]);
                        pos = tmp + 3;
                    }
                }
                else
                {
                    rtbConversation.AppendText(message.Substring(pos,
                        message.Length - pos));
                    pos = message.Length;
                }
            } // End of while

            rtbConversation.Select(start, rtbConversation.Rtf.Length - start);
            rtbConversation.SelectionIndent = 20;
            rtbConversation.AppendText("\r\n\r\n");
            return 0;
        }

        private void tbChat_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                tbChat.Text = tbChat.Text.Replace("\r\n", "");
                if (!e.Control && tbChat.Text != "\r\n") {
                    MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                    panSend_MouseClick(sender, me);
                }
            } else if (e.KeyCode == Keys.Escape) {
                Dispose();
            }
        }

        private void Chat_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                base.Dispose();
            }
        }

        protected virtual void Chat_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown)
            {
                foreach (string jid in jids)
                {
                    if (jid != null)
                    {
                        Con.MessageText = "G!r!o!u!p! c!l!o!s!e!";
                        Con.MessageType = XmppsMessageTypes.mtChat;
                        Con.MessageSubject = "G!r!o!u!p! c!l!o!s!e!";
                        Con.SendMessage(jid.Trim());
                    }
                }
                this.Text = "";
                this.Tag = "";
                name = "";
            }
        }

        private void tbChat_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (this.InvokeRequired)
            {
                DragDropDelegate dgtmp = new DragDropDelegate(tbChat_DragDrop);
                this.Invoke(dgtmp, new Object[] { sender, e });
            }
            else
            {
                Boolean blGo = false;
                ClassReg cReg = new ClassReg();
                Boolean desktop = cReg.ReadRegBool("File_Desktop", true),
                        mobile = cReg.ReadRegBool("File_Mobile", true);
                cReg.CloseReg();

                if (Resource == "")
                {
                    blGo = desktop;
                }
                else if (Resource == "Seltatec Instant Messenger" && desktop != false)
                {
                    blGo = true;
                }
                else if (Resource != "Seltatec Instant Messenger")
                {
                    if (mobile == true)
                    {
                        blGo = true;
                    }
                }

                if (blGo == true)
                {
                    string[] file = (string[])e.Data.GetData(DataFormats.FileDrop);
                    foreach (string jid in jids)
                    {
                        if (jid != null)
                        {
                            Boolean size = (blPro == true) && (blFSize == true);
                            Fileattach fa = new Fileattach(file, Con, size);
                            fa.Tag = jid;
                            fa.Show();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("You are unable to send files to this contact. Please contact your IT support staff", "Seltatec File Share");
                }
            }
        }

        private void tbChat_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private delegate void DragDropDelegate(object sender, System.Windows.Forms.DragEventArgs e);

        private delegate void Incoming(string name, string jid);
        public void SetIn(string name, string jid)
        {
            if (this.InvokeRequired)
            {
                Incoming ic = new Incoming(SetIn);
                this.Invoke(ic, new Object[] { name, jid });
            }
            else
            {
                this.Text = name;
                this.name = jid;
                this.Tag = jid;
                this.Visible = true;
            }
        }

        private delegate void SetDone(int i);
        public void finished(int i)
        {
            if (this.InvokeRequired)
            {
                SetDone done = new SetDone(finished);
                this.Invoke(done, new Object[] { i });
            }
            else
            {
                Close();
            }
        }

        private void panFile_MouseClick(object sender, MouseEventArgs e)
        {
            Boolean blGo = false;
            ClassReg cReg = new ClassReg();
            Boolean desktop = cReg.ReadRegBool("File_Desktop", true),
                    mobile = cReg.ReadRegBool("File_Mobile", true);
            cReg.CloseReg();

            if (Resource == "")
            {
                blGo = desktop;
            }
            else if (Resource == "Seltatec Instant Messenger" && desktop != false)
            {
                blGo = true;
            }
            else if (Resource != "Seltatec Instant Messenger")
            {
                if (mobile == true)
                {
                    blGo = true;
                }
            }

            if (blGo == true)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = "Select a File";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    foreach (string jid in jids)
                    {
                        if (jid != null)
                        {
                            Boolean size = (blPro == true) && (blFSize == true);
                            Fileattach fa = new Fileattach(ofd.FileNames, Con, size);
                            fa.Tag = jid;
                            fa.Show();
                        }
                    }
                }
                ofd.Dispose();
            }
            else
            {
                MessageBox.Show("You are unable to send files to this contact. Please contact your IT support staff", "Seltatec File Share");
            }
        }

        private void panFile_MouseDown(object sender, MouseEventArgs e)
        {
            panFile.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarpaperclip2;
        }

        private void panFile_MouseUp(object sender, MouseEventArgs e)
        {
            panFile.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarpaperclip1;
        }

        private void panHistory_MouseClick(object sender, MouseEventArgs e)
        {
            if (blHistory && blPro)
            {
                Fileattach ofd = new Fileattach(true, HistoryConnection());
                ofd.Tag = this.Tag;
                ofd.Show();
            }
            else if (blPro)
            {
                MessageBox.Show("Chat history is disabled. Please contact your administrator.");
            }
            else
            {
                MessageBox.Show("Chat History is not available in PelsaRel Lite. Please contact your administrator to upgrade.");
            }
        }

        protected virtual Xmpps HistoryConnection()
        {
            return Con;
        }

        private void panHistory_MouseDown(object sender, MouseEventArgs e)
        {
            panHistory.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarhistory1;
        }

        private void panHistory_MouseUp(object sender, MouseEventArgs e)
        {
            panHistory.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarhistory;
        }

        private void panSend_MouseDown(object sender, MouseEventArgs e)
        {
            panSend.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarsend1;
        }

        private void panSend_MouseUp(object sender, MouseEventArgs e)
        {
            panSend.BackgroundImage = global::PelsaRel.Properties.Resources.bluebarsend;
        }

        private void rtbConversation_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            string link = e.LinkText;
            if (link != null && link.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
            {
                link = "http://" + link;
            }
            Uri uri;
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
            {
                return;
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps &&
                uri.Scheme != Uri.UriSchemeFtp && uri.Scheme != Uri.UriSchemeMailto)
            {
                return;
            }
            System.Diagnostics.Process.Start(uri.AbsoluteUri);
        }

        private void rtbConversation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Dispose();
                return;
            }
            if (e.Control) return;

            e.SuppressKeyPress = true;

            if (e.KeyCode != Keys.ShiftKey)
            {
                if (GetKeyState((int)Keys.CapsLock) == 1)
                {
                    tbChat.Text += e.KeyCode.ToString();
                }
                else if (e.KeyCode.ToString().ToLower() != "capital")
                {
                    tbChat.Text += e.KeyCode.ToString().ToLower();
                }
            }

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void rtbConversation_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Dispose();
            }
        }

        protected virtual void panSend_MouseClick(object sender, MouseEventArgs e)
        {
            string members = "";
            if (tbChat.Text.Length > 0)
            {
                foreach (string jid in jids)
                {
                    if (jid != null)
                    {
                        try
                        {
                            Con.MessageText = "G!r!o!u!p! " + tbChat.Text;
                            Con.MessageType = XmppsMessageTypes.mtChat;
                            Con.MessageSubject = "";
                            Con.SendMessage(jid);
                            members += jid + "@" + Con.Config("Domain") + " ";
                        }
                        catch
                        {
                            MessageBox.Show("Unable to send message.", "PelsaRel");
                        }
                    }
                }
                try
                {
                    Con.MessageSubject = "GROUP";
                    Con.MessageType = XmppsMessageTypes.mtChat;
                    Con.MessageText = Con.User + "@" + Con.Config("Domain") + "|" + members + "|" +
                                    tbChat.Text;
                    Con.SendMessage("server@" +
                                    Con.Config("Domain"));
                    if (frmMain.intAdminOnline == 1)
                    {
                        Con.MessageSubject = "GROUP";
                        Con.MessageType = XmppsMessageTypes.mtChat;
                        Con.MessageText = "GROUP " + members + "|" +
                                    tbChat.Text;
                        Con.SendMessage(frmMain.strAdminUser);
                    }
                }
                catch
                {
                }
                showmessage("I said:", tbChat.Text);
                tbChat.Text = "";
                tbChat.Focus();
            }
        }

        private void panMin_MouseClick(object sender, MouseEventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void panMin_MouseDown(object sender, MouseEventArgs e)
        {
            panMin.BackgroundImage = global::PelsaRel.Properties.Resources.whitemin;
        }

        private void panMin_MouseUp(object sender, MouseEventArgs e)
        {
            panMin.BackgroundImage = global::PelsaRel.Properties.Resources.min;
        }

        private void panClose_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
        }

        private void panClose_MouseDown(object sender, MouseEventArgs e)
        {
            panClose.BackgroundImage = global::PelsaRel.Properties.Resources.whiteclose;
        }

        private void panClose_MouseUp(object sender, MouseEventArgs e)
        {
            panClose.BackgroundImage = global::PelsaRel.Properties.Resources.close;
        }

        private void Chat_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                blnMoving = true;
                MouseDownX = e.X;
                MouseDownY = e.Y;
            }
        }

        private void Chat_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                blnMoving = false;
            }
        }

        private void Chat_MouseMove(object sender, MouseEventArgs e)
        {
            if (blnMoving)
            {
                Point newlocation = new Point();
                newlocation.X = this.Location.X + (e.X - MouseDownX);
                newlocation.Y = this.Location.Y + (e.Y - MouseDownY);
                this.Location = newlocation;
            }
        }

        private void StatusTimer_Tick(object sender, EventArgs e)
        {
            labStatus.Text = "";
            StatusTimer.Enabled = false;
        }

        private delegate void UserMessage(string message);
        public void UserMessages(string Message)
        {
            if (this.InvokeRequired)
            {
                UserMessage um = new UserMessage(UserMessages);
                this.Invoke(um, new Object[] { Message });
            }
            else
            {
                tbChat.Text = Message;
                MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                panSend_MouseClick(new Object(), me);
            }
        }


        private void btnHappy_Click(object sender, EventArgs e)
        {
            tbChat.Text += " :) ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void btnWink_Click(object sender, EventArgs e)
        {
            tbChat.Text += " ;) ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void btnSad_Click(object sender, EventArgs e)
        {
            tbChat.Text += " :( ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void btnAngry_Click(object sender, EventArgs e)
        {
            tbChat.Text += " 8o| ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void btnConfused_Click(object sender, EventArgs e)
        {
            tbChat.Text += " :| ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void btnDude_Click(object sender, EventArgs e)
        {
            tbChat.Text += " B) ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void btnShocked_Click(object sender, EventArgs e)
        {
            tbChat.Text += " :o ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        private void btnSilly_Click(object sender, EventArgs e)
        {
            tbChat.Text += " :p ";

            tbChat.Select();
            tbChat.Select(tbChat.Text.Length, 0);
        }

        public void SetJids(string[] strjids, string[] strnames, int len)
        {
            jids = new string[Con.BuddyCount];
            names = new string[Con.BuddyCount];
            for (int i = 0; i < len; i++)
            {
                jids[i] = strjids[i];
                names[i] = strnames[i];
                lvParticipants.Items.Add(names[i]);
            }
        }

        public void setTree(TreeNode tnGroup)
        {
            tvOnline.Nodes.Clear();
            tvOnline.Nodes.Add(tnGroup);
            tvOnline.Nodes[0].ImageIndex = 1;
            foreach (TreeNode tnSubGroup in tvOnline.Nodes[0].Nodes)
            {
                tnSubGroup.ImageIndex = 1;
                foreach (TreeNode tnUser in tnSubGroup.Nodes)
                {
                    tnUser.ImageIndex = 0;
                }
            }
            tvOnline.ExpandAll();
        }

        private void tvOnline_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvOnline.SelectedNode == null)
            {
                return;
            }

            if (tvOnline.SelectedNode.ImageIndex == 1)
            {
                return;
            }

            foreach (ListViewItem lvi in lvParticipants.Items)
            {
                if (lvi.Text == tvOnline.SelectedNode.Text)
                {
                    return;
                }
            }

            TreeNode tnSelectedNode = tvOnline.SelectedNode;
            string strTmp = "G!r!o!u!p!C!h!a!t! ";
            for (int i = 0; i < jids.Length; i++)
            {
                if (jids[i] != null && jids[i] != "")
                {
                    Con.MessageText = "G!r!o!u!p!A!d!d! " + tnSelectedNode.Tag + " " + tnSelectedNode.Text;
                    Con.MessageType = XmppsMessageTypes.mtChat;
                    Con.MessageSubject = "";
                    Con.SendMessage(jids[i]);
                    strTmp += jids[i] + " ";
                }
            }
            Con.MessageText = strTmp + Con.User;
            Con.MessageType = XmppsMessageTypes.mtChat;
            Con.MessageSubject = "";
            Con.SendMessage(tnSelectedNode.Tag.ToString());
            addParticipant(tnSelectedNode.Tag.ToString(), tnSelectedNode.Text);
        }

        public void addParticipant(string jid, string name)
        {
            for (int i = 0; i < jids.Length; i++)
            {
                if (jids[i] == null || jids[i] == "")
                {
                    jids[i] = jid;
                    names[i] = name.Trim();
                    lvParticipants.Items.Add(name.Trim());
                    lvParticipants.Sort();
                    return;
                }
            }
        }

        private void tvOnline_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvOnline.SelectedNode != null)
            {
                tvOnline.SelectedNode.SelectedImageIndex = tvOnline.SelectedNode.ImageIndex;
            }
        }

    }
}
