using System;
using System.IO;
using System.Linq;
using System.Threading;
using nsoftware.IPWorksSSL;
using Xunit;

namespace PelsaRel.Tests
{
    // Jobs 12-16 of JOBS.md (history, server settings and licence, upgrade, options, connection
    // test) through the real PelsaRel.exe against the stand-in server.
    [Collection("world")]
    public class ServerJobTests
    {
        private readonly World world;

        public ServerJobTests(World world)
        {
            this.world = world;
        }

        // Starts the program and signs in through the LogOn dialog; accepts the licence when asked for.
        private static string SignIn(Client client, bool licence, params string[] keys)
        {
            client.Start();
            client.LogOn();
            client.Type(keys);
            string main = client.Window("Seltatec Desktop Messenger");
            if (licence)
            {
                client.Accept();
            }
            return main;
        }

        // Right-clicks the contact in the list (row y of the main window) and picks the menu's History.
        private static void History(Client client, string main, int y)
        {
            client.ClickAt(main, 100, y);
            client.ClickAt(main, 100, y, 3);
            client.ClickAt(main, 130, y + 80);
        }

        // opens Options (the panel under the list) at the tab x pixels along
        private static void Options(Client client, string main, int tabX)
        {
            client.ClickAt(main, 40, 360);
            client.ClickAt(client.Window("Options"), tabX, 10);
        }

        [Fact]
        public void Job12_ChatHistory()
        {
            using (World.Served served = world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world))
            {
                served.Server.SetPro("alice_public_7", true);
                string main = SignIn(alice, true, "alice", "Tab", "7", "Tab", "alice", "Return");
                bob.WaitPresence("alice_public_7", 1);
                bob.Say("alice_public_7", "Hello Alice");
                alice.ClickAt(alice.Window("Bob Brown"), 120, 410);
                alice.Type("Hi Bob", "Return");
                bob.Next("Hi Bob");
                History(alice, main, 57);
                // the label over the dates list of the History window
                string dates = alice.Window("Choose History Date");
                alice.ClickAt(dates, 40, 23);
                Thread.Sleep(2000);
                alice.ClickAt(dates, 11, 380);
                alice.Window("Specifiy Destination File");
                string csv = Path.Combine(alice.Dir, "history.csv");
                alice.Type(csv, "Return");
                World.Until(() => File.Exists(csv), 15000, "the saved history");
                Assert.Matches("^Bob Brown,\\d\\d:\\d\\d:\\d\\d,Hello Alice\r\nI,\\d\\d:\\d\\d:\\d\\d,Hi Bob\\s*$", File.ReadAllText(csv));

                alice.Dispose();
                served.Server.SetPro("alice_public_7", false);
                main = SignIn(alice, false, "alice", "Tab", "7", "Tab", "alice", "Return");
                World.Until(() => alice.Reg("Pro") == "0", 15000, "Lite settings");
                History(alice, main, 57);
                alice.See("not available in PelsaRel Lite");
            }
        }

        [Fact]
        public void Job13_SettingsAndLicence()
        {
            using (World.Served served = world.Serve())
            using (Client erin = new Client(world))
            using (Client alice = new Client(world))
            {
                SignIn(erin, true, "erin", "Tab", "9", "Tab", "erin", "Return");
                World.Until(() => erin.Reg("Pro") == "0", 15000, "settings line");
                AssertReg(erin, "0 0 0 0 1 0 0 0 0 0 0 1", "File_Desktop", "File_Mobile", "Admin", "Broadcast", "AutoReply", "GroupChat", "Google", "MSN", "AIM", "File_Size", "History", "Virus");
                erin.Dispose();
                served.Server.SetPro("erin_public_9", true);
                SignIn(erin, false, "erin", "Tab", "9", "Tab", "erin", "Return");
                World.Until(() => erin.Reg("Pro") == "1", 15000, "Pro settings");
                Thread.Sleep(2000);
                Assert.Empty(Client.Find("PelsaRel License Agreement"));
                erin.Dispose();

                SignIn(alice, false, "alice", "Tab", "7", "Tab", "alice", "Return");
                alice.Click(alice.Window("PelsaRel License Agreement"), "Decline");
                alice.See("You have not accepted the License Agreement");
                alice.Click(alice.Window("PelsaRel"), "OK");
                Assert.True(alice.Process.WaitForExit(15000));
            }
        }

