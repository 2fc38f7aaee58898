using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace PelsaRel.Tests
{
    // Jobs 2, 3, 20 and 21 of JOBS.md: signing in and staying signed in, through the real PelsaRel.exe.
    [Collection("world")]
    public class SignInJobTests
    {
        private const string Main = "Seltatec Desktop Messenger";
        private readonly World world;

        public SignInJobTests(World world)
        {
            this.world = world;
        }

        [Fact]
        public void Job02_SignInNotHosted()
        {
            // a user who ran it before against another server and realm; the dialog offers those
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world, "First", "false", "Hosted", "false", "AutoLogonServer", "127.0.0.9", "Domain", "old.example"))
            {
                alice.Start().LogOn();
                Assert.NotEmpty(Client.Find("Realm"));
                Assert.Empty(Client.Find("Company ID"));
                alice.Type("alice_public_7", "Tab", "alice", "Tab", "127.0.0.1", "Tab", "xmpp.messenger.example", "Return");
                string main = alice.Window(Main);
                alice.Accept();
                bob.WaitPresence("alice_public_7", 1);
                Contacts(alice, main);
            }
        }

        [Fact]
        public void Job03_AutomaticSignIn()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world))
            {
                alice.SignIn("alice", "7", "alice", true);
                bob.WaitPresence("alice_public_7", 1);
                alice.Process.Kill();
                alice.Process.WaitForExit();
                bob.WaitPresence("alice_public_7", 0);
                alice.Start();
                string main = alice.Window(Main);
                Assert.Empty(Client.Find("PelsaRel Log On"));
                bob.WaitPresence("alice_public_7", 1);
                Contacts(alice, main);
            }
        }

        [Fact]
        public void Job20_SignedInElsewhere()
        {
            using (world.Serve())
            using (Client alice = new Client(world).SignIn("alice", "7", "alice"))
            {
                using (Peer again = new Peer("alice_public_7", "alice"))
                {
                    Reconnect(alice);
                    World.Until(() => !again.Con.Connected, 15000, "the other sign in driven out");
                }
                using (Peer mobile = new Peer("alice_public_7", "alice", "Mobile"))
                {
                    Reconnect(alice);
                    mobile.WaitPresence("alice_public_7", 1);
                }
                alice.Window(Main);
            }
        }

        // signed in automatically with what "Remember" kept (reconnecting reads it from there)
        private Client Remembered(params object[] more)
        {
            Client alice = new Client(world, "First", "false", "VersionNumber", "1", "AutoLogon", 1, "AutoLogonUsername", "alice", "AutoLogonPassword", "alice", "Company", "7");
            alice.WriteRegistry(more);
            alice.Start();
            alice.Accept();
            return alice;
        }

        // the company's contact list as the user reads it
        private static void Contacts(Client alice, string main)
        {
            World.Until(() => Regex.IsMatch(alice.Read(main), "Bob Brown\\s+Support\\s+Carol Clark\\s+Dave Davis"), 15000, "contact list");
        }

        // the notice a user gets when signed in elsewhere (a shown window named PelsaRel), answered OK
        private static void Reconnect(Client alice)
        {
            Func<string> box = () => Client.X("search --onlyvisible --name \"^PelsaRel$\"");
            World.Until(() => box() != "", 15000, "the notice");
            alice.See("You have logged on at another location", box());
            alice.Press("OK");
            World.Until(() => box() == "", 15000, "the notice closed");
        }

        [Fact]
        public void Job21_Reconnect()
        {
            // the refresh timer runs every 6 minutes from a completed sign in: alice's (signed in again
            // after being signed in elsewhere) falls while the server is down, bob's (signed in later)
            // after it is back, and the test waits for both
            using (World.Served served = world.Serve())
            using (Client alice = Remembered("AutoAwayTime", 5000))
            {
                using (Peer again = new Peer("alice_public_7", "alice"))
                {
                    Reconnect(alice);
                }
                Client.X("mousemove 900 900");
                using (Peer carol = new Peer("carol_public_7", "carol"))
                {
                    carol.WaitPresence("alice_public_7", 2);
                    Thread.Sleep(30000);
                    using (Client bob = Remembered("AutoLogonUsername", "bob", "AutoLogonPassword", "bob"))
                    {
                        carol.WaitPresence("bob_public_7", 1);
                        served.Server.Stop();
                        string box = alice.Window("Connection Error", 420000);
                        alice.See("problem with the network", box);
                        Thread.Sleep(5000);
                        Assert.False(alice.Process.HasExited, alice.Log);
                        // Yes while it is still down, and Yes to the next question once it is back
                        alice.Press("Yes");
                        alice.See("logon automatically");
                        served.Server.Start();
                        alice.Press("Yes");
                        using (Peer dave = new Peer("dave_public_7", "dave"))
                        {
                            int value;
                            World.Until(() => dave.Presence.TryGetValue("alice_public_7", out value), 15000, "alice back");
                            Assert.False(dave.Presence.TryGetValue("bob_public_7", out value));
                            // no splash (a shown window named PelsaRel), no new question
                            Thread.Sleep(5000);
                            Assert.Equal("", Client.X("search --onlyvisible --name \"^(PelsaRel|Connection Error)$\" getwindowname %@"));
                            World.Until(() => dave.Presence.TryGetValue("bob_public_7", out value) && value == 1 || bob.Process.HasExited, 120000, "bob back");
                            Assert.False(bob.Process.HasExited, bob.Log);
                        }
                    }
                }
                alice.Window(Main);
            }
        }
    }
}
