/*
 * A modal settings dialog that receives the saved settings through one long constructor, copies
 * them into its tabbed controls, and keeps dependent controls enabled or visible as check boxes
 * change. After the dialog closes with OK, outside code reads the results from the public controls
 * and the three auto-reply accessor methods. The OK handler asks the user to confirm a change to
 * the company or server box and puts the old value back if they decline. A separate tab runs three
 * connection checks through ClassIPTest and shows each result as coloured text and a tick or cross
 * image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Media;
using System.ComponentModel;
using System.Diagnostics;

namespace PelsaRel
{
    public class Options : Form
    {
        private string strOriginalUsername = "";
        private string strOriginalPassword = "";
        /// <summary>
        /// Starting value of the company box: strCompanyID when hosted, otherwise strServer.
        /// btnOK_Click compares the box against it and writes it back when the user declines the
        /// change.
        /// </summary>
        private string strOriginalCompanyServerID = "";
        Label lblVersion;

        /// <summary>
        /// Session credentials that the "Use Current Details" link copies into the auto-logon
        /// boxes. The username is stored with any '_' suffix already removed.
        /// </summary>
        private string strActiveUsername ="";
        private string strActivePassword = "";
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Label labAutoReply;
        private CheckBox cbAwayReply;
        private CheckBox cbAlwaysReply;
        private TabPage tpIM;
        private GroupBox gbMSN;
        /// <summary>
        /// This field is public, like the other public check boxes, text boxes and nudTimeLimit, so
        /// code outside the form can read the edited values straight from the controls. The form
        /// keeps no separate copy of them.
        /// </summary>
        public CheckBox cbAllowMSN;
        private Label labMSNPass;
        private Label labMSNUSer;
        public TextBox tbMSNPass;
        public TextBox tbMSNUser;
        private GroupBox gbGoogleLogon;
        public CheckBox cbAllowGoogle;
        private Label lblGPass;
        private Label lblGUser;
        public TextBox tbGPass;
        public TextBox tbGUser;
        private Panel panNotice;
        private Label labNotice6;
        private Label labNotice5;
        private TabPage tpAbout;
        private Panel panAbout;
        private Panel panSupport;
        private TabPage tpTest;
        private Button btnTest;
        private GroupBox gbTest;
        private Label labWeb;
        private Label labFtp;
        private Label labMessaging;
        private Label labTestWeb;
        private Label labTestFile;
        private Label labTestXmpp;
        private TabControl tcOptions;
        private Panel panShreak;
        private Label labAdmin2;
        private Label labAdmin;
        private Panel panWeb;
        private Panel panFtp;
        private Panel panXmpp;
        private Label labWeb2;
        private Label labFtp2;
        private Label labMessaging2;
        private TabPage tpSeltatec;
        private GroupBox gpCompany;
        public TextBox tbxCompanyID;
        private Label lblCompanyID;
        private GroupBox gbAutoLogon;
        private LinkLabel linklblUseCurrent;
        public CheckBox cbAutoLogon;
        private Label lblPassword;
        private Label lblUsername;
        public TextBox tbxPassword;
        public TextBox tbxUsername;
        private GroupBox gbMisc;
        public CheckBox cbAudioAlerts;
        public CheckBox cbHideOfflineContacts;
        private GroupBox gbAutoAway;
        private Label lblTimeLimit;
        public CheckBox cbAutoAway;
        public NumericUpDown nudTimeLimit;
        private TabPage tpReply;
        private GroupBox gpAutoReply;
        private Panel panNotice2;
        private Label labNotice3;
        private TextBox tbAutoReply;
        private Label labNotice4;
        private GroupBox gbAIM;
        public CheckBox cbAIM;
        private Label labAIMPass;
        private Label labAIMUser;
        public TextBox tbAIMPass;
        public TextBox tbAIMUser;
        public TextBox tbDomain;
        private Label labDomain;
        public CheckBox cbAutoLogOut;
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private IContainer components;

    
        /// <summary>
        /// Sets every control from the arguments, one after another. strCurrentUsername must not be
        /// null, because Contains is called on it. blIsHosted chooses whether the company box shows
        /// strCompanyID or strServer. When not hosted, the realm row is also shown and filled from
        /// strDomain.
        /// </summary>
        public Options(bool blAutoAway, int intMinutes, bool blAutoLogon, bool blIsHosted, string strUsername, string strPassword, string strCurrentUsername, string strCurrentPassword, string strCompanyID, string strServer, string strDomain, bool blAudioAlerts, bool blHideOfflineContacts, double dblVersion, bool blAutoReply, string strReply, bool blAutoReplyAway, bool blAutoReplyAlways, bool blGoogle,  bool blEnableGoogle, string strGoogleUser, string strGooglePass, bool blMSN, bool blEnableMSN, string strMSNUser, string strMSNPass, bool blAIM, bool blEnableAIM, string strAIMUser, string strAIMPass, bool blPro, bool blAutoLogOut)
		{
			// Must run first: it creates every control field used below, and each of them is null
			// until then.
			InitializeComponent();

            strOriginalUsername = strUsername;
            strOriginalPassword = strPassword;

            // "abc_1" gives "abc"; a name without '_' (not hosted) stays whole.
            strActiveUsername = strCurrentUsername;
            if (strCurrentUsername.Contains("_"))
            {
                strActiveUsername = strCurrentUsername.Substring(0, strCurrentUsername.IndexOf("_"));
            }
            strActivePassword = strCurrentPassword;

            // The realm label and box start hidden in the designer. Only the non-hosted path makes
            // them visible and relabels the company field.
            if (!blIsHosted)
            {
                lblCompanyID.Text = "Seltatec Server";
                strOriginalCompanyServerID = strServer;
                labDomain.Visible=true;
                tbDomain.Visible=true;
            }
            else
            {
                strOriginalCompanyServerID = strCompanyID;
            }

            // set components status from options sent in

			if (blAutoAway)
			{
				// Setting Checked raises cbAutoAway_CheckedChanged only when the value actually
				// changes. Setting Enabled directly keeps the minutes box correct even when
				// Checked stays at its default of false and no event fires.
				cbAutoAway.Checked = true;
				nudTimeLimit.Enabled = true;
			}
			else
			{
				cbAutoAway.Checked = false;
				nudTimeLimit.Enabled = false;
			}

			// nudTimeLimit accepts only 1 to 30, as set in InitializeComponent. Any other
			// intMinutes makes this assignment throw ArgumentOutOfRangeException.
			nudTimeLimit.Value = intMinutes;

			if (blAutoLogon)
			{
				cbAutoLogon.Checked = true;
				tbxUsername.Enabled = true;
				tbxPassword.Enabled = true;
				linklblUseCurrent.Visible = true;
			}
			else
			{
				cbAutoLogon.Checked = false;
				tbxUsername.Enabled = false;
				tbxPassword.Enabled = false;
				linklblUseCurrent.Visible = false;
			}

			// The boxes are filled even when auto-logon is off. Disabled boxes still show the
			// saved credentials, and checking the box later enables them with those values.
			tbxUsername.Text = strUsername;
			tbxPassword.Text = strPassword;
			if (blIsHosted)
				tbxCompanyID.Text = strCompanyID;
			else
			{
				tbxCompanyID.Text = strServer;
				tbDomain.Text = strDomain;
			}

			if (blAudioAlerts)
				cbAudioAlerts.Checked = true;
			else
				cbAudioAlerts.Checked = false;

			if (blHideOfflineContacts)
				cbHideOfflineContacts.Checked = true;
			else
				cbHideOfflineContacts.Checked=false;

            if (blAutoLogOut)
                cbAutoLogOut.Checked = true;
            else
                cbAutoLogOut.Checked = false;

            // The double is formatted with its default ToString in the current culture. For 2.5
            // the label ends in "2.5", or in "2,5" under a culture that uses a comma.
            lblVersion.Text = "PelsaRel Version " + dblVersion;

            // When auto-reply is off, the whole group hides and panNotice2's notice stays in view.
            // When it is on, the notice hides and the saved message and flags load.
            if (!blAutoReply)
            {
                gpAutoReply.Visible = false;
                
            }
            else
            {
                panNotice2.Visible = false;
                tbAutoReply.Text = strReply;
                // Order matters here. If blAutoReplyAlways is true, its handler checks
                // cbAwayReply. Setting cbAwayReply to false on the next line then fires
                // cbAwayReply_CheckedChanged, which checks it again. So always=true with
                // away=false ends with both boxes checked.
                cbAlwaysReply.Checked = blAutoReplyAlways;
                cbAwayReply.Checked = blAutoReplyAway;
            }

            // A network group shows only when both its flag and blPro are true. The "not enabled"
            // notice is hidden as soon as any group shows.
            if (blGoogle == true && blPro != false)
            {
                panNotice.Visible = false;
                gbGoogleLogon.Visible = true;
                tbGUser.Text = strGoogleUser;
                tbGPass.Text = strGooglePass;
                if (blEnableGoogle)
                {
                    cbAllowGoogle.Checked = true;
                    tbGPass.Enabled = true;
                    tbGUser.Enabled = true;

                }
                else
                {
                    cbAllowGoogle.Checked = false;
                    tbGPass.Enabled = false;
                    tbGUser.Enabled = false;
                }
            }
            else
               gbGoogleLogon.Visible = false;

            // By default the designer stacks the groups at y=3 for gbGoogleLogon, y=114 for gbMSN
            // and y=225 for gbAIM. The moves below close the gaps left by hidden groups.
            if (blAIM == true && blPro != false)
            {
                panNotice.Visible = false;
                gbAIM.Visible = true;

                tbAIMUser.Text = strAIMUser;
                tbAIMPass.Text = strAIMPass;
                if (blEnableAIM)
                {
                    cbAIM.Checked = true;
                    tbAIMPass.Enabled = true;
                    tbAIMUser.Enabled = true;

                }
                else
                {
                    cbAIM.Checked = false;
                    tbAIMPass.Enabled = false;
                    tbAIMUser.Enabled = false;
                }


                // Traced cases: if MSN is hidden and Google is shown, AIM moves to y=114. If both
                // are hidden, AIM moves to y=3. If MSN is shown but Google is hidden, AIM takes
                // MSN's y=114, and the MSN block then moves gbMSN to y=3.
                if (blMSN == false)
                {
                    // This must run before the MSN block below. That block can move gbMSN, and
                    // then this line would copy the new position instead of MSN's designer slot.
                    gbAIM.Location = this.gbMSN.Location;
                    if (blGoogle == false)
                        gbAIM.Location = gbGoogleLogon.Location;
                }
                else if (blGoogle == false)
                    gbAIM.Location = gbMSN.Location;

            }
            else
                gbAIM.Visible = false;

            if (blMSN == true && blPro != false)
            {
                panNotice.Visible = false;
                gbMSN.Visible = true;

                tbMSNUser.Text = strMSNUser;
                tbMSNPass.Text = strMSNPass;
                if (blEnableMSN)
                {
                    cbAllowMSN.Checked = true;
                    tbMSNPass.Enabled = true;
                    tbMSNUser.Enabled = true;

                }
                else
                {
                    cbAllowMSN.Checked = false;
                    tbMSNPass.Enabled = false;
                    tbMSNUser.Enabled = false;
                }

                // With Google hidden, MSN moves up into Google's slot at y=3. With Google shown,
                // MSN stays at y=114.
                if (blGoogle == false)
                    gbMSN.Location = gbGoogleLogon.Location;

            }
            else
                gbMSN.Visible = false;

		}

        /// <summary>
        /// Standard Form disposal. It releases components when disposing is true, then lets the
        /// base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Example: the box started as "abc" and now holds "abd". If the user answers Yes, the
		/// dialog closes with OK. If the user answers No, the box goes back to "abc" and the form
		/// stays open. An unchanged box closes with OK without asking.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
            if (strOriginalCompanyServerID != tbxCompanyID.Text)
            {
                if (MessageBox.Show("Changing ID may prevent you from logging on to PelsaRel." + "\n" + "Are you sure you want to change this setting?", "ID changed", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Assigning DialogResult on a modal form closes it, and ShowDialog returns
                    // this value.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // DialogResult is left unset here, so the form stays open with the original
                    // value restored for further editing.
                    tbxCompanyID.Text = strOriginalCompanyServerID;
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
		}

		/// <summary>
		/// The designer also sets btnCancel.DialogResult to Cancel, so the dialog closes with
		/// Cancel whether or not this handler runs.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
            DialogResult = DialogResult.Cancel;
		}		

		/// <summary>
		/// The minutes box can be edited only while auto-away is checked. The constructor applies
		/// the same rule for the starting state.
		/// </summary>
		private void cbAutoAway_CheckedChanged(object sender, EventArgs e)
		{
			if (cbAutoAway.Checked)
				nudTimeLimit.Enabled = true;
			else
				nudTimeLimit.Enabled = false;
		}

		/// <summary>
		/// These enabled and visible states mirror the constructor's initial setup. The link shows
		/// only while the credential boxes are editable.
		/// </summary>
		private void cbAutoLogon_CheckedChanged(object sender, EventArgs e)
		{
			if (cbAutoLogon.Checked)
			{
				tbxUsername.Enabled = true;
				tbxPassword.Enabled = true;
				linklblUseCurrent.Visible = true;
			}
			else
			{
				tbxUsername.Enabled = false;
				tbxPassword.Enabled = false;
				linklblUseCurrent.Visible = false;
			}
		}

		/// <summary>
		/// Selecting the whole text on entry means typing replaces the value. The password and
		/// company handlers below do the same.
		/// </summary>
		private void tbxUsername_Enter(object sender, EventArgs e)
		{
			tbxUsername.SelectionStart = 0;
			tbxUsername.SelectionLength = tbxUsername.Text.Length;
		}

		private void tbxPassword_Enter(object sender, EventArgs e)
		{
			tbxPassword.SelectionStart = 0;
			tbxPassword.SelectionLength = tbxPassword.Text.Length;
		}

		private void tbxCompanyID_Enter(object sender, EventArgs e)
		{
			tbxCompanyID.SelectionStart = 0;
			tbxCompanyID.SelectionLength = tbxCompanyID.Text.Length;
		}

		/// <summary>
		/// This overwrites both boxes with the session credentials, the username already cut at
		/// '_'. The Enabled check matters because Focus does nothing useful on a disabled box. In
		/// normal use the link is visible only while auto-logon is checked, which also enables the
		/// box.
		/// </summary>
		private void linklblUseCurrent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			tbxUsername.Text = strActiveUsername;
			tbxPassword.Text = strActivePassword;
			if (tbxUsername.Enabled)
				tbxUsername.Focus();
		}

        /// <summary>
        /// This and the next two methods read the live controls. Call them after the dialog closes
        /// but before it is disposed.
        /// </summary>
        public string AutoReplyMessage()
        {
            return tbAutoReply.Text;
        }

        public bool AutoReplyAway()
        {
            return cbAwayReply.Checked;
        }
        
        public bool AutoReplyAlways()
        {
            return cbAlwaysReply.Checked;
        }

        /// <summary>
        /// Stops cbAwayReply from being unchecked while cbAlwaysReply is checked. Re-checking it
        /// raises this event once more, and that second call changes nothing.
        /// </summary>
        private void cbAwayReply_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAlwaysReply.Checked) 
            {
                cbAwayReply.Checked = true;
            }
        }

        /// <summary>
        /// Checking Always forces Away on. Unchecking Always leaves Away as it is, so the user must
        /// clear it separately.
        /// </summary>
        private void cbAlwaysReply_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAlwaysReply.Checked)
            {
                cbAwayReply.Checked = true;
            }
        }

        /// <summary>
        /// The credential boxes for this network are editable only while its enable box is checked.
        /// The MSN and AIM handlers below follow the same pattern.
        /// </summary>
        private void cbAllowGoogle_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAllowGoogle.Checked)
            {
                tbGUser.Enabled = true;
                tbGPass.Enabled = true;
            }
            else
            {
                tbGUser.Enabled = false;
                tbGPass.Enabled = false;
            }
        }

        private void cbAllowMSN_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAllowMSN.Checked)
            {
                tbMSNUser.Enabled = true;
                tbMSNPass.Enabled = true;
            }
            else
            {
                tbMSNUser.Enabled = false;
                tbMSNPass.Enabled = false;
            }
        }

        private void cbAIM_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAIM.Checked)
            {
                tbAIMUser.Enabled = true;
                tbAIMPass.Enabled = true;
            }
            else
            {
                tbAIMUser.Enabled = false;
                tbAIMPass.Enabled = false;
            }
        }

        /// <summary>
        /// Process.Start hands the fixed help-desk address to the shell, which opens it in the
        /// default browser.
        /// </summary>
        private void panSupport_MouseClick(object sender, MouseEventArgs e)
        {
            System.Diagnostics.Process.Start("http://helpdesk.example");
        }

        /// <summary>
        /// Each click creates a new ClassIPTest and runs its checks in order: messaging, file, then
        /// web. Each result sets a green or red status line, a firewall-port hint that is cleared
        /// on success, and a tick or cross image, so a second run overwrites the first.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            ClassIPTest test = new ClassIPTest();

            bool xmpp = test.CheckXMPP();
            if (xmpp)
            {
                this.labMessaging.ForeColor = System.Drawing.Color.Green;
                this.labMessaging.Text = "Connection to Messaging Server is up.";
                this.labMessaging2.Text = "";
                // The images come from the project's embedded resources through
                // Properties.Resources.
                this.panXmpp.BackgroundImage = PelsaRel.Properties.Resources.greentick;
            }
            else
            {
                this.labMessaging.ForeColor = System.Drawing.Color.Red;
                this.labMessaging.Text = "Connection to Messaging Server is down.";
                this.labMessaging2.Text = "Check Firewall port 5222.";
                this.panXmpp.BackgroundImage = PelsaRel.Properties.Resources.redcross;
            }
            bool ftp = test.CheckFtp();
            if (ftp)
            {
                this.labFtp.ForeColor = System.Drawing.Color.Green;
                this.labFtp.Text = "Connection to File Server is up.";
                this.labFtp2.Text = "";
                this.panFtp.BackgroundImage = PelsaRel.Properties.Resources.greentick;
            }
            else
            {
                this.labFtp.ForeColor = System.Drawing.Color.Red;
                this.labFtp.Text = "Connection to File Server is down.";
                this.labFtp2.Text = "Check Firewall ports 21 and 22.";
                this.panFtp.BackgroundImage = PelsaRel.Properties.Resources.redcross;
            }
            bool web = test.CheckWeb();
            if (web)
            {
                this.labWeb.ForeColor = System.Drawing.Color.Green;
                this.labWeb.Text = "Connection to Web Server is up.";
                this.labWeb2.Text = "";
                this.panWeb.BackgroundImage = PelsaRel.Properties.Resources.greentick;
            }
            else
            {
                this.labWeb.ForeColor = System.Drawing.Color.Red;
                this.labWeb.Text = "Connection to Web Server is down.";
                this.labWeb2.Text = "Check Firewall port 80.";
                this.panWeb.BackgroundImage = PelsaRel.Properties.Resources.redcross;
            }

            // The administrator hint and image show if any one of the three checks fails, and hide once all pass.
            if (!xmpp || !ftp || !web)      
            {
                this.labAdmin.Visible = true;
                this.labAdmin2.Visible = true;
                this.panShreak.Visible = true;
            }
            else
            {
                this.labAdmin.Visible = false;
                this.labAdmin2.Visible = false;
                this.panShreak.Visible = false;
            }
            

        }
                                   

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tcOptions = new System.Windows.Forms.TabControl();
            this.tpSeltatec = new System.Windows.Forms.TabPage();
            this.gpCompany = new System.Windows.Forms.GroupBox();
            this.tbDomain = new System.Windows.Forms.TextBox();
            this.labDomain = new System.Windows.Forms.Label();
            this.tbxCompanyID = new System.Windows.Forms.TextBox();
            this.lblCompanyID = new System.Windows.Forms.Label();
            this.gbAutoLogon = new System.Windows.Forms.GroupBox();
            this.linklblUseCurrent = new System.Windows.Forms.LinkLabel();
            this.cbAutoLogon = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUsername = new System.Windows.Forms.Label();
            this.tbxPassword = new System.Windows.Forms.TextBox();
            this.tbxUsername = new System.Windows.Forms.TextBox();
            this.gbMisc = new System.Windows.Forms.GroupBox();
            this.cbAutoLogOut = new System.Windows.Forms.CheckBox();
            this.cbAudioAlerts = new System.Windows.Forms.CheckBox();
            this.cbHideOfflineContacts = new System.Windows.Forms.CheckBox();
            this.gbAutoAway = new System.Windows.Forms.GroupBox();
            this.lblTimeLimit = new System.Windows.Forms.Label();
            this.cbAutoAway = new System.Windows.Forms.CheckBox();
            this.nudTimeLimit = new System.Windows.Forms.NumericUpDown();
            this.lblVersion = new System.Windows.Forms.Label();
            this.tpReply = new System.Windows.Forms.TabPage();
            this.panNotice2 = new System.Windows.Forms.Panel();
            this.labNotice4 = new System.Windows.Forms.Label();
            this.labNotice3 = new System.Windows.Forms.Label();
            this.gpAutoReply = new System.Windows.Forms.GroupBox();
            this.cbAwayReply = new System.Windows.Forms.CheckBox();
            this.cbAlwaysReply = new System.Windows.Forms.CheckBox();
            this.tbAutoReply = new System.Windows.Forms.TextBox();
            this.labAutoReply = new System.Windows.Forms.Label();
            this.tpIM = new System.Windows.Forms.TabPage();
            this.gbAIM = new System.Windows.Forms.GroupBox();
            this.cbAIM = new System.Windows.Forms.CheckBox();
            this.labAIMPass = new System.Windows.Forms.Label();
            this.labAIMUser = new System.Windows.Forms.Label();
            this.tbAIMPass = new System.Windows.Forms.TextBox();
            this.tbAIMUser = new System.Windows.Forms.TextBox();
            this.panNotice = new System.Windows.Forms.Panel();
            this.labNotice6 = new System.Windows.Forms.Label();
            this.labNotice5 = new System.Windows.Forms.Label();
            this.gbMSN = new System.Windows.Forms.GroupBox();
            this.cbAllowMSN = new System.Windows.Forms.CheckBox();
            this.labMSNPass = new System.Windows.Forms.Label();
            this.labMSNUSer = new System.Windows.Forms.Label();
            this.tbMSNPass = new System.Windows.Forms.TextBox();
            this.tbMSNUser = new System.Windows.Forms.TextBox();
            this.gbGoogleLogon = new System.Windows.Forms.GroupBox();
            this.cbAllowGoogle = new System.Windows.Forms.CheckBox();
            this.lblGPass = new System.Windows.Forms.Label();
            this.lblGUser = new System.Windows.Forms.Label();
            this.tbGPass = new System.Windows.Forms.TextBox();
            this.tbGUser = new System.Windows.Forms.TextBox();
            this.tpTest = new System.Windows.Forms.TabPage();
            this.btnTest = new System.Windows.Forms.Button();
            this.gbTest = new System.Windows.Forms.GroupBox();
            this.labMessaging2 = new System.Windows.Forms.Label();
            this.labFtp2 = new System.Windows.Forms.Label();
            this.labWeb2 = new System.Windows.Forms.Label();
            this.labAdmin2 = new System.Windows.Forms.Label();
            this.labAdmin = new System.Windows.Forms.Label();
            this.panWeb = new System.Windows.Forms.Panel();
            this.panFtp = new System.Windows.Forms.Panel();
            this.panXmpp = new System.Windows.Forms.Panel();
            this.labTestWeb = new System.Windows.Forms.Label();
            this.labTestFile = new System.Windows.Forms.Label();
            this.labTestXmpp = new System.Windows.Forms.Label();
            this.labWeb = new System.Windows.Forms.Label();
            this.labFtp = new System.Windows.Forms.Label();
            this.labMessaging = new System.Windows.Forms.Label();
            this.tpAbout = new System.Windows.Forms.TabPage();
            this.panShreak = new System.Windows.Forms.Panel();
            this.panAbout = new System.Windows.Forms.Panel();
            this.panSupport = new System.Windows.Forms.Panel();
            this.tcOptions.SuspendLayout();
            this.tpSeltatec.SuspendLayout();
            this.gpCompany.SuspendLayout();
            this.gbAutoLogon.SuspendLayout();
            this.gbMisc.SuspendLayout();
            this.gbAutoAway.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeLimit)).BeginInit();
            this.tpReply.SuspendLayout();
            this.panNotice2.SuspendLayout();
            this.gpAutoReply.SuspendLayout();
            this.tpIM.SuspendLayout();
            this.gbAIM.SuspendLayout();
            this.panNotice.SuspendLayout();
            this.gbMSN.SuspendLayout();
            this.gbGoogleLogon.SuspendLayout();
            this.tpTest.SuspendLayout();
            this.gbTest.SuspendLayout();
            this.tpAbout.SuspendLayout();
            this.panAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(8, 363);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(189, 363);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tcOptions
            // 
            this.tcOptions.Controls.Add(this.tpSeltatec);
            this.tcOptions.Controls.Add(this.tpReply);
            this.tcOptions.Controls.Add(this.tpIM);
            this.tcOptions.Controls.Add(this.tpTest);
            this.tcOptions.Controls.Add(this.tpAbout);
            this.tcOptions.Location = new System.Drawing.Point(0, 0);
            this.tcOptions.Name = "tcOptions";
            this.tcOptions.SelectedIndex = 0;
            this.tcOptions.Size = new System.Drawing.Size(277, 357);
            this.tcOptions.TabIndex = 21;
            // 
            // tpSeltatec
            // 
            this.tpSeltatec.Controls.Add(this.gpCompany);
            this.tpSeltatec.Controls.Add(this.gbAutoLogon);
            this.tpSeltatec.Controls.Add(this.gbMisc);
            this.tpSeltatec.Controls.Add(this.gbAutoAway);
            this.tpSeltatec.Controls.Add(this.lblVersion);
            this.tpSeltatec.Location = new System.Drawing.Point(4, 22);
            this.tpSeltatec.Name = "tpSeltatec";
            this.tpSeltatec.Padding = new System.Windows.Forms.Padding(3);
            this.tpSeltatec.Size = new System.Drawing.Size(269, 331);
            this.tpSeltatec.TabIndex = 0;
            this.tpSeltatec.Text = "Seltatec";
            this.tpSeltatec.UseVisualStyleBackColor = true;
            // 
            // gpCompany
            // 
            this.gpCompany.Controls.Add(this.tbDomain);
            this.gpCompany.Controls.Add(this.labDomain);
            this.gpCompany.Controls.Add(this.tbxCompanyID);
            this.gpCompany.Controls.Add(this.lblCompanyID);
            this.gpCompany.Location = new System.Drawing.Point(8, 160);
            this.gpCompany.Name = "gpCompany";
            this.gpCompany.Size = new System.Drawing.Size(256, 66);
            this.gpCompany.TabIndex = 19;
            this.gpCompany.TabStop = false;
            this.gpCompany.Text = "Company";
            // 
            // tbDomain
            // 
            this.tbDomain.Location = new System.Drawing.Point(84, 43);
            this.tbDomain.Name = "tbDomain";
            this.tbDomain.Size = new System.Drawing.Size(166, 20);
            this.tbDomain.TabIndex = 14;
            this.tbDomain.Visible = false;
            // 
            // labDomain
            // 
            this.labDomain.AutoSize = true;
            this.labDomain.Location = new System.Drawing.Point(6, 46);
            this.labDomain.Name = "labDomain";
            this.labDomain.Size = new System.Drawing.Size(37, 13);
            this.labDomain.TabIndex = 13;
            this.labDomain.Text = "Realm";
            this.labDomain.Visible = false;
            // 
            // tbxCompanyID
            // 
            this.tbxCompanyID.Location = new System.Drawing.Point(84, 16);
            this.tbxCompanyID.MaxLength = 50;
            this.tbxCompanyID.Name = "tbxCompanyID";
            this.tbxCompanyID.Size = new System.Drawing.Size(166, 20);
            this.tbxCompanyID.TabIndex = 12;
            // 
            // lblCompanyID
            // 
            this.lblCompanyID.AutoSize = true;
            this.lblCompanyID.Location = new System.Drawing.Point(6, 19);
            this.lblCompanyID.Name = "lblCompanyID";
            this.lblCompanyID.Size = new System.Drawing.Size(65, 13);
            this.lblCompanyID.TabIndex = 11;
            this.lblCompanyID.Text = "Company ID";
            // 
            // gbAutoLogon
            // 
            this.gbAutoLogon.Controls.Add(this.linklblUseCurrent);
            this.gbAutoLogon.Controls.Add(this.cbAutoLogon);
            this.gbAutoLogon.Controls.Add(this.lblPassword);
            this.gbAutoLogon.Controls.Add(this.lblUsername);
            this.gbAutoLogon.Controls.Add(this.tbxPassword);
            this.gbAutoLogon.Controls.Add(this.tbxUsername);
            this.gbAutoLogon.Location = new System.Drawing.Point(8, 65);
            this.gbAutoLogon.Name = "gbAutoLogon";
            this.gbAutoLogon.Size = new System.Drawing.Size(256, 92);
            this.gbAutoLogon.TabIndex = 18;
            this.gbAutoLogon.TabStop = false;
            this.gbAutoLogon.Text = "Auto Logon";
            // 
            // linklblUseCurrent
            // 
            this.linklblUseCurrent.AutoSize = true;
            this.linklblUseCurrent.Location = new System.Drawing.Point(145, 20);
            this.linklblUseCurrent.Name = "linklblUseCurrent";
            this.linklblUseCurrent.Size = new System.Drawing.Size(98, 13);
            this.linklblUseCurrent.TabIndex = 6;
            this.linklblUseCurrent.TabStop = true;
            this.linklblUseCurrent.Text = "Use Current Details";
            this.linklblUseCurrent.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblUseCurrent_LinkClicked);
            // 
            // cbAutoLogon
            // 
            this.cbAutoLogon.AutoSize = true;
            this.cbAutoLogon.Location = new System.Drawing.Point(9, 20);
            this.cbAutoLogon.Name = "cbAutoLogon";
            this.cbAutoLogon.Size = new System.Drawing.Size(117, 17);
            this.cbAutoLogon.TabIndex = 5;
            this.cbAutoLogon.Text = "Enable Auto Logon";
            this.cbAutoLogon.UseVisualStyleBackColor = true;
            this.cbAutoLogon.CheckedChanged += new System.EventHandler(this.cbAutoLogon_CheckedChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(6, 72);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 8;
            this.lblPassword.Text = "Password";
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(6, 46);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(55, 13);
            this.lblUsername.TabIndex = 6;
            this.lblUsername.Text = "Username";
            // 
            // tbxPassword
            // 
            this.tbxPassword.Location = new System.Drawing.Point(84, 69);
            this.tbxPassword.MaxLength = 50;
            this.tbxPassword.Name = "tbxPassword";
            this.tbxPassword.Size = new System.Drawing.Size(166, 20);
            this.tbxPassword.TabIndex = 9;
            this.tbxPassword.UseSystemPasswordChar = true;
            // 
            // tbxUsername
            // 
            this.tbxUsername.Location = new System.Drawing.Point(84, 43);
            this.tbxUsername.MaxLength = 50;
            this.tbxUsername.Name = "tbxUsername";
            this.tbxUsername.Size = new System.Drawing.Size(166, 20);
            this.tbxUsername.TabIndex = 7;
            // 
            // gbMisc
            // 
            this.gbMisc.Controls.Add(this.cbAutoLogOut);
            this.gbMisc.Controls.Add(this.cbAudioAlerts);
            this.gbMisc.Controls.Add(this.cbHideOfflineContacts);
            this.gbMisc.Location = new System.Drawing.Point(8, 233);
            this.gbMisc.Name = "gbMisc";
            this.gbMisc.Size = new System.Drawing.Size(256, 79);
            this.gbMisc.TabIndex = 20;
            this.gbMisc.TabStop = false;
            this.gbMisc.Text = "Miscellaneous";
            // 
            // cbAutoLogOut
            // 
            this.cbAutoLogOut.AutoSize = true;
            this.cbAutoLogOut.Location = new System.Drawing.Point(9, 62);
            this.cbAutoLogOut.Name = "cbAutoLogOut";
            this.cbAutoLogOut.Size = new System.Drawing.Size(213, 17);
            this.cbAutoLogOut.TabIndex = 16;
            this.cbAutoLogOut.Text = "Auto Log Out After One Hours Inactivity";
            this.cbAutoLogOut.UseVisualStyleBackColor = true;
            // 
            // cbAudioAlerts
            // 
            this.cbAudioAlerts.AutoSize = true;
            this.cbAudioAlerts.BackColor = System.Drawing.Color.Transparent;
            this.cbAudioAlerts.Location = new System.Drawing.Point(9, 18);
            this.cbAudioAlerts.Name = "cbAudioAlerts";
            this.cbAudioAlerts.Size = new System.Drawing.Size(124, 17);
            this.cbAudioAlerts.TabIndex = 14;
            this.cbAudioAlerts.Text = "Enable Audio Alerts  ";
            this.cbAudioAlerts.UseVisualStyleBackColor = false;
            // 
            // cbHideOfflineContacts
            // 
            this.cbHideOfflineContacts.AutoSize = true;
            this.cbHideOfflineContacts.BackColor = System.Drawing.Color.Transparent;
            this.cbHideOfflineContacts.Location = new System.Drawing.Point(9, 40);
            this.cbHideOfflineContacts.Name = "cbHideOfflineContacts";
            this.cbHideOfflineContacts.Size = new System.Drawing.Size(126, 17);
            this.cbHideOfflineContacts.TabIndex = 15;
            this.cbHideOfflineContacts.Text = "Hide Offline Contacts";
            this.cbHideOfflineContacts.UseVisualStyleBackColor = false;
            // 
            // gbAutoAway
            // 
            this.gbAutoAway.Controls.Add(this.lblTimeLimit);
            this.gbAutoAway.Controls.Add(this.cbAutoAway);
            this.gbAutoAway.Controls.Add(this.nudTimeLimit);
            this.gbAutoAway.Location = new System.Drawing.Point(8, 7);
            this.gbAutoAway.Name = "gbAutoAway";
            this.gbAutoAway.Size = new System.Drawing.Size(256, 52);
            this.gbAutoAway.TabIndex = 17;
            this.gbAutoAway.TabStop = false;
            this.gbAutoAway.Text = "Auto Away";
            // 
            // lblTimeLimit
            // 
            this.lblTimeLimit.AutoSize = true;
            this.lblTimeLimit.Location = new System.Drawing.Point(145, 23);
            this.lblTimeLimit.Name = "lblTimeLimit";
            this.lblTimeLimit.Size = new System.Drawing.Size(54, 13);
            this.lblTimeLimit.TabIndex = 2;
            this.lblTimeLimit.Text = "Time Limit";
            // 
            // cbAutoAway
            // 
            this.cbAutoAway.AutoSize = true;
            this.cbAutoAway.Location = new System.Drawing.Point(9, 23);
            this.cbAutoAway.Name = "cbAutoAway";
            this.cbAutoAway.Size = new System.Drawing.Size(113, 17);
            this.cbAutoAway.TabIndex = 1;
            this.cbAutoAway.Text = "Enable Auto Away";
            this.cbAutoAway.UseVisualStyleBackColor = true;
            this.cbAutoAway.CheckedChanged += new System.EventHandler(this.cbAutoAway_CheckedChanged);
            // 
            // nudTimeLimit
            // 
            this.nudTimeLimit.Location = new System.Drawing.Point(210, 19);
            this.nudTimeLimit.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudTimeLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTimeLimit.Name = "nudTimeLimit";
            this.nudTimeLimit.Size = new System.Drawing.Size(40, 20);
            this.nudTimeLimit.TabIndex = 3;
            this.nudTimeLimit.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(5, 315);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(138, 13);
            this.lblVersion.TabIndex = 21;
            this.lblVersion.Text = "PelsaRel Version ";
            // 
            // tpReply
            // 
            this.tpReply.Controls.Add(this.panNotice2);
            this.tpReply.Controls.Add(this.gpAutoReply);
            this.tpReply.Location = new System.Drawing.Point(4, 22);
            this.tpReply.Name = "tpReply";
            this.tpReply.Size = new System.Drawing.Size(269, 331);
            this.tpReply.TabIndex = 2;
            this.tpReply.Text = "AutoReply";
            this.tpReply.UseVisualStyleBackColor = true;
            // 
            // panNotice2
            // 
            this.panNotice2.Controls.Add(this.labNotice4);
            this.panNotice2.Controls.Add(this.labNotice3);
            this.panNotice2.Location = new System.Drawing.Point(24, 109);
            this.panNotice2.Name = "panNotice2";
            this.panNotice2.Size = new System.Drawing.Size(214, 100);
            this.panNotice2.TabIndex = 2;
            // 
            // labNotice4
            // 
            this.labNotice4.AutoSize = true;
            this.labNotice4.Location = new System.Drawing.Point(25, 44);
            this.labNotice4.Name = "labNotice4";
            this.labNotice4.Size = new System.Drawing.Size(164, 13);
            this.labNotice4.TabIndex = 2;
            this.labNotice4.Text = "Please contact your Administrator";
            // 
            // labNotice3
            // 
            this.labNotice3.AutoSize = true;
            this.labNotice3.Location = new System.Drawing.Point(16, 14);
            this.labNotice3.Name = "labNotice3";
            this.labNotice3.Size = new System.Drawing.Size(190, 13);
            this.labNotice3.TabIndex = 1;
            this.labNotice3.Text = "Auto Reply Messages are not enabled.";
            // 
            // gpAutoReply
            // 
            this.gpAutoReply.Controls.Add(this.cbAwayReply);
            this.gpAutoReply.Controls.Add(this.cbAlwaysReply);
            this.gpAutoReply.Controls.Add(this.tbAutoReply);
            this.gpAutoReply.Controls.Add(this.labAutoReply);
            this.gpAutoReply.Location = new System.Drawing.Point(4, 3);
            this.gpAutoReply.Name = "gpAutoReply";
            this.gpAutoReply.Size = new System.Drawing.Size(262, 117);
            this.gpAutoReply.TabIndex = 0;
            this.gpAutoReply.TabStop = false;
            this.gpAutoReply.Text = "Define Auto Reply Message";
            // 
            // cbAwayReply
            // 
            this.cbAwayReply.AutoSize = true;
            this.cbAwayReply.Location = new System.Drawing.Point(11, 67);
            this.cbAwayReply.Name = "cbAwayReply";
            this.cbAwayReply.Size = new System.Drawing.Size(133, 17);
            this.cbAwayReply.TabIndex = 3;
            this.cbAwayReply.Text = "AutoReply when Away";
            this.cbAwayReply.UseVisualStyleBackColor = true;
            this.cbAwayReply.CheckedChanged += new System.EventHandler(this.cbAwayReply_CheckedChanged);
            // 
            // cbAlwaysReply
            // 
            this.cbAlwaysReply.AutoSize = true;
            this.cbAlwaysReply.Location = new System.Drawing.Point(11, 90);
            this.cbAlwaysReply.Name = "cbAlwaysReply";
            this.cbAlwaysReply.Size = new System.Drawing.Size(111, 17);
            this.cbAlwaysReply.TabIndex = 2;
            this.cbAlwaysReply.Text = "Always AutoReply";
            this.cbAlwaysReply.UseVisualStyleBackColor = true;
            this.cbAlwaysReply.CheckedChanged += new System.EventHandler(this.cbAlwaysReply_CheckedChanged);
            // 
            // tbAutoReply
            // 
            this.tbAutoReply.Location = new System.Drawing.Point(11, 41);
            this.tbAutoReply.Name = "tbAutoReply";
            this.tbAutoReply.Size = new System.Drawing.Size(223, 20);
            this.tbAutoReply.TabIndex = 1;
            // 
            // labAutoReply
            // 
            this.labAutoReply.AutoSize = true;
            this.labAutoReply.Location = new System.Drawing.Point(8, 25);
            this.labAutoReply.Name = "labAutoReply";
            this.labAutoReply.Size = new System.Drawing.Size(102, 13);
            this.labAutoReply.TabIndex = 0;
            this.labAutoReply.Text = "AutoReply Message";
            // 
            // tpIM
            // 
            this.tpIM.Controls.Add(this.gbAIM);
            this.tpIM.Controls.Add(this.panNotice);
            this.tpIM.Controls.Add(this.gbMSN);
            this.tpIM.Controls.Add(this.gbGoogleLogon);
            this.tpIM.Location = new System.Drawing.Point(4, 22);
            this.tpIM.Name = "tpIM";
            this.tpIM.Size = new System.Drawing.Size(269, 331);
            this.tpIM.TabIndex = 3;
            this.tpIM.Text = "Public IM";
            this.tpIM.UseVisualStyleBackColor = true;
            // 
            // gbAIM
            // 
            this.gbAIM.Controls.Add(this.cbAIM);
            this.gbAIM.Controls.Add(this.labAIMPass);
            this.gbAIM.Controls.Add(this.labAIMUser);
            this.gbAIM.Controls.Add(this.tbAIMPass);
            this.gbAIM.Controls.Add(this.tbAIMUser);
            this.gbAIM.Location = new System.Drawing.Point(4, 225);
            this.gbAIM.Name = "gbAIM";
            this.gbAIM.Size = new System.Drawing.Size(256, 103);
            this.gbAIM.TabIndex = 23;
            this.gbAIM.TabStop = false;
            this.gbAIM.Text = "AOL Logon";
            // 
            // cbAIM
            // 
            this.cbAIM.AutoSize = true;
            this.cbAIM.Location = new System.Drawing.Point(9, 20);
            this.cbAIM.Name = "cbAIM";
            this.cbAIM.Size = new System.Drawing.Size(116, 17);
            this.cbAIM.TabIndex = 5;
            this.cbAIM.Text = "Enable AOL Logon";
            this.cbAIM.UseVisualStyleBackColor = true;
            this.cbAIM.CheckedChanged += new System.EventHandler(this.cbAIM_CheckedChanged);
            // 
            // labAIMPass
            // 
            this.labAIMPass.AutoSize = true;
            this.labAIMPass.Location = new System.Drawing.Point(6, 72);
            this.labAIMPass.Name = "labAIMPass";
            this.labAIMPass.Size = new System.Drawing.Size(53, 13);
            this.labAIMPass.TabIndex = 8;
            this.labAIMPass.Text = "Password";
            // 
            // labAIMUser
            // 
            this.labAIMUser.AutoSize = true;
            this.labAIMUser.Location = new System.Drawing.Point(6, 46);
            this.labAIMUser.Name = "labAIMUser";
            this.labAIMUser.Size = new System.Drawing.Size(55, 13);
            this.labAIMUser.TabIndex = 6;
            this.labAIMUser.Text = "Username";
            // 
            // tbAIMPass
            // 
            this.tbAIMPass.Location = new System.Drawing.Point(81, 69);
            this.tbAIMPass.MaxLength = 50;
            this.tbAIMPass.Name = "tbAIMPass";
            this.tbAIMPass.Size = new System.Drawing.Size(164, 20);
            this.tbAIMPass.TabIndex = 9;
            this.tbAIMPass.UseSystemPasswordChar = true;
            // 
            // tbAIMUser
            // 
            this.tbAIMUser.Location = new System.Drawing.Point(81, 43);
            this.tbAIMUser.MaxLength = 50;
            this.tbAIMUser.Name = "tbAIMUser";
            this.tbAIMUser.Size = new System.Drawing.Size(164, 20);
            this.tbAIMUser.TabIndex = 7;
            // 
            // panNotice
            // 
            this.panNotice.Controls.Add(this.labNotice6);
            this.panNotice.Controls.Add(this.labNotice5);
            this.panNotice.Location = new System.Drawing.Point(25, 112);
            this.panNotice.Name = "panNotice";
            this.panNotice.Size = new System.Drawing.Size(214, 100);
            this.panNotice.TabIndex = 22;
            // 
            // labNotice6
            // 
            this.labNotice6.AutoSize = true;
            this.labNotice6.Location = new System.Drawing.Point(25, 44);
            this.labNotice6.Name = "labNotice6";
            this.labNotice6.Size = new System.Drawing.Size(164, 13);
            this.labNotice6.TabIndex = 2;
            this.labNotice6.Text = "Please contact your Administrator";
            // 
            // labNotice5
            // 
            this.labNotice5.AutoSize = true;
            this.labNotice5.Location = new System.Drawing.Point(16, 14);
            this.labNotice5.Name = "labNotice5";
            this.labNotice5.Size = new System.Drawing.Size(157, 13);
            this.labNotice5.TabIndex = 1;
            this.labNotice5.Text = "Use of Public IM is not enabled.";
            // 
            // gbMSN
            // 
            this.gbMSN.Controls.Add(this.cbAllowMSN);
            this.gbMSN.Controls.Add(this.labMSNPass);
            this.gbMSN.Controls.Add(this.labMSNUSer);
            this.gbMSN.Controls.Add(this.tbMSNPass);
            this.gbMSN.Controls.Add(this.tbMSNUser);
            this.gbMSN.Location = new System.Drawing.Point(4, 114);
            this.gbMSN.Name = "gbMSN";
            this.gbMSN.Size = new System.Drawing.Size(256, 103);
            this.gbMSN.TabIndex = 21;
            this.gbMSN.TabStop = false;
            this.gbMSN.Text = "Windows Live Logon";
            // 
            // cbAllowMSN
            // 
            this.cbAllowMSN.AutoSize = true;
            this.cbAllowMSN.Location = new System.Drawing.Point(9, 20);
            this.cbAllowMSN.Name = "cbAllowMSN";
            this.cbAllowMSN.Size = new System.Drawing.Size(162, 17);
            this.cbAllowMSN.TabIndex = 5;
            this.cbAllowMSN.Text = "Enable Windows Live Logon";
            this.cbAllowMSN.UseVisualStyleBackColor = true;
            this.cbAllowMSN.CheckedChanged += new System.EventHandler(this.cbAllowMSN_CheckedChanged);
            // 
            // labMSNPass
            // 
            this.labMSNPass.AutoSize = true;
            this.labMSNPass.Location = new System.Drawing.Point(6, 72);
            this.labMSNPass.Name = "labMSNPass";
            this.labMSNPass.Size = new System.Drawing.Size(53, 13);
            this.labMSNPass.TabIndex = 8;
            this.labMSNPass.Text = "Password";
            // 
            // labMSNUSer
            // 
            this.labMSNUSer.AutoSize = true;
            this.labMSNUSer.Location = new System.Drawing.Point(6, 46);
            this.labMSNUSer.Name = "labMSNUSer";
            this.labMSNUSer.Size = new System.Drawing.Size(73, 13);
            this.labMSNUSer.TabIndex = 6;
            this.labMSNUSer.Text = "Email Address";
            // 
            // tbMSNPass
            // 
            this.tbMSNPass.Location = new System.Drawing.Point(81, 69);
            this.tbMSNPass.MaxLength = 50;
            this.tbMSNPass.Name = "tbMSNPass";
            this.tbMSNPass.Size = new System.Drawing.Size(164, 20);
            this.tbMSNPass.TabIndex = 9;
            this.tbMSNPass.UseSystemPasswordChar = true;
            // 
            // tbMSNUser
            // 
            this.tbMSNUser.Location = new System.Drawing.Point(81, 43);
            this.tbMSNUser.MaxLength = 50;
            this.tbMSNUser.Name = "tbMSNUser";
            this.tbMSNUser.Size = new System.Drawing.Size(164, 20);
            this.tbMSNUser.TabIndex = 7;
            // 
            // gbGoogleLogon
            // 
            this.gbGoogleLogon.Controls.Add(this.cbAllowGoogle);
            this.gbGoogleLogon.Controls.Add(this.lblGPass);
            this.gbGoogleLogon.Controls.Add(this.lblGUser);
            this.gbGoogleLogon.Controls.Add(this.tbGPass);
            this.gbGoogleLogon.Controls.Add(this.tbGUser);
            this.gbGoogleLogon.Location = new System.Drawing.Point(4, 3);
            this.gbGoogleLogon.Name = "gbGoogleLogon";
            this.gbGoogleLogon.Size = new System.Drawing.Size(256, 103);
            this.gbGoogleLogon.TabIndex = 20;
            this.gbGoogleLogon.TabStop = false;
            this.gbGoogleLogon.Text = "Google Talk Logon";
            // 
            // cbAllowGoogle
            // 
            this.cbAllowGoogle.AutoSize = true;
            this.cbAllowGoogle.Location = new System.Drawing.Point(9, 20);
            this.cbAllowGoogle.Name = "cbAllowGoogle";
            this.cbAllowGoogle.Size = new System.Drawing.Size(153, 17);
            this.cbAllowGoogle.TabIndex = 5;
            this.cbAllowGoogle.Text = "Enable Google Talk Logon";
            this.cbAllowGoogle.UseVisualStyleBackColor = true;
            this.cbAllowGoogle.CheckedChanged += new System.EventHandler(this.cbAllowGoogle_CheckedChanged);
            // 
            // lblGPass
            // 
            this.lblGPass.AutoSize = true;
            this.lblGPass.Location = new System.Drawing.Point(6, 72);
            this.lblGPass.Name = "lblGPass";
            this.lblGPass.Size = new System.Drawing.Size(53, 13);
            this.lblGPass.TabIndex = 8;
            this.lblGPass.Text = "Password";
            // 
            // lblGUser
            // 
            this.lblGUser.AutoSize = true;
            this.lblGUser.Location = new System.Drawing.Point(6, 46);
            this.lblGUser.Name = "lblGUser";
            this.lblGUser.Size = new System.Drawing.Size(74, 13);
            this.lblGUser.TabIndex = 6;
            this.lblGUser.Text = "Gmail Address";
            // 
            // tbGPass
            // 
            this.tbGPass.Location = new System.Drawing.Point(81, 69);
            this.tbGPass.MaxLength = 50;
            this.tbGPass.Name = "tbGPass";
            this.tbGPass.Size = new System.Drawing.Size(164, 20);
            this.tbGPass.TabIndex = 9;
            this.tbGPass.UseSystemPasswordChar = true;
            // 
            // tbGUser
            // 
            this.tbGUser.Location = new System.Drawing.Point(81, 43);
            this.tbGUser.MaxLength = 50;
            this.tbGUser.Name = "tbGUser";
            this.tbGUser.Size = new System.Drawing.Size(164, 20);
            this.tbGUser.TabIndex = 7;
            // 
            // tpTest
            // 
            this.tpTest.Controls.Add(this.btnTest);
            this.tpTest.Controls.Add(this.gbTest);
            this.tpTest.Location = new System.Drawing.Point(4, 22);
            this.tpTest.Name = "tpTest";
            this.tpTest.Size = new System.Drawing.Size(269, 331);
            this.tpTest.TabIndex = 5;
            this.tpTest.Text = "Connection";
            this.tpTest.UseVisualStyleBackColor = true;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(0, 283);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(133, 23);
            this.btnTest.TabIndex = 3;
            this.btnTest.Text = "Test Connection";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // gbTest
            // 
            this.gbTest.Controls.Add(this.labMessaging2);
            this.gbTest.Controls.Add(this.labFtp2);
            this.gbTest.Controls.Add(this.labWeb2);
            this.gbTest.Controls.Add(this.panShreak);
            this.gbTest.Controls.Add(this.labAdmin2);
            this.gbTest.Controls.Add(this.labAdmin);
            this.gbTest.Controls.Add(this.panWeb);
            this.gbTest.Controls.Add(this.panFtp);
            this.gbTest.Controls.Add(this.panXmpp);
            this.gbTest.Controls.Add(this.labTestWeb);
            this.gbTest.Controls.Add(this.labTestFile);
            this.gbTest.Controls.Add(this.labTestXmpp);
            this.gbTest.Controls.Add(this.labWeb);
            this.gbTest.Controls.Add(this.labFtp);
            this.gbTest.Controls.Add(this.labMessaging);
            this.gbTest.Location = new System.Drawing.Point(3, 3);
            this.gbTest.Name = "gbTest";
            this.gbTest.Size = new System.Drawing.Size(263, 263);
            this.gbTest.TabIndex = 0;
            this.gbTest.TabStop = false;
            this.gbTest.Text = "Connection Test";
            // 
            // labMessaging2
            // 
            this.labMessaging2.AutoSize = true;
            this.labMessaging2.Location = new System.Drawing.Point(8, 52);
            this.labMessaging2.Name = "labMessaging2";
            this.labMessaging2.Size = new System.Drawing.Size(0, 13);
            this.labMessaging2.TabIndex = 16;
            // 
            // labFtp2
            // 
            this.labFtp2.AutoSize = true;
            this.labFtp2.Location = new System.Drawing.Point(5, 126);
            this.labFtp2.Name = "labFtp2";
            this.labFtp2.Size = new System.Drawing.Size(0, 13);
            this.labFtp2.TabIndex = 15;
            // 
            // labWeb2
            // 
            this.labWeb2.AutoSize = true;
            this.labWeb2.Location = new System.Drawing.Point(8, 195);
            this.labWeb2.Name = "labWeb2";
            this.labWeb2.Size = new System.Drawing.Size(0, 13);
            this.labWeb2.TabIndex = 0;
            // 
            // labAdmin2
            // 
            this.labAdmin2.AutoSize = true;
            this.labAdmin2.Location = new System.Drawing.Point(5, 232);
            this.labAdmin2.Name = "labAdmin2";
            this.labAdmin2.Size = new System.Drawing.Size(168, 13);
            this.labAdmin2.TabIndex = 13;
            this.labAdmin2.Text = " Please Contact your Administrator";
            this.labAdmin2.Visible = false;
            // 
            // labAdmin
            // 
            this.labAdmin.AutoSize = true;
            this.labAdmin.Location = new System.Drawing.Point(8, 219);
            this.labAdmin.Name = "labAdmin";
            this.labAdmin.Size = new System.Drawing.Size(124, 13);
            this.labAdmin.TabIndex = 12;
            this.labAdmin.Text = "Connection Tests Failed.";
            this.labAdmin.Visible = false;
            // 
            // panWeb
            // 
            this.panWeb.Location = new System.Drawing.Point(163, 160);
            this.panWeb.Name = "panWeb";
            this.panWeb.Size = new System.Drawing.Size(16, 16);
            this.panWeb.TabIndex = 11;
            // 
            // panFtp
            // 
            this.panFtp.Location = new System.Drawing.Point(163, 89);
            this.panFtp.Name = "panFtp";
            this.panFtp.Size = new System.Drawing.Size(16, 16);
            this.panFtp.TabIndex = 10;
            // 
            // panXmpp
            // 
            this.panXmpp.Location = new System.Drawing.Point(163, 16);
            this.panXmpp.Name = "panXmpp";
            this.panXmpp.Size = new System.Drawing.Size(16, 16);
            this.panXmpp.TabIndex = 9;
            // 
            // labTestWeb
            // 
            this.labTestWeb.AutoSize = true;
            this.labTestWeb.Location = new System.Drawing.Point(5, 160);
            this.labTestWeb.Name = "labTestWeb";
            this.labTestWeb.Size = new System.Drawing.Size(121, 13);
            this.labTestWeb.TabIndex = 8;
            this.labTestWeb.Text = "Web Server Connection";
            // 
            // labTestFile
            // 
            this.labTestFile.AutoSize = true;
            this.labTestFile.Location = new System.Drawing.Point(5, 89);
            this.labTestFile.Name = "labTestFile";
            this.labTestFile.Size = new System.Drawing.Size(114, 13);
            this.labTestFile.TabIndex = 7;
            this.labTestFile.Text = "File Server Connection";
            // 
            // labTestXmpp
            // 
            this.labTestXmpp.AutoSize = true;
            this.labTestXmpp.Location = new System.Drawing.Point(8, 16);
            this.labTestXmpp.Name = "labTestXmpp";
            this.labTestXmpp.Size = new System.Drawing.Size(149, 13);
            this.labTestXmpp.TabIndex = 6;
            this.labTestXmpp.Text = "Messaging Server Connection";
            // 
            // labWeb
            // 
            this.labWeb.AutoSize = true;
            this.labWeb.Location = new System.Drawing.Point(8, 182);
            this.labWeb.Name = "labWeb";
            this.labWeb.Size = new System.Drawing.Size(0, 13);
            this.labWeb.TabIndex = 5;
            // 
            // labFtp
            // 
            this.labFtp.AutoSize = true;
            this.labFtp.Location = new System.Drawing.Point(5, 113);
            this.labFtp.Name = "labFtp";
            this.labFtp.Size = new System.Drawing.Size(0, 13);
            this.labFtp.TabIndex = 4;
            // 
            // labMessaging
            // 
            this.labMessaging.AutoSize = true;
            this.labMessaging.Location = new System.Drawing.Point(8, 39);
            this.labMessaging.Name = "labMessaging";
            this.labMessaging.Size = new System.Drawing.Size(0, 13);
            this.labMessaging.TabIndex = 3;
            // 
            // tpAbout
            // 
            this.tpAbout.Controls.Add(this.panAbout);
            this.tpAbout.Location = new System.Drawing.Point(4, 22);
            this.tpAbout.Name = "tpAbout";
            this.tpAbout.Size = new System.Drawing.Size(269, 331);
            this.tpAbout.TabIndex = 4;
            this.tpAbout.Text = "About";
            this.tpAbout.UseVisualStyleBackColor = true;
            // 
            // panShreak
            // 
            this.panShreak.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panShreak.BackgroundImage")));
            this.panShreak.Location = new System.Drawing.Point(182, 215);
            this.panShreak.Name = "panShreak";
            this.panShreak.Size = new System.Drawing.Size(30, 30);
            this.panShreak.TabIndex = 14;
            this.panShreak.Visible = false;
            // 
            // panAbout
            // 
            this.panAbout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panAbout.BackgroundImage")));
            this.panAbout.Controls.Add(this.panSupport);
            this.panAbout.Location = new System.Drawing.Point(0, 0);
            this.panAbout.Name = "panAbout";
            this.panAbout.Size = new System.Drawing.Size(269, 328);
            this.panAbout.TabIndex = 0;
            // 
            // panSupport
            // 
            this.panSupport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panSupport.BackgroundImage")));
            this.panSupport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panSupport.Location = new System.Drawing.Point(22, 272);
            this.panSupport.Name = "panSupport";
            this.panSupport.Size = new System.Drawing.Size(139, 25);
            this.panSupport.TabIndex = 0;
            this.panSupport.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panSupport_MouseClick);
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(276, 395);
            this.Controls.Add(this.tcOptions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Options";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.tcOptions.ResumeLayout(false);
            this.tpSeltatec.ResumeLayout(false);
            this.tpSeltatec.PerformLayout();
            this.gpCompany.ResumeLayout(false);
            this.gpCompany.PerformLayout();
            this.gbAutoLogon.ResumeLayout(false);
            this.gbAutoLogon.PerformLayout();
            this.gbMisc.ResumeLayout(false);
            this.gbMisc.PerformLayout();
            this.gbAutoAway.ResumeLayout(false);
            this.gbAutoAway.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeLimit)).EndInit();
            this.tpReply.ResumeLayout(false);
            this.panNotice2.ResumeLayout(false);
            this.panNotice2.PerformLayout();
            this.gpAutoReply.ResumeLayout(false);
            this.gpAutoReply.PerformLayout();
            this.tpIM.ResumeLayout(false);
            this.gbAIM.ResumeLayout(false);
            this.gbAIM.PerformLayout();
            this.panNotice.ResumeLayout(false);
            this.panNotice.PerformLayout();
            this.gbMSN.ResumeLayout(false);
            this.gbMSN.PerformLayout();
            this.gbGoogleLogon.ResumeLayout(false);
            this.gbGoogleLogon.PerformLayout();
            this.tpTest.ResumeLayout(false);
            this.gbTest.ResumeLayout(false);
            this.gbTest.PerformLayout();
            this.tpAbout.ResumeLayout(false);
            this.panAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
