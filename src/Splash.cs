using System.Windows.Forms;

namespace PelsaRel
{
    //Shown at the main window's place while signing in
    public class Splash : System.Windows.Forms.Form
    {
        private Panel panBar;
        private Label labMessage;

        public Splash(System.Drawing.Point ptLocation)
        {
            InitializeComponent();
            this.Location = ptLocation;
        }

        private void InitializeComponent()
        {
            this.panBar = new System.Windows.Forms.Panel();
            this.labMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panBar
            // 
            this.panBar.BackgroundImage = PelsaRel.Properties.Resources.bluestrip;
            this.panBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panBar.Name = "panBar";
            this.panBar.Size = new System.Drawing.Size(250, 22);
            // 
            // labMessage
            // 
            this.labMessage.BackColor = System.Drawing.Color.White;
            this.labMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labMessage.Name = "labMessage";
            this.labMessage.Text = "Signing in to PelsaRel...";
            this.labMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.ClientSize = new System.Drawing.Size(250, 400);
            this.Controls.Add(this.labMessage);
            this.Controls.Add(this.panBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PelsaRel";
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.ResumeLayout(false);
        }
    }
}
