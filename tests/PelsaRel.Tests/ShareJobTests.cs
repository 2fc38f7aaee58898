using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using SeltatecServer;
using Xunit;

namespace PelsaRel.Tests
{
    // Jobs 8 to 11 of JOBS.md: group chat, broadcast, sending and receiving files.
    [Collection("world")]
    public class ShareJobTests
    {
        private readonly World world;

        public ShareJobTests(World world)
        {
            this.world = world;
        }

        // signs the user in (password = name) and gives the contact list's window, its list clicked for keys
        private static string Main(Client c, string user = "alice", string company = "7")
        {
            c.SignIn(user, company, user);
            string main = c.Window("Seltatec Desktop Messenger");
            Thread.Sleep(1500);
            c.ClickAt(main, 100, 300);
            return main;
        }

        // clicks (with Ctrl held, if ctrl) the contact list's row 0..4: Sales, Bob, Support, Carol, Dave
        private static void Row(string main, int row, int button = 1, bool ctrl = true)
        {
            string key = ctrl ? " keydown ctrl" : "";
            Client.X("mousemove --window " + main + " 100 " + (40 + 17 * row) + key + " click " + button + (ctrl ? " keyup ctrl" : ""));
            Thread.Sleep(400);
        }

        // clicks the word shown on screen (a menu entry), found by OCR
        private static void Choose(Client c, string word)
        {
            string file = Path.Combine(c.Dir, "menu.png");
            World.Run("import", "-window root -resize 200% " + file);
            string[] f = World.Run("tesseract", file + " - --psm 11 tsv").Split('\n').Select(l => l.Split('\t')).First(l => l.Length == 12 && l[11].Trim() == word);
            Client.X("mousemove " + (int.Parse(f[6]) + int.Parse(f[8]) / 2) / 2 + " " + (int.Parse(f[7]) + int.Parse(f[9]) / 2) / 2 + " click 1");
            Thread.Sleep(500);
        }

