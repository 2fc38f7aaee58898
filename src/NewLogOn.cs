using System.Windows.Forms;

namespace PelsaRel
{
    //Sign in when not hosted: user name, password, server and realm
    public class NewLogOn : System.Windows.Forms.Form
    {
        public TextBox tbUsername;
        public TextBox tbPassword;
        public TextBox tbServer;
        public TextBox tbDomain;
        public CheckBox cbRemember;
        private Label labTitle;
        private Label labUsername;
        private Label labPassword;
        private Label labServer;
        private Label labDomain;
        private Button btnOK;
        private Button btnCancel;
        private Panel panBar;
        private Panel panClose;
        private Panel panBack;

        public NewLogOn()
        {
            InitializeComponent();
            tbServer.Text = frmMain.strServer;
            tbDomain.Text = frmMain.strDomain;
        }

        private void panClose_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.panBar = new System.Windows.Forms.Panel();
            this.labTitle = new System.Windows.Forms.Label();
            this.panClose = new System.Windows.Forms.Panel();
            this.panBack = new System.Windows.Forms.Panel();
            this.labUsername = new System.Windows.Forms.Label();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.labPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.labServer = new System.Windows.Forms.Label();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.labDomain = new System.Windows.Forms.Label();
            this.tbDomain = new System.Windows.Forms.TextBox();
            this.cbRemember = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panBar.SuspendLayout();
            this.panBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBar
            // 
            this.panBar.BackgroundImage = PelsaRel.Properties.Resources.bluestrip;
            this.panBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panBar.Controls.Add(this.panClose);
            this.panBar.Controls.Add(this.labTitle);
            this.panBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panBar.Name = "panBar";
            this.panBar.Size = new System.Drawing.Size(260, 22);
            this.panBar.TabIndex = 0;
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.BackColor = System.Drawing.Color.Transparent;
            this.labTitle.ForeColor = System.Drawing.Color.White;
            this.labTitle.Location = new System.Drawing.Point(8, 4);
            this.labTitle.Name = "labTitle";
            this.labTitle.Text = "PelsaRel Log On";
            // 
            // panClose
            // 
            this.panClose.BackColor = System.Drawing.Color.Transparent;
            this.panClose.BackgroundImage = PelsaRel.Properties.Resources.close;
            this.panClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panClose.Location = new System.Drawing.Point(243, 6);
            this.panClose.Name = "panClose";
            this.panClose.Size = new System.Drawing.Size(9, 10);
            this.panClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseClick);
            // 
            // panBack
            // 
            this.panBack.BackColor = System.Drawing.Color.White;
            this.panBack.Controls.Add(this.labUsername);
            this.panBack.Controls.Add(this.tbUsername);
            this.panBack.Controls.Add(this.labPassword);
            this.panBack.Controls.Add(this.tbPassword);
            this.panBack.Controls.Add(this.labServer);
            this.panBack.Controls.Add(this.tbServer);
            this.panBack.Controls.Add(this.labDomain);
            this.panBack.Controls.Add(this.tbDomain);
            this.panBack.Controls.Add(this.cbRemember);
            this.panBack.Controls.Add(this.btnOK);
            this.panBack.Controls.Add(this.btnCancel);
            this.panBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack.Name = "panBack";
            this.panBack.TabIndex = 1;
            // 
            // labUsername
            // 
            this.labUsername.AutoSize = true;
            this.labUsername.Location = new System.Drawing.Point(12, 15);
            this.labUsername.Name = "labUsername";
            this.labUsername.Text = "Username";
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(100, 12);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(148, 20);
            this.tbUsername.TabIndex = 0;
            // 
            // labPassword
            // 
            this.labPassword.AutoSize = true;
            this.labPassword.Location = new System.Drawing.Point(12, 41);
            this.labPassword.Name = "labPassword";
            this.labPassword.Text = "Password";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(100, 38);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(148, 20);
            this.tbPassword.TabIndex = 1;
            // 
            // labServer
            // 
            this.labServer.AutoSize = true;
            this.labServer.Location = new System.Drawing.Point(12, 67);
            this.labServer.Name = "labServer";
            this.labServer.Text = "Server";
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(100, 64);
            this.tbServer.Name = "tbServer";
            this.tbServer.Size = new System.Drawing.Size(148, 20);
            this.tbServer.TabIndex = 2;
            // 
            // labDomain
            // 
            this.labDomain.AutoSize = true;
            this.labDomain.Location = new System.Drawing.Point(12, 93);
            this.labDomain.Name = "labDomain";
            this.labDomain.Text = "Realm";
            // 
            // tbDomain
            // 
            this.tbDomain.Location = new System.Drawing.Point(100, 90);
            this.tbDomain.Name = "tbDomain";
            this.tbDomain.Size = new System.Drawing.Size(148, 20);
            this.tbDomain.TabIndex = 3;
            // 
            // cbRemember
            // 
            this.cbRemember.AutoSize = true;
            this.cbRemember.Location = new System.Drawing.Point(100, 118);
            this.cbRemember.Name = "cbRemember";
            this.cbRemember.TabIndex = 4;
            this.cbRemember.Text = "Remember me";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(92, 146);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(173, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // NewLogOn
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 204);
            this.Controls.Add(this.panBack);
            this.Controls.Add(this.panBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NewLogOn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PelsaRel Log On";
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.panBar.ResumeLayout(false);
            this.panBar.PerformLayout();
            this.panBack.ResumeLayout(false);
            this.panBack.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
