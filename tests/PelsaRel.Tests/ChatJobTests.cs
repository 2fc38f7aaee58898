using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using nsoftware.IPWorksSSL;
using Xunit;

namespace PelsaRel.Tests
{
    // Jobs 4 to 7 of JOBS.md: presence, one-to-one chat, auto reply, away.
    [Collection("world")]
    public class ChatJobTests
    {
        private const string Alice = "alice_public_7", Auto = "A!U!T!O!R!E!P!L!Y!";
        private readonly World world;

        public ChatJobTests(World world)
        {
            this.world = world;
        }

        private Client SignIn(params object[] registry)
        {
            return new Client(world, registry).SignIn("alice", "7", "alice");
        }

        private static int Alerts(Client client)
        {
            return Regex.Matches(client.Log, "PlaySound: .*Information Bar").Count;
        }

        [Fact]
        public void Job04_ContactPresence()
        {
            using (world.Serve())
            using (Client alice = SignIn("OnLineAlert", 1, "Hide", 1))
            {
                // icons are blank: an alert sounds only when a shown contact turns online from
                // another state (away, mobile), and hidden offline contacts come back silently
                string main = alice.Window("Seltatec Desktop Messenger");
                Peer carol = new Peer("carol_public_7", "carol");
                alice.See("Carol Clark", main);
                Assert.DoesNotContain("Dave", alice.Read(main));
                carol.Con.Presence = XmppsPresences.pcAway;
                Thread.Sleep(1500);
                Assert.Equal(0, Alerts(alice));
                carol.Con.Presence = XmppsPresences.pcChat;
                World.Until(() => Alerts(alice) == 1, 5000, "alert on away to online");
                carol.Dispose();
                World.Until(() => !alice.Read(main).Contains("Carol"), 15000, "offline Carol hidden");
                using (Peer mobile = new Peer("carol_public_7", "carol", "Mobile"))
                {
                    alice.See("Carol Clark", main);
                    using (Peer desk = new Peer("carol_public_7", "carol"))
                    {
                        World.Until(() => Alerts(alice) == 2, 5000, "alert on mobile to online");
                    }
                }
            }
        }

        [Fact]
        public void Job05_OneToOneChat()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = SignIn())
            {
                string main = alice.Window("Seltatec Desktop Messenger");
                alice.ClickAt(main, 100, 108, 1, 2);
                alice.Window("Dave Davis");
                alice.Type("h");
                alice.See("Dave Davis has never logged in");
                alice.Key("Return");
                alice.ClickAt(main, 100, 57, 1, 2);
                alice.Window("Bob Brown");
                alice.Type("hello bob", "Return");
                bob.Next("^t!y!p!i!n!g!$");
                bob.Next("^hello bob$");
                bob.Say(Alice, "t!y!p!i!n!g!");
                alice.Window("Bob Brown is typing a message");
                bob.Say(Alice, "hi alice");
                alice.See("hi alice");
                bob.Say(Alice, "c!l!o!s!e!");
                alice.Window("Bob Brown has closed the chat window");
                bob.Con.Disconnect();
                alice.Window("Bob Brown has logged off");
                using (Peer carol = new Peer("carol_public_7", "carol"))
                {
                    carol.Say(Alice, "hello from carol");
                    alice.Window("Carol Clark");
                    alice.See("hello from carol");
                }
            }
        }

        [Fact]
        public void Job06_AutoReply()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = SignIn("AutoReplyAlways", 1, "Reply", "Out until noon"))
            {
                bob.WaitPresence(Alice, 1);
                bob.Say(Alice, "are you there");
                alice.Window("Bob Brown");
                bob.Say(Alice, Auto + "Busy");
                bob.Say(Alice, "hello?");
                Thread.Sleep(3000);
                string[] got = bob.Messages.Select(m => m.MessageText).Where(t => t.StartsWith(Auto)).ToArray();
                Assert.Equal(new[] { Auto + "Out until noon", Auto + "Out until noon" }, got);
            }
        }

        [Fact]
        public void Job07_Away()
        {
            using (World.Served served = world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = SignIn("AutoAwayTime", 5000))
            {
                // auto logout waits a fixed hour: not tested
                string main = alice.Window("Seltatec Desktop Messenger");
                Client.X("mousemove 900 900");
                bob.WaitPresence(Alice, 2);
                Client.X("mousemove --window " + main + " 150 200 mousemove --window " + main + " 160 210");
                World.Until(() => bob.Presence[Alice] == 1, 3000, "online on mouse move");
                alice.ClickAt(main, 56, 360);
                World.Until(() => bob.Presence[Alice] == 2, 3000, "away on status click");
                Thread.Sleep(1000);
                alice.ClickAt(main, 56, 360);
                World.Until(() => bob.Presence[Alice] == 1, 3000, "online on status click");
                // idle, then active again, while the connection is down: the program goes on
                served.Server.Stop();
                Client.X("mousemove 900 900");
                Thread.Sleep(7000);
                Client.X("mousemove --window " + main + " 150 200 mousemove --window " + main + " 160 210");
                Thread.Sleep(1000);
                Assert.False(alice.Process.HasExited, alice.Log);
            }
        }
    }
}
