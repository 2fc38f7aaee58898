using System.Windows.Forms;

namespace PelsaRel
{
    //The licence agreement: Accept gives OK, Decline gives Cancel
    public class LicForm : System.Windows.Forms.Form
    {
        private Panel panBar;
        private Label labTitle;
        private Panel panBack;
        private TextBox tbLicence;
        private Button btnAccept;
        private Button btnDecline;

        public LicForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panBar = new System.Windows.Forms.Panel();
            this.labTitle = new System.Windows.Forms.Label();
            this.panBack = new System.Windows.Forms.Panel();
            this.tbLicence = new System.Windows.Forms.TextBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnDecline = new System.Windows.Forms.Button();
            this.panBar.SuspendLayout();
            this.panBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBar
            // 
            this.panBar.BackgroundImage = PelsaRel.Properties.Resources.bluestrip;
            this.panBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panBar.Controls.Add(this.labTitle);
            this.panBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panBar.Name = "panBar";
            this.panBar.Size = new System.Drawing.Size(360, 22);
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.BackColor = System.Drawing.Color.Transparent;
            this.labTitle.ForeColor = System.Drawing.Color.White;
            this.labTitle.Location = new System.Drawing.Point(8, 4);
            this.labTitle.Name = "labTitle";
            this.labTitle.Text = "License Agreement";
            // 
            // panBack
            // 
            this.panBack.BackColor = System.Drawing.Color.White;
            this.panBack.Controls.Add(this.tbLicence);
            this.panBack.Controls.Add(this.btnAccept);
            this.panBack.Controls.Add(this.btnDecline);
            this.panBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack.Name = "panBack";
            // 
            // tbLicence
            // 
            this.tbLicence.Location = new System.Drawing.Point(12, 12);
            this.tbLicence.Multiline = true;
            this.tbLicence.Name = "tbLicence";
            this.tbLicence.ReadOnly = true;
            this.tbLicence.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLicence.Size = new System.Drawing.Size(336, 150);
            this.tbLicence.TabStop = false;
            this.tbLicence.Text = "PelsaRel License Agreement";
            // 
            // btnAccept
            // 
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Location = new System.Drawing.Point(192, 172);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 0;
            this.btnAccept.Text = "Accept";
            // 
            // btnDecline
            // 
            this.btnDecline.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDecline.Location = new System.Drawing.Point(273, 172);
            this.btnDecline.Name = "btnDecline";
            this.btnDecline.Size = new System.Drawing.Size(75, 23);
            this.btnDecline.TabIndex = 1;
            this.btnDecline.Text = "Decline";
            // 
            // LicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.CancelButton = this.btnDecline;
            this.ClientSize = new System.Drawing.Size(360, 229);
            this.Controls.Add(this.panBack);
            this.Controls.Add(this.panBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LicForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PelsaRel License Agreement";
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.panBar.ResumeLayout(false);
            this.panBar.PerformLayout();
            this.panBack.ResumeLayout(false);
            this.panBack.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
