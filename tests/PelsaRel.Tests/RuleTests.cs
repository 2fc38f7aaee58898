using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using nsoftware.IPWorksSSL;
using Xunit;

namespace PelsaRel.Tests
{
    // The rules the jobs rest on, on the program's own classes inside the test host. frmMain is
    // constructed here as the program constructs it; in the test host the single-instance check
    // refuses it (the host is not PelsaRel.exe), after InitializeComponent, and its parsers are
    // called on that refused instance.
    [Collection("world")]
    public class RuleTests
    {
        private readonly World world;

        public RuleTests(World world)
        {
            this.world = world;
        }

        // A UI thread of the test host; dialogs it opens are answered as a user would.
        private sealed class Ui : IDisposable
        {
            private Control marshal;

            public Ui()
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    marshal = new Control();
                    marshal.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
            }

            public T Do<T>(Func<T> f)
            {
                return (T)marshal.Invoke(f);
            }

            public void Do(Action a)
            {
                marshal.Invoke(a);
            }

            public void Begin(Action a)
            {
                marshal.BeginInvoke(a);
            }

            public Form Wait(string text)
            {
                Form found = null;
                World.Until(() => (found = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == text && f.Visible)) != null, 15000, "form " + text);
                return found;
            }

            public void Answer(string text, DialogResult result)
            {
                Form form = Wait(text);
                form.Invoke((Action)(() => form.DialogResult = result));
            }

