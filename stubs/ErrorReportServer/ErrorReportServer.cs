/*=============================================================================

    Stand-in for the error report server (a web form mailer) that part 016's
    ErrorReporter sends to. The reporter's address is fixed in its code; the
    reporter reaches this program as its HTTP proxy, named by a setting such as
    http_proxy=http://127.0.0.1:8016, so every request arrives here.

    Only what SendReport and TestConnectionToDestinationUrl use: a GET is
    answered with the form's page; a form POST (urlencoded, with a
    Content-Length) is checked for the fields its required_variables list
    names, then kept as a file report-N.txt in the folder given on the command
    line, one "name: value" per posted field in the posted order, and answered
    with a thank-you page. A form that lacks a required field is not kept and
    gets an empty answer, as the form mailer gives. Loopback only.

    mono ErrorReportServer.exe folder [port]     (port: 8016)

=============================================================================*/
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ErrorReportServer
{
    public static class ErrorReportServer
    {
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: mono ErrorReportServer.exe folder [port]");
                Environment.Exit(2);
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 8016);
            listener.Start();
            Directory.CreateDirectory(args[0]);
            Console.WriteLine("error report server on http://" + listener.LocalEndpoint + "/, reports in " + Path.GetFullPath(args[0]));
            Serve(listener, args[0]);
        }

        // Answers the listener's connections one at a time until the listener is stopped.
        public static void Serve(TcpListener listener, string folder)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                using (client)
                {
                    try { Answer(client.GetStream(), folder); }
                    catch (IOException e) { Console.Error.WriteLine("connection dropped: " + e.Message); }
                }
            }
        }

        static void Answer(NetworkStream stream, string folder)
        {
            // Request line and headers, up to the empty line.
            List<string> lines = new List<string>();
            StringBuilder line = new StringBuilder();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0) return;
                if (b == '\n')
                {
                    if (line.Length == 0) break;
                    lines.Add(line.ToString());
                    line.Length = 0;
                }
                else if (b != '\r') line.Append((char)b);
            }
            string method = lines[0].Split(' ')[0];
            int length = 0;
            bool expectContinue = false;
            foreach (string header in lines)
            {
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(header.Substring(15).Trim());
                if (header.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase) && header.IndexOf("100-continue", StringComparison.OrdinalIgnoreCase) > 0)
                    expectContinue = true;
            }
            Console.WriteLine(lines[0]);
            if (method != "POST")
            {
                Write(stream, "<html><body><form method=\"post\"></form></body></html>");
                return;
            }

            if (expectContinue)
            {
                byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(go, 0, go.Length);
            }
            byte[] body = new byte[length];
            for (int read = 0, n; read < length; read += n)
                if ((n = stream.Read(body, read, length - read)) == 0) throw new IOException("body cut short");

            // The urlencoded form's fields, in the posted order.
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            Dictionary<string, string> byName = new Dictionary<string, string>();
            foreach (string pair in Encoding.ASCII.GetString(body).Split('&'))
            {
                if (pair.Length == 0) continue;
                string[] kv = pair.Split(new char[] { '=' }, 2);
                string name = Decode(kv[0]), value = kv.Length > 1 ? Decode(kv[1]) : "";
                fields.Add(new KeyValuePair<string, string>(name, value));
                byName[name] = value;
            }
            string required;
            byName.TryGetValue("required_variables", out required);
            foreach (string name in (required ?? "").Split(','))
            {
                string value;
                if (name.Trim().Length > 0 && (!byName.TryGetValue(name.Trim(), out value) || value.Length == 0))
                {
                    Console.WriteLine("  not kept: required field " + name.Trim() + " is empty");
                    Write(stream, "");
                    return;
                }
            }

            StringBuilder report = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
                report.Append(field.Key).Append(": ").Append(field.Value).Append('\n');
            string file;
            int number = Directory.GetFiles(folder, "report-*.txt").Length;
            do file = Path.Combine(folder, "report-" + ++number + ".txt"); while (File.Exists(file));
            File.WriteAllText(file, report.ToString());
            Console.WriteLine("  kept as " + file);

            string to, subject;
            byName.TryGetValue("product_email_to", out to);
            byName.TryGetValue("subject", out subject);
            Write(stream, "<html><body>Thank you. Your report \"" + WebUtility.HtmlEncode(subject) +
                "\" was sent to " + WebUtility.HtmlEncode(to) + ".</body></html>");
        }

        static string Decode(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        static void Write(NetworkStream stream, string html)
        {
            byte[] body = Encoding.UTF8.GetBytes(html);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " +
                body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
