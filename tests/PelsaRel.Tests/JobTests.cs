using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace PelsaRel.Tests
{
    // One test a job of JOBS.md, through the real PelsaRel.exe against the stand-in server.
    [Collection("world")]
    public class JobTests
    {
        private readonly World world;

        public JobTests(World world)
        {
            this.world = world;
        }

        [Fact]
        public void Job01_SignInHosted()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world))
            {
                alice.Start().LogOn();
                alice.Type("alice", "Tab", "", "Tab", "alice", "Return");
                alice.See("Invalid Business ID");
                alice.Press("OK");
                alice.Window("Connection Error");
                alice.Press("Yes");
                alice.LogOn();
                alice.Type("Tab", "7", "Tab", "wrong", "Return");
                alice.Window("Connection Error");
                alice.Press("Yes");
                alice.LogOn();
                alice.Type("Tab", "Tab", "alice", "Return");
                string main = alice.Window("Seltatec Desktop Messenger");
                alice.Accept();
                bob.WaitPresence("alice_public_7", 1);
                string list = alice.Read(main);
                Assert.Matches("Sales\\s+Bob Brown\\s+Support\\s+Carol Clark\\s+Dave Davis", list);
            }
        }
    }
}