            public void Dispose()
            {
                Begin(Application.ExitThread);
            }
        }

        private static object Get(object o, string name)
        {
            Type type = o as Type ?? o.GetType();
            return type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o is Type ? null : o);
        }

        private static void Set(object o, string name, object value)
        {
            Type type = o as Type ?? o.GetType();
            type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o is Type ? null : o, value);
        }

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        private static frmMain Refused(Ui ui)
        {
            frmMain main = null;
            ui.Begin(() => main = new frmMain());
            ui.Answer("", DialogResult.OK);
            World.Until(() => main != null, 15000, "frmMain");
            Assert.True((bool)Get(main, "blClose"));
            return main;
        }

        private static Xmpps SignedIn(string user, string password)
        {
            Xmpps con = new Xmpps();
            con.IMServer = "xmpp.messenger.example";
            con.Resource = "Seltatec Instant Messenger";
            con.Connect(user, password);
            World.Until(() => con.BuddyCount > 0, 10000, "roster");
            return con;
        }

        [Fact]
        public void SettingsLine_SetsEachFlag_StoresIt_AndSkipsUnknownNames()
        {
            using (Ui ui = new Ui())
            {
                frmMain main = Refused(ui);
                ui.Do(() => Call(main, "Settings", "file_desktop 0 file_mobile 1 admin 1 broadcast 0 autoreply 0 groupchat 0 google 1 msn 0 novel 1 aim 1 file_size 1 history 0 virus 0 pro 0 license 1"));
                string[] off = { "blFDesktop", "blBroadcast", "blAutoReply", "blGChat", "blMSN", "blHistory", "blVirus", "blPro" };
                string[] on = { "blFMobile", "blAdmin", "blGoogle", "blAIM", "blFSize" };
                Assert.All(off, f => Assert.False((bool)Get(main, f), f));
                Assert.All(on, f => Assert.True((bool)Get(main, f), f));
                ClassReg reg = new ClassReg();
                Assert.False(reg.ReadRegBool("File_Desktop", true));
                Assert.True(reg.ReadRegBool("File_Size", false));
                Assert.False(reg.ReadRegBool("Pro", true));
                reg.CloseReg();
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is LicForm);
            }
        }

        [Fact]
        public void RosterAliases_AreCutInRosterOrder_FromBothQuoteStyles()
        {
            using (Ui ui = new Ui())
            {
                frmMain main = Refused(ui);
                string roster = "<iq xmlns='jabber:client' type='result' id='03' to='alice_public_7@xmpp.messenger.example/Seltatec Instant Messenger'><query xmlns='jabber:iq:roster'>"
                    + "<item name='Bob Brown' jid='bob_public_7@xmpp.messenger.example' subscription='both'><group>Sales</group></item>"
                    + "<item name='Carol Clark' jid='carol_public_7@xmpp.messenger.example' subscription='both'><group>Support</group></item></query></iq>";
                ui.Do(() => Call(main, "XmppCon_OnPITrail", main, new XmppsPITrailEventArgs(roster)));
                Assert.Equal(new[] { "Bob Brown", "Carol Clark", "" }, (string[])Get(main, "alias"));
                string google = "<iq to=\"alice@gmail.com/Seltatec Instant Messenger\" id=\"03\" type=\"result\"><query xmlns=\"jabber:iq:roster\">"
                    + "<item jid=\"bob@gmail.com\" name=\"Bob Gray\"/><item jid=\"carol@gmail.com\"/></query></iq>";
                ui.Do(() => Call(main, "XmppGoogle_OnPITrail", main, new XmppsPITrailEventArgs(google)));
                Assert.Equal(new[] { "Bob Gray", "carol", "" }, (string[])Get(main, "galias"));
            }
        }

        [Fact]
        public void History_DatesListed_LogParsedToCsv_MarkersDropped_FilesAndLinksRendered()
        {
            using (Ui ui = new Ui())
            {
                frmMain main = Refused(ui);
                Set(typeof(frmMain), "XmppCon", new Xmpps { User = "alice_public_7" });
                ui.Do(() => ((TreeView)Get(main, "tvContacts")).Nodes.Add("Sales").Nodes.Add(new TreeNode("Bob Brown") { Tag = "bob_public_7" }));
                ui.Do(() => Call(main, "Dates", "History alice_public_7|bob_public_7|2026-1-5|2026-12-14|"));
                HistoryDates dates = (HistoryDates)Get(main, "UserHistory");
                ListBox list = (ListBox)Get(dates, "lbDates");
                Assert.Equal(new object[] { "05-01-2026", "14-12-2026" }, list.Items.Cast<object>().ToArray());
                Assert.Equal("2026-01-05", ui.Do(() => Call(dates, "switchFormat", "05-01-2026")));
                ui.Do(() => Call(main, "History", "alice_public_7|09:00:00|hi, there|bob_public_7|09:01:00|t!y!p!i!n!g!|bob_public_7|09:02:00|a <****> b|"));
                Assert.Equal("I,09:00:00,hi, there\r\nBob Brown,09:02:00,a <****> b\r\n", Get(dates, "strSave"));
                Assert.Equal("Sent File  report.txt</dd><br/>", Call(main, "parseHistory", "f!i!l!e!s!h!a!r!e! report.txt<****>alice_1_report.txt"));
                Assert.Contains("<a target = \"_new\" href = \"http://www.example.com\">", (string)Call(main, "parseHistory", "see http://www.example.com now"));
                ui.Do(() => dates.Close());
            }
        }

        [Fact]
        public void GroupMarkers_AddParticipant_ShowMessage_AndClose()
        {
            using (world.Serve())
            using (Ui ui = new Ui())
            {
                frmMain main = Refused(ui);
                Xmpps alice = SignedIn("alice_public_7", "alice");
                Set(typeof(frmMain), "XmppCon", alice);
                Set(main, "loadflag", true);
                GChat group = ui.Do(() => new GChat(alice));
                Set(main, "GroupChat", group);
                ui.Do(() =>
                {
                    group.SetJids(new[] { "bob_public_7", "carol_public_7" }, new[] { "Bob Brown", "Carol Clark" }, 2);
                    group.Show();
                });
                Action<string, string> receive = (from, text) => ui.Do(() => Call(main, "XmppCon_OnMessageIn", alice, new XmppsMessageInEventArgs(from, "xmpp.messenger.example", "Seltatec Instant Messenger", text, "")));
                receive("bob_public_7", "G!r!o!u!p!A!d!d! dave_public_7 Dave Davis");
                receive("bob_public_7", "G!r!o!u!p! see you at 3");
                receive("carol_public_7", "G!r!o!u!p! c!l!o!s!e!");
                ListView people = (ListView)Get(group, "lvParticipants");
                Assert.Equal(new[] { "Bob Brown", "Dave Davis" }, ui.Do(() => people.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray()));
                Assert.Contains("see you at 3", ui.Do(() => ((RichTextBox)Get(group, "rtbConversation")).Text));
                Assert.Equal("Carol Clark has closed the chat window", ui.Do(() => ((Label)Get(group, "labStatus")).Text));
                ui.Do(() => group.Dispose());
                alice.Disconnect();
            }
        }

        [Fact]
        public void FileSize_LiteAllows10MB_ProFileSize100MB_AndPermissionsFollowResource()
        {
            using (world.Serve())
            using (Ui ui = new Ui())
            {
                frmMain.strServer = "xmpp.messenger.example";
                Xmpps alice = SignedIn("alice_public_7", "alice");
                string dir = world.NewDir("big");
                Func<long, string> file = size =>
                {
                    string path = Path.Combine(dir, size + ".bin");
                    using (FileStream stream = File.Create(path))
                    {
                        stream.SetLength(size);
                    }
                    return path;
                };
                Func<bool, string, string> send = (big, path) =>
                {
                    Fileattach attach = ui.Do(() => new Fileattach(new[] { path }, alice, big));
                    string result = null;
                    ui.Begin(() => result = (string)Call(attach, "sendftp", path));
                    if (path.EndsWith("1.bin"))
                    {
                        ui.Answer("Seltatec File Share Error", DialogResult.OK);
                    }
                    World.Until(() => result != null, 30000, "sendftp");
                    return result;
                };
                Assert.Equal("error", send(false, file(10485761)));
                Assert.StartsWith("alice_public_7", send(false, file(10485760)));
                Assert.Equal("error", send(true, file(104857601)));

                frmMain main = Refused(ui);
                TreeView tree = (TreeView)Get(main, "tvContacts");
                TreeNode bob = ui.Do(() => tree.Nodes.Add("Sales").Nodes.Add("Bob Brown"));
                ui.Do(() => tree.SelectedNode = bob);
                Set(main, "blFDesktop", false);
                Set(main, "blFMobile", true);
                Func<string, bool> allowed = resource => ui.Do(() => { bob.Name = resource; return (bool)Call(main, "allowFileTrans"); });
                Assert.False(allowed(""));
                Assert.False(allowed("Seltatec Instant Messenger"));
                Assert.True(allowed("Mobile"));
                alice.Disconnect();
            }
        }

        [Fact]
        public void SeveralFiles_EachWaitsForItsScan_AndIsNotifiedUnderItsOwnName()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Ui ui = new Ui())
            {
                frmMain main = Refused(ui);
                frmMain.strServer = "xmpp.messenger.example";
                Xmpps alice = SignedIn("alice_public_7", "alice");
                alice.OnMessageIn += (s, e) => ui.Begin(() => Call(main, "parseservermsg", e.MessageText));
                string dir = world.NewDir("several");
                string[] names = { "a.txt", "b.txt", "c.txt" };
                string[] files = names.Select(n => Path.Combine(dir, n)).ToArray();
                Array.ForEach(files, f => File.WriteAllText(f, f));
                Fileattach attach = ui.Do(() => new Fileattach(files, alice, false) { Tag = "bob_public_7" });
                ui.Do(() => attach.Show());
                foreach (string name in names)
                {
                    string[] note = bob.Next("^f!i!l!e!s!h!a!r!e! ").Substring(19).Split('|');
                    Assert.Equal(name, note[0]);
                    Assert.EndsWith("_" + name, note[1]);
                }
                ui.Do(() => attach.Dispose());
                alice.Disconnect();
            }
        }

        [Fact]
        public void OptionsOk_AsksBeforeAChangedId_AndOpensWithoutUnderscore()
        {
            using (Ui ui = new Ui())
            {
                Options options = ui.Do(() => new Options(true, 5, false, false, "carol", "pw", "carol", "pw", "", "xmpp.messenger.example", "xmpp.messenger.example", false, false, 0.93, true, "", false, false, true, false, "", "", true, false, "", "", true, false, "", "", false, true));
                DialogResult result = DialogResult.None;
                ui.Begin(() => result = options.ShowDialog());
                ui.Wait(options.Text);
                Button ok = (Button)Get(options, "btnOK");
                TextBox server = options.tbxCompanyID;
                ui.Begin(() => { server.Text = "other.example"; ok.PerformClick(); });
                ui.Answer("ID changed", DialogResult.No);
                World.Until(() => server.Text == "xmpp.messenger.example", 5000, "reverted");
                Assert.Equal(DialogResult.None, result);
                ui.Begin(() => { server.Text = "other.example"; ok.PerformClick(); });
                ui.Answer("ID changed", DialogResult.Yes);
                World.Until(() => result == DialogResult.OK, 5000, "OK");
                Assert.Equal("other.example", server.Text);
            }
        }

        [Fact]
        public void AutoLogout_FollowsTheOptionsSetting_DisconnectsAndOffersToReconnect()
        {
            using (world.Serve())
            using (Ui ui = new Ui())
            {
                frmMain main = Refused(ui);
                Xmpps alice = SignedIn("alice_public_7", "alice");
                Set(typeof(frmMain), "XmppCon", alice);
                frmMain.strServer = "xmpp.messenger.example";
                object[] fields = { "username", "alice_public_7", "strUsername", "alice", "password", "alice", "strPassword", "alice", "strBusinessID", "7", "intLogOutInterval", 1000 };
                for (int i = 0; i < fields.Length; i += 2)
                {
                    Set(main, (string)fields[i], fields[i + 1]);
                }
                System.Windows.Forms.Timer logout = (System.Windows.Forms.Timer)Get(main, "logoutTimer");
                ui.Do(() => logout.Interval = 300);
                Action<bool> options = autoLogOut =>
                {
                    ui.Begin(() => Call(main, "panOptions_MouseClick", main, null));
                    Options dialog = (Options)ui.Wait("Options");
                    ui.Do(() => { dialog.cbAutoLogOut.Checked = autoLogOut; ((Button)Get(dialog, "btnOK")).PerformClick(); });
                    World.Until(() => !dialog.Visible, 5000, "Options closed");
                };
                options(false);
                Thread.Sleep(2000);
                Assert.True(alice.Connected);
                options(true);
                ui.Wait("PelsaRel");
                Assert.False(alice.Connected);
                ui.Answer("PelsaRel", DialogResult.OK);
                ui.Do(() => logout.Enabled = false);
                alice.Disconnect();
            }
        }
    }
}
