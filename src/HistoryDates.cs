using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;




using nsoftware.IPWorksSSL;

namespace PelsaRel
{
	public class HistoryDates : System.Windows.Forms.Form
	{
		private static Xmpps XmppCon;
		bool blnMoving;
		private int MouseDownX;
		private int MouseDownY;
		string strTo = "";
		string strFrom = "";
		string strSave = "";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panClose;
		private System.Windows.Forms.ListBox lbDates;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.WebBrowser wbHistory;
		private System.Windows.Forms.Label labHist;
		private System.Windows.Forms.Panel panExport;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel panel1;

		public HistoryDates(Xmpps Con)
		{
		//
		// Required for Windows Form Designer support
		//
			InitializeComponent();
			XmppCon = Con;
		}

		public void SetParties(string To, string From)
		{
			this.strTo = To;
			this.strFrom = From;
		}

		public void SetDates(string strDates)
		{
			int intFirst = 0;
			int intLast = 0;
			string strDate = "";

			while(intFirst < (strDates.Length - 1))
			{
				intLast = strDates.IndexOf("|", intFirst + 1);
				if(intLast == -1)
					break;

				strDate = strDates.Substring(intFirst, intLast - intFirst);
				this.lbDates.Items.Add(switchFormat(strDate));
				intFirst = intLast + 1;
			}
		}

		private void panClose_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Close();
		}

		private void panClose_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.panClose.BackgroundImage = Properties.Resources.whiteclose;
		}

		private void panClose_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.panClose.BackgroundImage = Properties.Resources.close;
		}

		private void lbDates_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.lbDates.SelectedItem != null)																//if valid choice then retrieve history
			{																				//use switchformat to send correct date to server
				string date = switchFormat(this.lbDates.SelectedItem.ToString());
				XmppCon.MessageSubject = "HISTORY DATE";
				XmppCon.MessageType = XmppsMessageTypes.mtChat;
				XmppCon.MessageText = this.strTo + "|" + this.strFrom + "|" + date;
				XmppCon.SendMessage("server");
				
				wbHistory.Navigate("http://images.seltatec.com/clock.html");
			}
		}

		private string switchFormat(string date)
		{
			string year = "";
			string month = "";
			string day = "";

			int firstdash = date.IndexOf("-", 0);
			int seconddash = date.IndexOf("-", firstdash + 1);

			year = date.Substring(0, firstdash);
			month = date.Substring(firstdash + 1, seconddash - firstdash - 1);
			day = date.Substring(seconddash + 1, date.Length-seconddash - 1);

			if(month.Length == 1)
				month = month.Insert(0, "0");

			if(day.Length == 1)
				day = day.Insert(0, "0");

			return day + "-" + month + "-" + year;
		}

		public void ShowHist(string Html, string strCSV)
		{
			this.strSave = strCSV;
			this.wbHistory.DocumentText = Html;
			this.wbHistory.Invalidate();
		}

		private void HistoryDates_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				blnMoving = true;
				MouseDownX = e.X;
				MouseDownY = e.Y;
			}		
		}

		private void HistoryDates_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				blnMoving = false;
			}		
		}

		private void HistoryDates_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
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

		private void panExport_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//First we will save the strCSV to a file selected by the user 
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.Title = "Specifiy Destination File";
			saveFileDialog1.Filter = "Excel File|*.csv";

			if(saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			StreamWriter tw = new StreamWriter(saveFileDialog1.FileName);
			tw.Write(strSave);
			
			tw.Close();
			saveFileDialog1.Dispose();
		}

		

		private void panExport_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.panExport.BackgroundImage = Properties.Resources.blacksave;
		}

		private void panExport_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.panExport.BackgroundImage = Properties.Resources.whitesave;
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryDates));
			this.panClose = new System.Windows.Forms.Panel();
			this.lbDates = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.wbHistory = new System.Windows.Forms.WebBrowser();
			this.labHist = new System.Windows.Forms.Label();
			this.panExport = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// panClose
			// 
			this.panClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panClose.BackColor = System.Drawing.Color.Transparent;
			this.panClose.BackgroundImage = PelsaRel.Properties.Resources.close;
			this.panClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panClose.Location = new System.Drawing.Point(289, 12);
			this.panClose.Name = "panClose";
			this.panClose.Size = new System.Drawing.Size(9, 10);
			this.panClose.TabIndex = 22;
			this.panClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseDown);
			this.panClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseClick);
			this.panClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panClose_MouseUp);
			// 
			// lbDates
			// 
			this.lbDates.FormattingEnabled = true;
			this.lbDates.Location = new System.Drawing.Point(24, 42);
			this.lbDates.Name = "lbDates";
			this.lbDates.Size = new System.Drawing.Size(274, 95);
			this.lbDates.TabIndex = 0;
			this.lbDates.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbDates_MouseClick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(21, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 13);
			this.label1.TabIndex = 23;
			this.label1.Text = "Choose History Date";
			// 
			// wbHistory
			// 
			this.wbHistory.Location = new System.Drawing.Point(24, 166);
			this.wbHistory.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbHistory.Name = "wbHistory";
			this.wbHistory.Size = new System.Drawing.Size(274, 207);
			this.wbHistory.TabIndex = 24;
			// 
			// labHist
			// 
			this.labHist.AutoSize = true;
			this.labHist.BackColor = System.Drawing.Color.Transparent;
			this.labHist.ForeColor = System.Drawing.Color.White;
			this.labHist.Location = new System.Drawing.Point(21, 150);
			this.labHist.Name = "labHist";
			this.labHist.Size = new System.Drawing.Size(39, 13);
			this.labHist.TabIndex = 25;
			this.labHist.Text = "History";
			// 
			// panExport
			// 
			this.panExport.BackColor = System.Drawing.Color.Transparent;
			this.panExport.BackgroundImage = PelsaRel.Properties.Resources.whitesave;
			this.panExport.Location = new System.Drawing.Point(24, 379);
			this.panExport.Name = "panExport";
			this.panExport.Size = new System.Drawing.Size(16, 16);
			this.panExport.TabIndex = 26;
			this.toolTip1.SetToolTip(this.panExport, "Save History");
			this.panExport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panExport_MouseDown);
			this.panExport.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panExport_MouseClick);
			this.panExport.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panExport_MouseUp);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.BackgroundImage = PelsaRel.Properties.Resources.bluestrip;
			this.panel1.Location = new System.Drawing.Point(40, 379);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(258, 16);
			this.panel1.TabIndex = 0;
			// 
			// HistoryDates
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Maroon;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(320, 428);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panExport);
			this.Controls.Add(this.labHist);
			this.Controls.Add(this.wbHistory);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbDates);
			this.Controls.Add(this.panClose);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "HistoryDates";
			this.Text = "History";
			this.TransparencyKey = System.Drawing.Color.Maroon;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HistoryDates_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HistoryDates_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HistoryDates_MouseDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
