using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using nsoftware.IPWorksSSL;
using Xunit;

namespace PelsaRel.Tests
{
    // Jobs 17 to 19 (Google, MSN, AIM: Pro), 22 (tray and window) and 23 (help) of JOBS.md.
    [Collection("world")]
    public class NetworkJobTests
    {
        private const string Main = "Seltatec Desktop Messenger";
        private readonly World world;
        private readonly BlockingCollection<string> inbox = new BlockingCollection<string>();

        public NetworkJobTests(World world)
        {
            this.world = world;
        }

        // Options (bottom left), "Public IM": ticks the network, types user and password, OK
        private static void Enable(Client alice, string main, string box, string user)
        {
            alice.ClickAt(main, 40, 360);
            string options = alice.Window("Options");
            alice.ClickAt(options, 160, 10);
            alice.Click(options, box);
            alice.Type("Tab", user, "Tab", "alice");
            alice.Click(options, "OK");
            alice.Gone("Options");
        }

        // clicks the tab label (once enabled) until the tree shows the pattern
        private static void Tab(Client alice, string main, string label, string pattern)
        {
            string text = "";
            try
            {
                World.Until(() => { if (label != null) alice.Click(main, label); return Regex.IsMatch(text = alice.Read(main), pattern); }, 20000, label + " tab like " + pattern);
            }
            catch (TimeoutException e)
            {
                throw new TimeoutException(e.Message + ", read:\n" + text);
            }
        }

        // a user of the stand-in's MSN (1863) or AIM (5190) network; inbox gets what it receives
        private Xmpps Other(int port, string user)
        {
            bool msn = port == 1863;
            Xmpps con = new Xmpps { IMServer = msn ? "messenger.hotmail.com" : "login.oscar.aol.com", IMPort = port };
            con.Config("Domain=" + (msn ? "hotmail.com" : "aol.com"));
            con.OnMessageIn += (s, e) => inbox.Add(e.MessageText);
            con.Connect(user, user.Replace("aim", ""));
            con.Presence = XmppsPresences.pcChat;
            return con;
        }

        private static void Say(Xmpps con, string to, string text)
        {
            con.MessageText = text;
            con.MessageType = XmppsMessageTypes.mtChat;
            con.SendMessage(to);
        }

        private string Received()
        {
            string text;
            inbox.TryTake(out text, 15000);
            return text;
        }

        // types in the chat window, sends with Return
        private static void Reply(Client alice, string title, string text)
        {
            alice.ClickAt(alice.Window(title), 120, 425);
            alice.Type(text, "Return");
        }

        [Fact]
        public void Job17_GoogleTalk()
        {
            using (World.Served served = world.Serve())
            using (Peer bob = new Peer("bob@gmail.com", "bob", server: "talk.google.com"))
            using (Client alice = new Client(world, "First", "false", "Hide", 1))
            {
                served.Server.SetPro("alice_public_7", true);
                string main = alice.SignIn("alice", "7", "alice").Window(Main);
                Enable(alice, main, "Enable Google Talk Logon", "alice@gmail.com");
                Tab(alice, main, "Google", "Friends\\s+Bob Gray");
                using (Peer carol = new Peer("carol@gmail.com", "carol", server: "talk.google.com"))
                {
                    alice.See("Carol Gold", main);
                }
                World.Until(() => !alice.Read(main).Contains("Carol"), 15000, "Carol hidden");
                bob.Say("alice@gmail.com", "hello from gmail");
                alice.See("hello from gmail", alice.Window("Bob Gray"));
                Reply(alice, "Bob Gray", "hi bob");
                bob.Next("^hi bob$");
            }
        }

        [Fact]
        public void Job17_LiteKeepsNetworksOff()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob@gmail.com", "bob", server: "talk.google.com"))
            using (Client alice = new Client(world, "First", "false", "EnableGoogle", 1, "GoogleUser", "alice@gmail.com", "GooglePass", "alice",
                "EnableMSN", 1, "MSNUser", "alice", "MSNPass", "alice", "EnableAIM", 1, "AIMUser", "aliceaim", "AIMPass", "alice"))
            {
                int seen = 0;
                Other(1863, "bob").OnPresence += (s, e) => seen++;
                Other(5190, "bobaim").OnPresence += (s, e) => seen++;
                string main = alice.SignIn("alice", "7", "alice").Window(Main);
                Thread.Sleep(3000);
                Assert.False(bob.Presence.ContainsKey("alice"));
                Assert.Equal(0, seen);
                Assert.DoesNotMatch("Google|MSN|AOL", alice.Read(main));
            }
        }

        [Fact]
        public void Job18_Msn()
        {
            using (World.Served served = world.Serve())
            using (Client alice = new Client(world))
            {
                Xmpps bob = Other(1863, "bob");
                Xmpps carol = Other(1863, "carol");
                served.Server.SetPro("alice_public_7", true);
                string main = alice.SignIn("alice", "7", "alice").Window(Main);
                Enable(alice, main, "Enable Windows Live Logon", "alice");
                Tab(alice, main, "MSN", "Friends\\s+Bob Marsh\\s+Work\\s+Carol Mills\\s+Dave Moore");
                alice.ClickAt(main, 100, 66, 1, 2);
                Reply(alice, "Bob Marsh", "hi bob");
                Assert.Matches("^hi bob$", Received());
                Say(carol, "alice@hotmail.com", "hello from msn");
                alice.See("hello from msn", alice.Window("Carol Mills"));
            }
        }

