using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Brirofen.GameServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brirofen.Tests
{
    // A run of the client as the start joins it: the game server stand-in on a free loopback port with its own copy
    // of the replies, and the start (player/) in its own process, fed touch commands on standard input.
    public sealed class ClientRun : IDisposable
    {
        public readonly GameServerHost Server;
        public readonly string Folder;
        public readonly List<string> ServerLog = new List<string>();
        public string Output = string.Empty;

        public ClientRun()
        {
            // Each run gets its own folder, so replies edited by one test and the persistent data
            // of one start never reach another run; Dispose removes it.
            Folder = Path.Combine(Path.GetTempPath(), "brirofen-" + Guid.NewGuid().ToString("N"));
            string replies = Path.Combine(Folder, "replies");
            Directory.CreateDirectory(replies);
            // The shipped replies are copied rather than served in place, so Reply and EditReply
            // change only this run's copy.
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "replies")))
                File.Copy(file, Path.Combine(replies, Path.GetFileName(file)));
            // ServerLog is filled under a lock because the server calls Log as requests arrive. A
            // test that replaces Server.Log must still call the old delegate, or ServerLog stops
            // filling.
            Server = new GameServerHost(FreePort(), replies) { Log = line => { lock (ServerLog) ServerLog.Add(line); } };
            Server.Start();
        }

        // Runs the start with these commands (then quit) and returns what it printed.
        public string Play(params string[] commands)
        {
            // The second argument is the start's persistent folder. ReturningUser and BoxUser
            // write PlayerPrefs.json there before Play, and a later Play in the same run finds
            // what an earlier one saved.
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" \"" + Path.Combine(Folder, "persistent") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            start.Environment["BRIROFEN_SERVER"] = "http://127.0.0.1:" + Server.Port + "/";
            using (Process player = Process.Start(start))
            {
                // Standard error is drained in the background before anything is written or read,
                // so a full error pipe cannot block the process while standard output is being
                // read to the end.
                var error = player.StandardError.ReadToEndAsync();
                foreach (string command in commands) player.StandardInput.WriteLine(command);
                player.StandardInput.WriteLine("quit");
                // Closing standard input after "quit" tells the start that no more commands will
                // come.
                player.StandardInput.Close();
                Output = player.StandardOutput.ReadToEnd();
                Assert.True(player.WaitForExit(120000), "the start did not end");
                // Error text is appended to Output, so a test that looks for "Exception" in Output
                // also sees what went to standard error.
                Output += error.Result;
            }
            return Output;
        }

        // What one command printed (the lines after its echo, up to the next command).
        public string After(string command, int occurrence = 1)
        {
            // Each command is found by its echo "> command\n", and the result runs up to the next
            // "\n> ". For example, After("show", 2) is what the second "show" printed. Commands
            // with the same text share one count. An occurrence past the last echo gives an empty
            // string.
            string[] parts = Output.Split("> " + command + "\n");
            return parts.Length > occurrence ? parts[occurrence].Split("\n> ")[0] : string.Empty;
        }

        public void Reply(string ty, string json) => File.WriteAllText(Path.Combine(Folder, "replies", ty + ".json"), json);

        public List<Dictionary<string, string>> Sent(string ty)
        {
            // Requests is locked because the server adds to it while the test reads it.
            lock (Server.Requests) return Server.Requests.Where(r => r.TryGetValue("ty", out var t) && t == ty).ToList();
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the system pick a free loopback port. The listener is stopped so the
            // server can bind that port.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
            // A folder that cannot be deleted is left behind rather than failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