        [Fact]
        public void Job14_Upgrade()
        {
            string version = Path.Combine(world.Web, "version.txt");
            string old = File.ReadAllText(version);
            try
            {
                File.WriteAllText(version, "0.94\n");
                using (world.Serve())
                using (Client alice = new Client(world))
                {
                    // a broken earlier download, which the MD5 check must replace
                    string setup = Path.Combine(alice.Dir, "C:\\Program Files\\Seltatec\\setup.exe");
                    File.WriteAllText(setup, "broken");
                    World.Run("mkdir", "-p \"/Program Files/Seltatec\"");
                    World.Run("ln", "-sfn \"" + setup + "\" \"/Program Files/Seltatec/setup.exe\"");
                    // the licence was accepted at an earlier start (both dialogs are modal; under Mono the
                    // later one takes all input)
                    using (Peer before = new Peer("alice_public_7", "alice"))
                    {
                        before.Say("server@xmpp.messenger.example", "1", "LICENSE");
                    }
                    SignIn(alice, false, "alice", "Tab", "7", "Tab", "alice", "Return");
                    alice.See("An Upgrade is available");
                    alice.Click(alice.Window("PelsaRel"), "Yes");
                    World.Until(() => File.Exists(Path.Combine(alice.Dir, "setup.log")), 30000, "the installer");
                    Assert.Equal(File.ReadAllBytes(Path.Combine(world.Web, "setup.exe")), File.ReadAllBytes(setup));
                    Assert.True(alice.Process.WaitForExit(15000));
                }
            }
            finally
            {
                File.WriteAllText(version, old);
            }
        }

        [Fact]
        public void Job15_Options()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world, "AutoAwayStatus", "0"))
            {
                string main = SignIn(alice, true, "alice", "Tab", "7", "Tab", "alice", "Return");
                bob.WaitPresence("alice_public_7", 1);
                Options(alice, main, 30);
                string opts = alice.Window("Options");
                // ticking a box that started unticked enables what it governs
                alice.Click(opts, "Enable Auto Away");
                alice.Click(opts, "5");
                alice.Key("Up");
                alice.Key("Up");
                alice.Click(opts, "Enable Auto Logon");
                alice.ClickAt(opts, 205, 175);
                alice.Key("End");
                alice.Type("2");
                X(opts, "Enable Audio Alerts.*");
                alice.Click(opts, "Hide Offline Contacts");
                alice.Click(opts, "Auto Log Out After One Hours Inactivity");
                alice.ClickAt(opts, 95, 10);
                alice.ClickAt(opts, 150, 77);
                alice.Type("Back soon");
                alice.Click(opts, "Always AutoReply");
                alice.Click(opts, "OK");
                alice.Gone("Options");
                AssertReg(alice, "420000 1 alice alice2 1 1 0 Back soon 1 1", "AutoAwayTime", "AutoLogon", "AutoLogonUsername", "AutoLogonPassword", "OnLineAlert", "Hide", "AutoLogout", "Reply", "AutoReplyAway", "AutoReplyAlways");
                string list = alice.Read(main);
                Assert.Contains("Bob Brown", list);
                Assert.DoesNotContain("Carol Clark", list);
                bob.Con.Presence = XmppsPresences.pcAway;
                Thread.Sleep(1000);
                bob.Con.Presence = XmppsPresences.pcChat;
                World.Until(() => alice.Log.Contains("PlaySound"), 15000, "audio alert");
                bob.Say("alice_public_7", "Are you there");
                bob.Next("Back soon");
            }
        }

        [Fact]
        public void Job16_ConnectionTest()
        {
            using (World.Served served = world.Serve())
            using (Client alice = new Client(world, "Hosted", "false"))
            {
                string main = SignIn(alice, true, "alice_public_7", "Tab", "alice", "Return");
                Options(alice, main, 230);
                string opts = alice.Window("Options");
                alice.Click(opts, "Test Connection");
                alice.Window("Connection to Messaging Server is up.");
                alice.Window("Connection to File Server is up.");
                alice.Window("Connection to Web Server is up.");
                // Not hosted, the server is typed in the options: one with no file or web server.
                alice.ClickAt(opts, 30, 10);
                X(opts, "Seltatec Server", 110);
                alice.Key("End");
                Client.X("key --repeat 30 BackSpace");
                alice.Type("127.0.0.2");
                alice.Click(opts, "OK");
                alice.Click(alice.Window("ID changed"), "Yes");
                alice.Gone("Options");
                AssertReg(alice, "127.0.0.2", "AutoLogonServer");
                Options(alice, main, 230);
                alice.Click(opts = alice.Window("Options"), "Test Connection");
                alice.Window("Connection to File Server is down.");
                alice.Window("Connection to Web Server is down.");
                served.Server.Stop();
                alice.Click(opts, "Test Connection");
                alice.Window("Connection to Messaging Server is down.");
            }
        }

        // the registry values (Mono writes them out a few seconds after they are set)
        private static void AssertReg(Client client, string expected, params string[] names)
        {
            Func<string> values = () => string.Join(" ", names.Select(client.Reg));
            try
            {
                World.Until(() => values() == expected, 10000, "registry");
            }
            catch (TimeoutException)
            {
            }
            Assert.Equal(expected, values());
        }

        // clicks x pixels into the control whose name matches the pattern
        private static void X(string window, string pattern, int x = 4)
        {
            Client.X("mousemove --window " + Client.Find(pattern)[0] + " " + x + " 4 click 1");
            Thread.Sleep(300);
        }
    }
}