        [Fact]
        public void Job19_Aim()
        {
            using (World.Served served = world.Serve())
            using (Client alice = new Client(world))
            {
                Xmpps bob = Other(5190, "bobaim");
                served.Server.SetPro("alice_public_7", true);
                string main = alice.SignIn("alice", "7", "alice").Window(Main);
                Enable(alice, main, "Enable AOL Logon", "aliceaim");
                Tab(alice, main, "AOL", "Offline\\s+(\\w+\\s+)*Buddies\\s+bobaim\\s+Family");
                bob.Disconnect();
                Tab(alice, main, null, "Offline\\s+carolaim\\s+daveaim\\s+bobaim\\s+Buddies\\s+Family");
                bob = Other(5190, "bobaim");
                Tab(alice, main, null, "daveaim\\s+Buddies\\s+bobaim");
                Say(bob, "aliceaim", "hello from aim");
                alice.See("hello from aim", alice.Window("bobaim"));
                Reply(alice, "bobaim", "hi bob");
                Assert.Matches("^hi bob$", Received());
            }
        }

        private const string X11 = "libX11.so.6";

        [DllImport(X11)] private static extern IntPtr XInternAtom(IntPtr d, string n, bool o);
        [DllImport(X11)] private static extern IntPtr XCreateSimpleWindow(IntPtr d, IntPtr p, int x, int y, int w, int h, int b, IntPtr c, IntPtr g);
        [DllImport(X11)] private static extern IntPtr XDefaultRootWindow(IntPtr d);
        [DllImport(X11)] private static extern int XSetSelectionOwner(IntPtr d, IntPtr s, IntPtr w, IntPtr t);
        [DllImport(X11)] private static extern int XSelectInput(IntPtr d, IntPtr w, IntPtr m);
        [DllImport(X11)] private static extern int XPending(IntPtr d);
        [DllImport(X11)] private static extern int XNextEvent(IntPtr d, byte[] e);

        // the next client message of this type to the desktop: window, data[0], data[2]
        private static long[] Message(IntPtr d, string type)
        {
            long atom = (long)XInternAtom(d, type, false);
            byte[] e = new byte[192];
            long[] m = null;
            World.Until(() =>
            {
                while (m == null && XPending(d) > 0)
                {
                    XNextEvent(d, e);
                    if (BitConverter.ToInt32(e, 0) == 33 && BitConverter.ToInt64(e, 40) == atom)
                    {
                        m = new[] { BitConverter.ToInt64(e, 32), BitConverter.ToInt64(e, 56), BitConverter.ToInt64(e, 72) };
                    }
                }
                return m != null;
            }, 15000, type);
            return m;
        }

        private static bool Shown()
        {
            return Client.X("search --onlyvisible --name \"^" + Main + "$\"") != "";
        }

        // the tray icon's menu opens above and left of the pointer
        private static void TrayMenu(string icon, int y)
        {
            Client.X("mousemove --window " + icon + " 5 5 click 3 sleep 1 mousemove 530 " + y + " click 1");
        }

        [Fact]
        public void Job22_TrayAndWindow()
        {
            // stand-in desktop: tray owner (shows the docked icon), hears iconify requests
            IntPtr d = World.XOpenDisplay(IntPtr.Zero);
            IntPtr root = XDefaultRootWindow(d);
            XSetSelectionOwner(d, XInternAtom(d, "_NET_SYSTEM_TRAY_S0", false), XCreateSimpleWindow(d, root, 0, 0, 1, 1, 0, IntPtr.Zero, IntPtr.Zero), IntPtr.Zero);
            XSelectInput(d, root, (IntPtr)(1 << 19));
            XPending(d);
            try
            {
                using (world.Serve())
                using (Client alice = new Client(world))
                {
                    string main = alice.SignIn("alice", "7", "alice").Window(Main);
                    string icon = Message(d, "_NET_SYSTEM_TRAY_OPCODE")[2].ToString();
                    Client.X("windowmap " + icon + " windowmove " + icon + " 600 600");
                    Client.X("mousemove --window " + main + " 150 15 mousedown 1 mousemove_relative 100 50 mouseup 1");
                    World.Until(() => alice.Reg("XPos") == "100" && alice.Reg("YPos") == "50", 5000, "position in the registry");
                    alice.ClickAt(main, 263, 17);
                    World.Until(() => !Shown(), 5000, "hidden");
                    Assert.False(alice.Process.WaitForExit(1000));
                    TrayMenu(icon, 570);
                    World.Until(Shown, 5000, "restored");
                    Client.X("windowsize " + main + " 300 480");
                    World.Until(() => alice.Reg("WSize") == "300" && alice.Reg("HSize") == "480", 5000, "size in the registry");
                    alice.ClickAt(main, 261, 17);
                    long[] iconify = Message(d, "WM_CHANGE_STATE");
                    Assert.Equal(main + " 3", iconify[0] + " " + iconify[1]);
                    TrayMenu(icon, 591);
                    Assert.True(alice.Process.WaitForExit(15000));
                }
            }
            finally
            {
                World.XCloseDisplay(d);
            }
        }

        [Fact]
        public void Job23_Help()
        {
            // Mono runs a URL as what PATH holds under its name (xdg-open it finds but does not run): the
            // stand-in browser sits there.
            string bin = world.NewDir("bin"), path = Environment.GetEnvironmentVariable("PATH");
            string browser = bin + "/http://www.messenger.example/IM_help.html";
            Directory.CreateDirectory(Path.GetDirectoryName(browser));
            File.WriteAllText(browser, "#!/bin/sh\necho \"$0\" > " + bin + "/url\n");
            World.Run("chmod", "+x " + browser);
            using (world.Serve())
            using (Client alice = new Client(world))
            {
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                try
                {
                    alice.SignIn("alice", "7", "alice");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                }
                alice.ClickAt(alice.Window(Main), 72, 360);
                World.Until(() => File.Exists(bin + "/url"), 10000, "browser started");
                Assert.Equal(browser + "\n", File.ReadAllText(bin + "/url"));
            }
        }
    }
}
