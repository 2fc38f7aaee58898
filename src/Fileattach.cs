/*
 * Runs one long operation behind a borderless progress dialog: uploading files for a virus scan
 * and share, downloading a shared file, or requesting chat history, chosen by which constructor
 * built the form. When the form is first shown, Fileattach_Shown passes the matching worker to
 * RunMethod, which starts it and UpdateProgressBar on separate threads through BeginInvoke. The
 * two threads share m_blRunning: GetDetailsCallback clears it when either delegate ends, and the
 * progress loop then stops and calls FinishedMethod. Uploads also wait on m_blKeepGoing until
 * SendNotification receives the scan result. Worker code reaches controls only through the Set
 * helpers and closeForm, which marshal onto the UI thread.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using nsoftware.IPWorksSSL;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace PelsaRel
{
    public partial class Fileattach : Form
    {
        /// <summary>
        /// Local paths to upload, read only by UploadFiles; the history and download constructors
        /// leave it null, so UploadFiles must run only on a form built by the sending constructor.
        /// </summary>
        private string[] m_strFileNames;
        //variables to allow file name to be edited when string has been passed from another form
        String m_strLongFileName = "";
        /// <summary>
        /// Bare local name: the name the download is saved under and opened by, or the name
        /// announced to the recipient after an upload.
        /// </summary>
        String m_strFileName = "";
        String m_strFrom = "";
        bool m_blHistory;
        bool m_blDownload;
        /// <summary>
        /// Selects the upload size limit in sendftp: true allows up to 104857600 bytes (100 × 1024
        /// × 1024), false up to 10485760 bytes (10 × 1024 × 1024).
        /// </summary>
        bool m_blFileSize;
        public Xmpps XmppCon;
        public CallBack m_oCallBackDelegate;
        /// <summary>
        /// Written by GetDetailsCallback and SendNotification on background threads and polled by
        /// the UpdateProgressBar loop; clearing it ends that loop.
        /// </summary>
        private bool m_blRunning;
        /// <summary>
        /// Holds UploadFiles in its wait after each scan request; only SendNotification clears it.
        /// </summary>
        bool m_blKeepGoing = true;
        public Fileattach(string[] strFileNames, Xmpps XmppConArg, bool Big)
        {
            m_strFileNames = strFileNames;
            XmppCon = XmppConArg;
            m_blFileSize = Big;
            ///used when sending a file
            InitializeComponent();
            this.Text = "Sending a file";
            this.lblMessage.Text = "Attachment in progress";
        }
        public Fileattach(bool blHistory, Xmpps XmppConArg)
        {
            m_blHistory = true;
            XmppCon = XmppConArg;
            ///used when getting history
            InitializeComponent();
            this.Text = "Generating History";
            this.lblMessage.Text = "Requesting history from the server";
        }
        public Fileattach(string longname, String name, String from, Xmpps XmppConArg)
        {
            m_strLongFileName = longname;
            // "!_!" stands for a space in the name as received, so "my!_!file.txt" becomes "my
            // file.txt" before any path part is stripped.
            m_strFileName = LocalFileName(name.Replace("!_!", " "));
            m_strFrom = from;
            m_blDownload = true;
            XmppCon = XmppConArg;
            ///Used when downloading a file
            InitializeComponent();
            this.Text = "Recieving a file";
            this.lblMessage.Text = "Download in progress";
        }
        /// <summary>
        /// Keeps only the text after the last '\\', '/' or ':'. For "C:\\docs\\a.txt" the last '\\'
        /// is at index 7, so "a.txt" is returned; a name with no separator gives -1 and
        /// Substring(0) returns it whole.
        /// </summary>
        private static string LocalFileName(string strName)
        {
            int iLast = strName.LastIndexOfAny(new char[] { '\\', '/', ':' });
            return strName.Substring(iLast + 1);
        }
        #region SafeThreadSetting
        private delegate void SetTextCallback(Label lblToUpdate, string text);
        private delegate void SetValueCallback(ProgressBar pbToUpdate, int iValue);
        private delegate void SetVisibleCallback(Control ctrlToUpdate, bool blVisible);
        private delegate void RefreshCallback(Control ctrlToUpdate);
        private delegate void CloseHistory();
        private delegate void SetCursorCallback(Control ctrlToUpdate, Cursor csrCursor);

        // Thread-safe version of properties for the form
        private void SetText(Label lblToUpdate, string text)
        {
            // When called from a worker thread, the helper re-invokes itself on the control's UI
            // thread and blocks until it has run, so the UI thread must never wait on a worker
            // that is inside one of these calls. The other Set helpers, Refresh and closeForm
            // follow the same pattern.
            if (lblToUpdate.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                lblToUpdate.Invoke(d, new object[] { lblToUpdate, text });
            }
            else
            {
                lblToUpdate.Text = text;
            }
        }
        private void SetValue(ProgressBar pbToUpdate, int iValue)
        {
            if (pbToUpdate.InvokeRequired)
            {
                SetValueCallback d = new SetValueCallback(SetValue);
                pbToUpdate.Invoke(d, new object[] { pbToUpdate, iValue });
            }
            else
            {
                pbToUpdate.Value = iValue;
            }
        }
        private void SetVisible(Control ctrlToUpdate, bool blVisible)
        {
            if (ctrlToUpdate.InvokeRequired)
            {
                SetVisibleCallback d = new SetVisibleCallback(SetVisible);
                ctrlToUpdate.Invoke(d, new object[] { ctrlToUpdate, blVisible });
            }
            else
            {
                ctrlToUpdate.Visible = blVisible;
            }
        }
        /// <summary>
        /// Overloads the form's parameterless Refresh; this version takes the control to repaint
        /// and may be called from any thread.
        /// </summary>
        private void Refresh(Control ctrlToUpdate)
        {
            if (ctrlToUpdate.InvokeRequired)
            {
                RefreshCallback d = new RefreshCallback(Refresh);
                ctrlToUpdate.Invoke(d, new object[] { ctrlToUpdate });
            }
            else
            {
                ctrlToUpdate.Refresh();
            }
        }
        private void SetCursor(Control ctrlToUpdate, Cursor csrCursor)
        {
            if (ctrlToUpdate.InvokeRequired)
            {
                SetCursorCallback d = new SetCursorCallback(SetCursor);
                ctrlToUpdate.Invoke(d, new object[] { ctrlToUpdate, csrCursor });
            }
            else
            {
                ctrlToUpdate.Cursor = csrCursor;
            }
        }
        #endregion
        private void UploadFiles()
        {
            // Checking IsDisposed lets the loop stop with the next file once SendNotification has
            // disposed the form after a virus or scan error.
            for (int i = 0; i < m_strFileNames.Count() && !IsDisposed; i++)
            {
                // sendftp returns the literal "error" after any size or transfer failure; such a
                // file is skipped without a scan request, and the next file is tried.
                string strLongName = sendftp(m_strFileNames[i]);
                if (strLongName != "error")
                {
                    m_strLongFileName = strLongName;
                    m_strFileName = Path.GetFileName(m_strFileNames[i]);
                    // Reset before each file, so a false left over from the previous file's result
                    // cannot end this file's wait.
                    m_blKeepGoing = true;
                    SetText(lblMessage, "Virus Scanning in progress");
                    // The scan request carries the uploaded file's remote long name as its body
                    // and is addressed to the "Server" account on the same IM server.
                    XmppCon.MessageText = strLongName;
                    XmppCon.MessageType = XmppsMessageTypes.mtNormal;
                    XmppCon.MessageSubject = "VIRUS SCAN";
                    XmppCon.SendMessage("Server@" + XmppCon.IMServer);
                    ///set current form instance to global
                    frmMain.Fattach = this;
                    ///loop while waiting for callback
                    do { }
                    while (m_blKeepGoing);
                }
            }
        }
        /// <summary>
        /// Handles a scan result: "No" means clean, "Error" means the scan failed, and any other
        /// text is shown as the detected virus name. Surrounding whitespace is trimmed before
        /// comparing.
        /// </summary>
        public void SendNotification(String strResult)
        {
            if (strResult.Trim() == "No")
            {
                SetText(lblMessage, "Sending notification");
                // Share message format: the marker, a space, the local name, '|', then the remote
                // long name the recipient downloads by.
                XmppCon.MessageText = "f!i!l!e!s!h!a!r!e! " + m_strFileName + "|" + m_strLongFileName;
                XmppCon.MessageType = XmppsMessageTypes.mtNormal;
                XmppCon.MessageSubject = "f!i!l!e!s!h!a!r!e!";
                // Tag holds the recipient's account name; it must be set before the form is shown,
                // since ToString on a null Tag throws.
                XmppCon.SendMessage(this.Tag.ToString() + "@" + XmppCon.IMServer);
                m_blKeepGoing = false;
                m_blRunning = false;
                FinishedMethod();
            }
            else
            {
                if (strResult.Trim() == "Error")
                {
                    MessageBox.Show("An Error occured during scanning, please retry.", "Seltatec File Share");
                }
                else
                {
                    MessageBox.Show("Virus " + strResult + " detected in file " + m_strFileName, "Seltatec File Share");
                }
                m_blKeepGoing = false;
                m_blRunning = false;
                // Disposing ends the progress loop through its IsDisposed check and stops
                // UploadFiles before its next file.
                Dispose();
            }
        }
        private void DisplayHistory()
        {
            // The request body is the current user and the Tag contact joined by '|'.
            XmppCon.MessageText = XmppCon.User + "|" + this.Tag.ToString();
            XmppCon.MessageType = XmppsMessageTypes.mtNormal;
            XmppCon.MessageSubject = "HISTORY";
            XmppCon.SendMessage("Server@" + XmppCon.IMServer);
            //wait some more for rest of messages to come through
            Thread.Sleep(10000);
        }
        private void DownloadFile()
        {
            String strRemoteHost = "ftp." + frmMain.strServer;
            string strUsername = "hosted";
            string strPassword = "<FTP_PASSWORD>";
            FtpClient oFtpClient = new FtpClient(strUsername, strPassword, strRemoteHost);
            try
            {
                // The remote long name is fetched and written to m_strFileName, a bare name, so it
                // lands relative to the current working directory.
                oFtpClient.Download(m_strLongFileName, m_strFileName);
            }
            catch
            {
                MessageBox.Show("Unable to recieve file " + m_strFileName, "Seltatec File Share Error");
                // closeForm marshals Close to the UI thread because this runs on the worker
                // thread.
                closeForm();
            }
            finally
            {
                // Runs on both success and failure, so the connection is always released.
                oFtpClient.Disconnect();
            }
        }
        private String sendftp(string file)
        {
            string strRemoteHost = "ftp." + frmMain.strServer;
            string strUsername = "hosted";
            string strPassword = "<FTP_PASSWORD>";
            //file size check here
            FileInfo fiCheckFile = new FileInfo(file);
            if (m_blFileSize)
            {
                // The test is strictly greater than, so a file of exactly 104857600 bytes is still
                // accepted; the 10 MB branch behaves the same way.
                if (fiCheckFile.Length > 104857600)
                {
                    MessageBox.Show("Unable to send file " + file + ", it is larger than 100MB, please try again.", "Seltatec File Share Error");
                    return "error";
                }
            }
            else
            {
                if (fiCheckFile.Length > 10485760)
                {
                    MessageBox.Show("Unable to send file " + file + ", it is larger than 10MB, please upgrade to send larger files.", "Seltatec File Share Error");
                    return "error";
                }
            }
            String strLongName;
            FtpClient oFtpClient = new FtpClient(strUsername, strPassword, strRemoteHost);
            try
            {
                // The returned long name identifies the upload on the server and is passed on in
                // both the scan request and the share message.
                strLongName = oFtpClient.Upload(file, "", XmppCon.User);
            }
            catch
            {
                MessageBox.Show("Unable to send file " + file + ", please try again", "Seltatec File Share Error");
                return "error";
            }
            finally
            {
                // Runs even when the catch block has already returned "error".
                oFtpClient.Disconnect();
            }
            return strLongName;
        }
        /// <summary>
        /// Used as the completion callback for both the worker and the progress delegate, so
        /// whichever finishes first clears m_blRunning.
        /// </summary>
        private void GetDetailsCallback(IAsyncResult ar)
        {
            m_blRunning = false;
        }
        public void RunMethod(MethodDelegate mdTarget)
        {
            //If no autoupdate specified, then autoupdate by default
            this.RunMethod(mdTarget, true);
        }
        public void RunMethod(MethodDelegate oMethodDelegate, Boolean blAutoUpdate)
        {
            //Set busy cursor
            this.SetCursor(this, Cursors.WaitCursor);

            //Handle changes that might've arisen from layout or control changes
            this.Refresh();
            // Layout stays suspended while the operation runs; UpdateProgressBar resumes it
            // briefly on each tick to repaint.
            SuspendLayout();

            //Indicate that method is running
            m_blRunning = true;

            //Run the method in a separate thread
            oMethodDelegate.BeginInvoke(new CallBack(GetDetailsCallback).Invoke, null);

            //Run thread to update the progress display
            MethodDelegate oUpdateProgressDelegate = new MethodDelegate(UpdateProgressBar);
            // Both delegates run on thread-pool threads, leaving the UI thread free to pump
            // messages and service the Invoke calls from the helpers.
            oUpdateProgressDelegate.BeginInvoke(new CallBack(GetDetailsCallback).Invoke, null);
        }

        /// <summary>
        /// Polls every 100 ms while m_blRunning is set, advancing the bar and showing the elapsed
        /// time, then hands over to FinishedMethod unless the form has been disposed.
        /// </summary>
        private void UpdateProgressBar()
        {
            //Check for autoupdate
            Boolean blAutoUpdate = true;

            //Start progress bar
            {
                //Start at 0
                this.SetValue(pbProgressBar, pbProgressBar.Minimum);

                //Get current time
                DateTime dtmStart = DateTime.Now;

                //Loop while timer is running
                while (m_blRunning)
                {
                    //Sleep for some time
                    Thread.Sleep(100);

                    //Stop once the form is gone (closed after a virus, a scan error or a failed download)
                    if (IsDisposed)
                    {
                        // Returning here skips FinishedMethod, whose Invoke calls would fail on a
                        // disposed form.
                        return;
                    }

                    //Update progress bar
                    if (blAutoUpdate)
                    {
                        //Move progress bar one hundredth of its length
                        int iOneMove = (int)Math.Ceiling(pbProgressBar.Maximum / 100f);

                        //Check if passes Maximum, set to zero if true
                        if (pbProgressBar.Value + iOneMove > pbProgressBar.Maximum)
                        {
                            // With the default Maximum of 100, each step is Ceiling(100 / 100f) =
                            // 1; at Value 100 the next step would pass 100, so the bar wraps to 0
                            // and each sweep takes about 10 seconds.
                            this.SetValue(pbProgressBar, 0);
                        }
                        else
                        {
                            this.SetValue(pbProgressBar, pbProgressBar.Value + iOneMove);
                        }
                    }

                    //Update label
                    {
                        //Get time elapsed in seconds
                        TimeSpan tspTimeTaken = DateTime.Now - dtmStart;

                        //Update status
                        if (m_blHistory)
                        {
                            // Minutes and Seconds are TimeSpan components: 75 seconds shows "1
                            // Minutes : 15 Seconds", and whole hours are not displayed.
                            this.SetText(this.lblMessage, "Generating History...(" +
                                                        tspTimeTaken.Minutes.ToString() +
                                                        " Minutes : " +
                                                        tspTimeTaken.Seconds.ToString() +
                                                        " Seconds)");
                        }
                        else if (m_blDownload)
                        {
                            this.SetText(this.lblMessage, "Download in progress...(" +
                                                        tspTimeTaken.Minutes.ToString() +
                                                        " Minutes : " +
                                                        tspTimeTaken.Seconds.ToString() +
                                                        " Seconds)");
                        }
                        else
                        {
                            this.SetText(this.lblMessage, "Attachment in progress...(" +
                                                        tspTimeTaken.Minutes.ToString() +
                                                        " Minutes : " +
                                                        tspTimeTaken.Seconds.ToString() +
                                                        " Seconds)");
                        }
                    }

                    //Handle changes due to UI and layout
                    this.Invoke(new MethodInvoker(this.ResumeLayout));
                    Refresh(this.lblMessage);
                    Refresh(this.pbProgressBar);
                    this.Invoke(new MethodInvoker(this.SuspendLayout));

                    //Handle UI
                    this.Invoke(new MethodInvoker(Application.DoEvents));
                }
                if (!IsDisposed)
                {
                    FinishedMethod();
                }
            }
        }
        public event EventHandler MethodFinished;
        /// <summary>
        /// Swaps the progress bar for the Close button and finishes per mode: history closes the
        /// form at once, a download offers to open the file, an upload only updates the label.
        /// </summary>
        private void FinishedMethod()
        {
            //Set normal cursor
            SetCursor(this, Cursors.Default);

            //Hide Progress bar
            this.SetVisible(this.pbProgressBar, false);

            //Enable close button
            this.SetVisible(this.btnClose, true);

            //Update status
            if (m_blHistory)
            {
                this.SetText(this.lblMessage, "Requested history has been downloaded");
                // closeForm is used because this may run on a worker thread.
                closeForm();
            }
            else if (m_blDownload)
            {
                this.SetText(this.lblMessage, "File download process completed");
                CompleteDownload();
            }
            else
            {
                this.SetText(this.lblMessage, "File attachment process completed");
            }

            //Handle changes due to UI and layout
            this.Invoke(new MethodInvoker(this.ResumeLayout)); Refresh(this.lblMessage);
            Refresh(this.pbProgressBar);
            Refresh(this.btnClose);
            this.Invoke(new MethodInvoker(this.SuspendLayout));

            //Return control to user
            this.Invoke(new MethodInvoker(Application.DoEvents));
        }
        private void CompleteDownload()
        {
            // The question box is shown from the worker thread that called FinishedMethod, not
            // from the UI thread.
            if (MessageBox.Show(m_strFileName + " Received from " + m_strFrom + ". Would you like to open it?", "Seltatec File Share", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    Process p = new Process();
                    // A bare file name, resolved against the current working directory, the same
                    // place DownloadFile saved it.
                    p.StartInfo.FileName = m_strFileName;
                    p.Start();
                }
                catch
                {
                    MessageBox.Show("Unable to open file.");
                }
            }
        }

        /// <summary>
        /// Shown fires once, after the form first appears, so each form instance starts its
        /// operation exactly once.
        /// </summary>
        private void Fileattach_Shown(object sender, EventArgs e)
        {
            if (m_blHistory)
            {
                RunMethod(new MethodDelegate(DisplayHistory));
            }
            else if (m_blDownload)
            {
                RunMethod(new MethodDelegate(DownloadFile));
            }
            else
            {
                RunMethod(new MethodDelegate(UploadFiles));
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.MethodFinished != null)
            {
                // Subscribers are told before the form closes; with no subscribers, only Close
                // runs.
                this.MethodFinished(this, new EventArgs());
            }
            Close();
        }
        public delegate void MethodDelegate();
        public delegate void CallBack(IAsyncResult ar);

        /// <summary>
        /// Darkens the Close button while it is pressed; MouseUp restores white on black.
        /// </summary>
        private void btnClose_MouseDown(object sender, MouseEventArgs e)
        {
            btnClose.BackColor = Color.DarkGray;
            btnClose.ForeColor = Color.White;
        }

        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        {
            btnClose.BackColor = Color.White;
            btnClose.ForeColor = Color.Black;
        }
        /// <summary>
        /// Re-invokes itself on the UI thread through the CloseHistory delegate when called from a
        /// worker, so Close always runs on the thread that owns the form.
        /// </summary>
        private void closeForm()
        {
            if (this.InvokeRequired)
            {
                CloseHistory _close = new CloseHistory(closeForm);
                this.Invoke(_close, new object[] { });
            }
            else
            {
                Close();
            }
        }
    }
}
