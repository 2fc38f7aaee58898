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
            string ok = Client.X("search --onlyvisible --name \"^OK$\"").Split('\n')[0];
            alice.ClickAt(ok, 4, 4);
            World.Until(() => box() == "", 15000, "the notice closed");
        }

        [Fact]
        public void Job21_Reconnect()
        {
            // signed in again after being signed in elsewhere, the refresh timer runs every 6 minutes:
            // the server goes down at once and comes back, and the test waits for that timer
            using (World.Served served = world.Serve())
            using (Client alice = Remembered())
            {
                using (Peer again = new Peer("alice_public_7", "alice"))
                {
                    Reconnect(alice);
                }
                served.Server.Stop();
                Thread.Sleep(2000);
                served.Server.Start();
                using (Peer bob = new Peer("bob_public_7", "bob"))
                {
                    int value;
                    Thread.Sleep(30000);
                    Assert.False(bob.Presence.TryGetValue("alice_public_7", out value));
                    World.Until(() => bob.Presence.TryGetValue("alice_public_7", out value) && value == 1 || alice.Process.HasExited, 420000, "alice back");
                    Assert.False(alice.Process.HasExited, alice.Log);
                }
                alice.Window(Main);
            }
        }
    }
}
