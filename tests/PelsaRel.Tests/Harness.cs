using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using nsoftware.IPWorksSSL;
using SeltatecServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelsaRel.Tests
{
    [CollectionDefinition("world")]
    public class WorldCollection : ICollectionFixture<World>
    {
    }

    // The machine the program runs on: the real FTP and web servers, the installer stand-in, the
    // users file; each test starts its own stand-in server (Serve) so its state starts empty.
    public sealed class World : IDisposable
    {
        public readonly string Repo, Root, Ftp, Web, Exe, Users;
        private readonly List<Process> servers = new List<Process>();
        // held for the whole run: with no client left the X server resets, and a program that
        // starts during the reset can't open the display. Xlib's threads come first (WinForms in
        // the rule tests asks for them later, which must be before any display is opened).
        internal readonly IntPtr display;

        [DllImport("libX11.so.6")] private static extern int XInitThreads();
        [DllImport("libX11.so.6")] internal static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] internal static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] internal static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11.so.6")] internal static extern int XSync(IntPtr display, bool discard);

        public World()
        {
            XInitThreads();
            display = XOpenDisplay(IntPtr.Zero);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Repo = dir;
            while (!File.Exists(Path.Combine(Repo, "PelsaRel.sln")))
            {
                Repo = Path.GetDirectoryName(Repo.TrimEnd('/'));
            }
            string config = dir.Contains("/Release/") ? "Release" : "Debug";
            Exe = Path.Combine(Repo, "src/bin/" + config + "/net48/PelsaRel.exe");
            Users = Path.Combine(Repo, "stubs/Server/users.txt");
            Root = Path.Combine(Path.GetTempPath(), "pelsarel-tests-" + Process.GetCurrentProcess().Id);
            Ftp = NewDir("ftp");
            Web = NewDir("web");
            Run("mcs", "-nologo -out:" + Web + "/setup.exe " + Repo + "/stubs/Setup/Setup.cs");
            Run("sh", "-c \"md5sum setup.exe > setup.md5; echo 0.93 > version.txt\"", Web);
            servers.Add(Start("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -w -d " + Ftp + " -u hosted -P '<FTP_PASSWORD>'"));
            servers.Add(Start("/usr/bin/python3", "-m http.server 80 --bind 127.0.0.1 --directory " + Web));
            Until(() => Listening(21) && Listening(80), 20000, "FTP and web servers");
        }

        public string NewDir(string name)
        {
            string path = Path.Combine(Root ?? Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(path);
            return path;
        }

        // A fresh stand-in server for one test, stopped when disposed.
        public Served Serve()
        {
            return new Served(new Server(Users, Ftp, Web));
        }

        public sealed class Served : IDisposable
        {
            public readonly Server Server;

            public Served(Server server)
            {
                Server = server;
                server.Start();
            }

            public void Dispose()
            {
                Server.Stop();
            }
        }

        public static bool Listening(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public static Process Start(string file, string args, string cwd = null)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.WorkingDirectory = cwd ?? Path.GetTempPath();
            Process process = Process.Start(info);
            process.OutputDataReceived += delegate { };
            process.ErrorDataReceived += delegate { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        public static string Run(string file, string args, string cwd = null)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.WorkingDirectory = cwd ?? Path.GetTempPath();
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public static void Until(Func<bool> condition, int ms, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > ms)
                {
                    throw new TimeoutException("waited " + ms + " ms for " + what);
                }
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            foreach (Process process in servers)
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(Root, true);
            XCloseDisplay(display);
        }
    }

    // The real PelsaRel.exe, started as its users start it, with its own HOME (registry) and
    // working folder, on the test's X display; driven and read through X (xdotool, screenshots).
    public sealed class Client : IDisposable
    {
        public readonly string Home, Dir;
        public readonly StringBuilder Output = new StringBuilder();
        public Process Process;
        // MONO_ENV_OPTIONS of the program, e.g. a --trace of exceptions it throws and swallows
        public string MonoOptions;
        private readonly World world;

        public Client(World world, params object[] registry)
        {
            this.world = world;
            Home = world.NewDir("home");
            Dir = world.NewDir("work");
            if (registry.Length > 0)
            {
                // settings kept from an earlier run: not the program's first start
                WriteRegistry(registry.Concat(new object[] { "First", "false" }).ToArray());
            }
        }

        // name, value pairs written to Software\SeltatecIM before the program starts
        public void WriteRegistry(params object[] registry)
        {
            Dictionary<string, object> values = ReadRegistry();
            for (int i = 0; i < registry.Length; i += 2)
            {
                values[(string)registry[i]] = registry[i + 1];
            }
            StringBuilder xml = new StringBuilder("<values>\n");
            foreach (KeyValuePair<string, object> value in values)
            {
                string type = value.Value is int ? "int" : "string";
                xml.Append("<value name=\"" + value.Key + "\"\ntype=\"" + type + "\">" + value.Value + "</value>\n");
            }
            Directory.CreateDirectory(RegistryDir);
            File.WriteAllText(Path.Combine(RegistryDir, "values.xml"), xml + "</values>\n");
        }

        private string RegistryDir
        {
            get { return Path.Combine(Home, ".mono/registry/CurrentUser/software/seltatecim"); }
        }

        public Dictionary<string, object> ReadRegistry()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            string file = Path.Combine(RegistryDir, "values.xml");
            if (File.Exists(file))
            {
                string text = File.ReadAllText(file);
                foreach (Match m in Regex.Matches(text, "<value name=\"([^\"]*)\"\\s*type=\"([^\"]*)\">([^<]*)</value>"))
                {
                    string raw = m.Groups[3].Value;
                    values[m.Groups[1].Value] = m.Groups[2].Value == "int" ? (object)int.Parse(raw) : raw;
                }
            }
            return values;
        }

        public string Reg(string name)
        {
            object value;
            return ReadRegistry().TryGetValue(name, out value) ? value.ToString() : null;
        }

        public Client Start()
        {
            // the keyboard follows the pointer again, as on a fresh display
            World.XSetInputFocus(world.display, (IntPtr)1, 1, IntPtr.Zero);
            World.XSync(world.display, false);
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + world.Exe + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.WorkingDirectory = Dir;
            info.EnvironmentVariables["HOME"] = Home;
            if (MonoOptions != null)
            {
                info.EnvironmentVariables["MONO_ENV_OPTIONS"] = MonoOptions;
            }
            Process = Process.Start(info);
            Process.OutputDataReceived += (s, e) => { lock (Output) { Output.AppendLine(e.Data); } };
            Process.ErrorDataReceived += (s, e) => { lock (Output) { Output.AppendLine(e.Data); } };
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();
            return this;
        }

        // what is on screen and what the program printed, for a failure's message
        private string Screen
        {
            get { return "\nwindows: " + X("search --onlyvisible --name . getwindowname %@").Replace("\n", " | ") + "\nexited: " + Process.HasExited + "\n" + Log; }
        }

        public string Log
        {
            get { lock (Output) { return Output.ToString(); } }
        }

        // Starts the program and signs in through the LogOn dialog, accepting the licence.
        public Client SignIn(string user, string company, string password, bool remember = false)
        {
            try
            {
                Start();
                LogOn();
                Type(user, "Tab", company, "Tab", password, "Tab");
                if (remember)
                {
                    Key("space");
                }
                Key("Return");
                Window("Seltatec Desktop Messenger");
                Accept();
                return this;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        // waits for the LogOn dialog and moves the pointer over it (the keyboard goes where it points)
        public string LogOn()
        {
            string window = Window("PelsaRel Log On");
            Thread.Sleep(1000);
            X("mousemove --window " + window + " 20 10");
            return window;
        }

        public void Accept()
        {
            Window("Accept", 60000);
            Click(Window("PelsaRel License Agreement"), "Accept");
            Gone("PelsaRel License Agreement");
        }

        public static string X(string args)
        {
            return World.Run("xdotool", args).Trim();
        }

        // window ids whose name matches the whole pattern
        public static string[] Find(string pattern)
        {
            return X("search --name \"^(" + pattern + ")$\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string Window(string pattern, int ms = 30000)
        {
            string[] ids = null;
            Until(() => (ids = Find(pattern)).Length > 0, ms, "window " + pattern);
            return ids[0];
        }

        public void Gone(string pattern, int ms = 15000)
        {
            Until(() => Find(pattern).Length == 0, ms, "no window " + pattern);
        }

        // World.Until, whose timeout also tells what is on screen
        private void Until(Func<bool> condition, int ms, string what)
        {
            try
            {
                World.Until(condition, ms, what);
            }
            catch (TimeoutException e)
            {
                throw new TimeoutException(e.Message + Screen);
            }
        }

        public void Type(params string[] keysAndTexts)
        {
            foreach (string item in keysAndTexts)
            {
                if (item == "Tab" || item == "Return" || item == "Escape" || item.Contains("+"))
                {
                    Key(item);
                }
                else
                {
                    X("type --delay 20 \"" + item + "\"");
                }
            }
        }

        public void Key(string key)
        {
            X("key " + key);
            Thread.Sleep(200);
        }

        // clicks the control (a child window) named text; window is the form it is in
        public void Click(string window, string text, int button = 1)
        {
            X("mousemove --window " + Find(Regex.Escape(text))[0] + " 4 4 click " + button);
            Thread.Sleep(300);
        }

        // clicks the button named text of the dialog on screen (e.g. a message box's OK)
        public void Press(string text)
        {
            string id = null;
            World.Until(() => (id = X("search --onlyvisible --name \"^" + text + "$\"")) != "", 15000, "button " + text);
            ClickAt(id.Split('\n')[0], 4, 4);
        }

        // a left click also gives the window the keyboard, as a window manager would
        public void ClickAt(string window, int x, int y, int button = 1, int clicks = 1)
        {
            X("mousemove --window " + window + " " + x + " " + y + " click --repeat " + clicks + " " + button + (button == 1 ? " windowfocus " + window : ""));
            Thread.Sleep(300);
        }

        public Bitmap Shot(string window)
        {
            string file = Path.Combine(Dir, "shot-" + Guid.NewGuid().ToString("N") + ".png");
            World.Run("import", "-window " + window + " " + file);
            return new Bitmap(file);
        }

        // the text a person reads in the window, or on the whole screen (screenshot, OCR)
        public string Read(string window = "root")
        {
            string file = Path.Combine(Dir, "read.png");
            World.Run("import", "-window " + window + " -resize 200% -colorspace Gray " + file);
            return World.Run("tesseract", file + " - --psm 11");
        }

        public void See(string text, string window = "root", int ms = 15000)
        {
            World.Until(() => Read(window).Contains(text), ms, "text " + text);
        }

        public void Dispose()
        {
            if (Process != null && !Process.HasExited)
            {
                Process.Kill();
                Process.WaitForExit();
            }
        }
    }

    // The other party: a client of the stand-in networks (Xmpps replacement) signed in as a user.
    public sealed class Peer : IDisposable
    {
        public readonly Xmpps Con = new Xmpps();
        public readonly BlockingCollection<XmppsMessageInEventArgs> Messages = new BlockingCollection<XmppsMessageInEventArgs>();
        public readonly ConcurrentDictionary<string, int> Presence = new ConcurrentDictionary<string, int>();

        public Peer(string user, string password, string resource = "Seltatec Instant Messenger", string server = "xmpp.messenger.example")
        {
            Con.IMServer = server;
            Con.Resource = resource;
            Con.OnMessageIn += (s, e) => Messages.Add(e);
            Con.OnPresence += (s, e) => Presence[e.User] = e.Availability;
            Con.Connect(user, password);
            Con.Presence = XmppsPresences.pcChat;
        }

        public void Say(string to, string text, string subject = "")
        {
            Con.MessageText = text;
            Con.MessageSubject = subject;
            Con.MessageType = XmppsMessageTypes.mtChat;
            Con.SendMessage(to);
        }

        // the next message whose text matches, skipping the others
        public string Next(string pattern, int ms = 15000)
        {
            XmppsMessageInEventArgs e;
            Stopwatch watch = Stopwatch.StartNew();
            while (Messages.TryTake(out e, Math.Max(0, ms - (int)watch.ElapsedMilliseconds)))
            {
                if (Regex.IsMatch(e.MessageText, pattern))
                {
                    return e.MessageText;
                }
            }
            throw new TimeoutException("no message like " + pattern);
        }

        public void WaitPresence(string user, int availability)
        {
            int value;
            World.Until(() => Presence.TryGetValue(user, out value) && value == availability, 15000, user + " availability " + availability);
        }

        public void Dispose()
        {
            Con.Disconnect();
        }
    }
}
