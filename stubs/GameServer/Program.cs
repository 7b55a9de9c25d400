// Stand-in for the game's server: the console program; commands come from a script file, then from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// GameServer.exe [--port 8088] [--http 8700] [script-file]
    /// Commands, one a line (# starts a comment):
    ///   send TYPE CMD fields...   fields i:1 h:2 l:3 f:1.5 d:2.5 s:text s:"text with spaces"
    ///   wait CMD                  until a frame with that id arrives
    ///   http PATH BODY            the body answered for that path
    ///   sleep MS
    ///   quit
    /// </summary>
    public static class Program
    {
        private const int HEART_BEAT = 99;

        public static int Main(string[] args)
        {
            int port = 8088;
            int httpPort = 8700;
            string script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[++i]);
                }
                else if (args[i] == "--http")
                {
                    httpPort = int.Parse(args[++i]);
                }
                else
                {
                    script = args[i];
                }
            }

            Server server = new Server(port, httpPort);
            server.Log += line => Console.WriteLine(line);
            server.Received += frame =>
            {
                if (frame.Cmd != HEART_BEAT)
                {
                    Console.WriteLine("<- " + frame);
                }
            };
            server.Start();
            Console.WriteLine("game on 127.0.0.1:" + server.Port + ", http proxy on 127.0.0.1:" + server.HttpPort);

            if (script != null)
            {
                foreach (string line in File.ReadAllLines(script))
                {
                    if (!Execute(server, line))
                    {
                        server.Stop();
                        return 0;
                    }
                }
            }
            string input;
            while ((input = Console.ReadLine()) != null)
            {
                if (!Execute(server, input))
                {
                    server.Stop();
                    return 0;
                }
            }
            // standard input has ended: keep serving until the process is stopped
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Runs one command line; false on quit.</summary>
        private static bool Execute(Server server, string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            int space = line.IndexOfAny(new[] { ' ', '\t' });
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (command)
                {
                    case "send":
                        {
                            List<string> tokens = Tokenize(rest);
                            short type = short.Parse(tokens[0]);
                            int cmd = int.Parse(tokens[1]);
                            object[] fields = new object[tokens.Count - 2];
                            for (int i = 0; i < fields.Length; i++)
                            {
                                fields[i] = Field(tokens[i + 2]);
                            }
                            int sent = server.Send(type, cmd, fields);
                            Console.WriteLine("-> cmd " + cmd + " type " + type + " to " + sent + " client(s)");
                            break;
                        }
                    case "wait":
                        {
                            int cmd = int.Parse(rest);
                            server.WaitFor(cmd, Timeout.Infinite);
                            Console.WriteLine("waited for cmd " + cmd);
                            break;
                        }
                    case "http":
                        {
                            int gap = rest.IndexOfAny(new[] { ' ', '\t' });
                            string path = gap < 0 ? rest : rest.Substring(0, gap);
                            string body = gap < 0 ? "" : rest.Substring(gap + 1);
                            server.SetHttp(path, body);
                            break;
                        }
                    case "sleep":
                        Thread.Sleep(int.Parse(rest));
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + command);
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
            }
            return true;
        }

        /// <summary>Splits on white space; s:"..." is one token up to the closing quote.</summary>
        private static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    i++;
                    continue;
                }
                if (string.CompareOrdinal(text, i, "s:\"", 0, 3) == 0)
                {
                    int close = text.IndexOf('"', i + 3);
                    if (close < 0)
                    {
                        close = text.Length;
                    }
                    tokens.Add("s:" + text.Substring(i + 3, close - i - 3));
                    i = close + 1;
                }
                else
                {
                    int start = i;
                    while (i < text.Length && !char.IsWhiteSpace(text[i]))
                    {
                        i++;
                    }
                    tokens.Add(text.Substring(start, i - start));
                }
            }
            return tokens;
        }

        /// <summary>A typed field: i:int h:short l:long f:float d:double s:string.</summary>
        private static object Field(string token)
        {
            string value = token.Substring(2);
            switch (token.Substring(0, 2))
            {
                case "i:": return int.Parse(value, CultureInfo.InvariantCulture);
                case "h:": return short.Parse(value, CultureInfo.InvariantCulture);
                case "l:": return long.Parse(value, CultureInfo.InvariantCulture);
                case "f:": return float.Parse(value, CultureInfo.InvariantCulture);
                case "d:": return double.Parse(value, CultureInfo.InvariantCulture);
                case "s:": return value;
                default: throw new FormatException("unknown field " + token);
            }
        }
    }
}