        [Fact]
        public void Job08_GroupChat()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Peer carol = new Peer("carol_public_7", "carol"))
            using (Peer dave = new Peer("dave_public_7", "dave"))
            using (Client alice = new Client(world))
            {
                string main = Main(alice);
                Row(main, 1);
                Row(main, 3);
                Row(main, 3, 3);
                Choose(alice, "Group");
                Assert.Contains("carol_public_7", bob.Next("^G!r!o!u!p!C!h!a!t! alice_public_7 "));
                Assert.Contains("bob_public_7", carol.Next("^G!r!o!u!p!C!h!a!t! "));
                string group = alice.Window("Group");
                alice.ClickAt(group, 100, 449);
                alice.Type("hello all", "Return");
                bob.Next("^G!r!o!u!p! hello all$");
                carol.Next("^G!r!o!u!p! hello all$");
                bob.Say("alice_public_7", "G!r!o!u!p! hi from bob");
                alice.See("hi from bob", group);
                alice.ClickAt(group, 440, 131, 1, 2);
                Assert.Contains("bob_public_7 carol_public_7", dave.Next("^G!r!o!u!p!C!h!a!t! "));
                carol.Next("^G!r!o!u!p!A!d!d! dave_public_7 Dave Davis");
                bob.Say("alice_public_7", "G!r!o!u!p! c!l!o!s!e!");
                alice.Window("Bob Brown has closed the chat window");
                alice.ClickAt(group, 570, 18);
                alice.Gone("Group");
                carol.Next("^G!r!o!u!p! c!l!o!s!e!$");
                dave.Next("^G!r!o!u!p! c!l!o!s!e!$");
                Thread.Sleep(1000);
                Assert.DoesNotContain("never logged in", alice.Read());
                bob.Say("alice_public_7", "G!r!o!u!p!C!h!a!t! bob_public_7");
                group = alice.Window("Group");
                alice.ClickAt(group, 100, 449);
                alice.Type("back", "Return");
                bob.Next("^G!r!o!u!p! back$");
            }
        }

        [Fact]
        public void Job09_Broadcast()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world))
            {
                string main = Main(alice);
                Row(main, 0, 3, false);
                Choose(alice, "Broadcast");
                alice.Window("Group Broadcast");
                alice.Type("meeting at ten", "Return");
                alice.Gone("Group Broadcast");
                bob.Next("^BROADCAST meeting at ten$");
                bob.Say("alice_public_7", "BROADCAST office closes early");
                string chat = alice.Window("Bob Brown");
                Thread.Sleep(1000);
                Bitmap shot = alice.Shot(chat);
                int red = 0;
                for (int x = 0; x < shot.Width; x++)
                {
                    for (int y = 0; y < shot.Height; y++)
                    {
                        Color c = shot.GetPixel(x, y);
                        red += c.R > 200 && c.G < 80 && c.B < 80 ? 1 : 0;
                    }
                }
                Assert.True(red > 20, "red pixels: " + red);
            }
        }

        // right-clicks the contact list's row, picks "File Transfer" and gives the file to the dialog
        private static void SendFile(Client c, string main, int row, string file)
        {
            Row(main, row, 3, false);
            Choose(c, "Transfer");
            c.Window("Select a File ");
            Thread.Sleep(1000);
            c.Type(file, "Return");
            c.Gone("Select a File ");
        }

        [Fact]
        public void Job10_SendFile()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world) { MonoOptions = "--trace=E:System.InvalidOperationException,E:System.ObjectDisposedException" })
            {
                string file = Path.Combine(alice.Dir, "plan.txt");
                File.WriteAllText(file, "the plan");
                string main = Main(alice);
                // a group's menu, which has no File Transfer, comes first
                Row(main, 0, 3, false);
                alice.Key("Escape");
                SendFile(alice, main, 1, file);
                string remote = bob.Next("^f!i!l!e!s!h!a!r!e! plan.txt[|]").Split('|')[1];
                Assert.Equal("the plan", File.ReadAllText(Path.Combine(world.Ftp, remote)));
                string big = Path.Combine(alice.Dir, "big.bin");
                File.WriteAllBytes(big, new byte[10485761]);
                SendFile(alice, main, 1, big);
                alice.Window("Seltatec File Share Error");
                alice.See("10MB");
                alice.Key("Return");
                string virus = Path.Combine(alice.Dir, "eicar.txt");
                File.WriteAllText(virus, @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*");
                SendFile(alice, main, 1, virus);
                alice.Window("Seltatec File Share");
                alice.See("detected in file eicar.txt");
                alice.Press("OK");
                Assert.Empty(Directory.GetFiles(world.Ftp, "*big.bin"));
                Assert.Throws<TimeoutException>(() => bob.Next("f!i!l!e!s!h!a!r!e!", 2000));
                // the progress display ends with the form the virus closed
                Assert.DoesNotContain("PelsaRel.Fileattach", alice.Log);
            }
            string users = Path.Combine(world.NewDir("users"), "users.txt");
            File.WriteAllText(users, File.ReadAllText(world.Users) + "\nseltatec | fred_public_9 | fred | Fred Fox | Sales\n");
            using (new World.Served(new Server(users, world.Ftp, world.Web)))
            using (Peer fred = new Peer("fred_public_9", "fred"))
            using (Client erin = new Client(world))
            {
                Row(Main(erin, "erin", "9"), 1, 3, false);
                Choose(erin, "Transfer");
                erin.Window("Seltatec File Share");
                erin.See("You are unable to send files to this contact");
                Assert.Empty(Client.Find("Select a File "));
            }
        }

        [Fact]
        public void Job11_ReceiveFile()
        {
            using (world.Serve())
            using (Peer bob = new Peer("bob_public_7", "bob"))
            using (Client alice = new Client(world))
            {
                Main(alice);
                File.WriteAllText(Path.Combine(world.Ftp, "bob_public_7_1_report.txt"), "quarterly");
                bob.Say("alice_public_7", "f!i!l!e!s!h!a!r!e! report.txt|bob_public_7_1_report.txt");
                string box = alice.Window("Seltatec File Share");
                alice.See("File available for download");
                alice.Click(box, "Yes");
                alice.Window("Specifiy Destination Folder");
                Thread.Sleep(1000);
                alice.Key("Return");
                box = alice.Window("Seltatec File Share");
                alice.See("report.txt Received from Bob Brown");
                alice.Click(box, "No");
                alice.Gone("Seltatec File Share");
                Assert.Equal("quarterly", File.ReadAllText(Path.Combine(alice.Dir, "report.txt")));
            }
        }
    }
}
