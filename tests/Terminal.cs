/*
 * Runs the built program under script so that it sees a terminal. A background thread appends all
 * of its output to one buffer under a lock. Send sets a mark before writing keys, so Screen and
 * Expect only see output produced after the latest keys. Expect polls every 50 ms and fails after
 * 30 seconds. The constructor waits for the menu, so each test starts there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace CatBinaryCS.Tests
{
    // Runs the built program in a pseudo-terminal (util-linux script), as a user does in a terminal.
    sealed class Terminal : IDisposable
    {
        /// <summary>
        /// Enter is a carriage return; Down and Up are the ANSI cursor-key escape sequences.
        /// </summary>
        public const string Enter = "\r", Down = "\u001b[B", Up = "\u001b[A";

        readonly Process process;
        readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// Offset in output where Screen begins; only Send moves it.
        /// </summary>
        int mark;

        public Terminal()
        {
            string program = Path.Combine(AppContext.BaseDirectory, "CatBinaryCS.dll");
            // With -q, -f, -e and -c, script runs the command quietly and flushes output. Its
            // typescript goes to /dev/null, so only the terminal stream reaches stdout.
            var start = new ProcessStartInfo("script", $"-qfec \"dotnet '{program}'\" /dev/null")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardInputEncoding = new UTF8Encoding(false),
                StandardOutputEncoding = Encoding.UTF8,
            };
            start.Environment["TERM"] = "xterm";
            process = Process.Start(start);
            new Thread(() =>
            {
                var buffer = new char[4096];
                int n;
                // Read returns 0 only at end of stream. The thread is a background thread, so it
                // never keeps the test host alive.
                while ((n = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
                    lock (output) output.Append(buffer, 0, n);
            }) { IsBackground = true }.Start();
            Expect("->Encoding");
        }

        // What the program wrote since the last keys were sent.
        public string Screen
        {
            get { lock (output) return output.ToString(mark, output.Length - mark); }
        }

        public void Expect(string text)
        {
            var clock = Stopwatch.StartNew();
            while (!Screen.Contains(text))
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(30))
                    Assert.Fail($"Timed out waiting for {text}; saw: {Screen}");
                Thread.Sleep(50);
            }
        }

        public void Send(string keys)
        {
            // The mark is set before writing, so output caused by these keys always falls after
            // it.
            lock (output) mark = output.Length;
            process.StandardInput.Write(keys);
            process.StandardInput.Flush();
        }

        // From the menu: sends the keys, each once its screen is up, then enters one line.
        public void Run(string line, params string[] menuKeys)
        {
            foreach (string key in menuKeys)
            {
                Send(key);
                // The next key goes only after this key's screen appears. Any key other than Down
                // or Up is taken to lead to the input prompt.
                Expect(key == Down ? "->Decoding" : key == Up ? "->Encoding" : "Input: ");
            }
            Send(line + Enter);
        }

        public void Dispose()
        {
            // Killing the whole tree also stops the dotnet child of script.
            process.Kill(entireProcessTree: true);
            process.Dispose();
        }
    }
}
