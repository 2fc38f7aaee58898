using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;




using nsoftware.IPWorksSSL;




namespace PelsaRel
{
	public class formBroadcast : System.Windows.Forms.Form
	{

		private bool blnMoving;
		private int MouseDownX;
		private int MouseDownY;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pSend;
		private System.Windows.Forms.TextBox tbMessage;
		private System.Windows.Forms.Label labGroup;
		private System.Windows.Forms.Panel panClose;
		private System.Windows.Forms.Panel panBar;

		public formBroadcast()
		{
		//
		// Required for Windows Form Designer support
		//
			InitializeComponent();
		}

		private void pSend_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}





		private void pSend_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.pSend.BackgroundImage = Properties.Resources.bluebarsend;
		}

		private void pSend_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.pSend.BackgroundImage = Properties.Resources.bluebarsend1;
		}

		private void tbMessage_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)			//if enter, send text
			{
				this.tbMessage.Text = this.tbMessage.Text.Replace("\r\n", "");

				if (e.Control == false && this.tbMessage.Text != "\r\n")
				{
					MouseEventArgs newArgs = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
					this.pSend_MouseClick(sender, newArgs);
				}
			}
			else if (e.KeyCode == Keys.Escape)			//if escape close window
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		private void panClose_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void panClose_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.panClose.BackgroundImage = Properties.Resources.whiteclose;
		}

		private void panClose_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.panClose.BackgroundImage = Properties.Resources.close;
		}

		public string BroadcastMessage()
		{
			return tbMessage.Text;
		}

		private void formBroadcast_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				blnMoving = true;
				MouseDownX = e.X;
				MouseDownY = e.Y;
			}		
		}

		private void formBroadcast_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				blnMoving = false;
			}		
		}

		private void formBroadcast_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point NewPos;
			if(blnMoving)
			{
				NewPos = new Point();
				NewPos.X = this.Location.X + e.X - MouseDownX;
				NewPos.Y = this.Location.Y + e.Y - MouseDownY;
				this.Location = NewPos;
			}		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formBroadcast));
			this.pSend = new System.Windows.Forms.Panel();
			this.tbMessage = new System.Windows.Forms.TextBox();
			this.labGroup = new System.Windows.Forms.Label();
			this.panClose = new System.Windows.Forms.Panel();
			this.panBar = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pSend
			// 
			this.pSend.BackColor = System.Drawing.Color.Transparent;
			this.pSend.BackgroundImage = PelsaRel.Properties.Resources.bluebarsend1;
			this.pSend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pSend.Location = new System.Drawing.Point(12, 108);
			this.pSend.Name = "pSend";
			this.pSend.Size = new System.Drawing.Size(23, 17);
			this.pSend.TabIndex = 0;
			this.pSend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pSend_MouseDown);
			this.pSend.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pSend_MouseClick);
			this.pSend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pSend_MouseUp);
			// 
			// tbMessage
			// 
			this.tbMessage.Location = new System.Drawing.Point(12, 28);
			this.tbMessage.Multiline = true;
			this.tbMessage.Name = "tbMessage";
			this.tbMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbMessage.Size = new System.Drawing.Size(245, 72);
			this.tbMessage.TabIndex = 1;
			this.tbMessage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbMessage_KeyUp);
			// 
			// labGroup
			// 
			this.labGroup.AutoSize = true;
			this.labGroup.BackColor = System.Drawing.Color.White;
			this.labGroup.Location = new System.Drawing.Point(12, 12);
			this.labGroup.Name = "labGroup";
			this.labGroup.Size = new System.Drawing.Size(133, 13);
			this.labGroup.TabIndex = 0;
			this.labGroup.Text = "Group Broadcast Message";
			// 
			// panClose
			// 
			this.panClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panClose.BackColor = System.Drawing.Color.Transparent;
			this.panClose.BackgroundImage = PelsaRel.Properties.Resources.close;
			this.panClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panClose.Location = new System.Drawing.Point(248, 12);
			this.panClose.Name = "panClose";
			this.panClose.Size = new System.Drawing.Size(9, 10);
			this.panClose.TabIndex = 22;
			this.panClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseDown);
			this.panClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseClick);
			this.panClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseUp);
			// 
			// panBar
			// 
			this.panBar.BackColor = System.Drawing.Color.Transparent;
			this.panBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panBar.BackgroundImage")));
			this.panBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panBar.Location = new System.Drawing.Point(33, 108);
			this.panBar.Name = "panBar";
			this.panBar.Size = new System.Drawing.Size(224, 15);
			this.panBar.TabIndex = 28;
			// 
			// formBroadcast
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Maroon;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(269, 137);
			this.Controls.Add(this.panBar);
			this.Controls.Add(this.panClose);
			this.Controls.Add(this.labGroup);
			this.Controls.Add(this.tbMessage);
			this.Controls.Add(this.pSend);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "formBroadcast";
			this.Text = "Group Broadcast";
			this.TransparencyKey = System.Drawing.Color.Maroon;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.formBroadcast_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.formBroadcast_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.formBroadcast_MouseDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
