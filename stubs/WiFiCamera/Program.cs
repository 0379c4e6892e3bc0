// Stand-in for the WiFi camera's own service, which the program reaches at the camera's address
// ([AdsetForm] WiFiCamAddress; 10.10.1.1:8196 on the camera's network), one port for UDP and TCP:
//  - UDP "led" is answered with the LED light's level in ASCII digits (0 off, 1 to 4);
//    "led,N" sets it (1 to 4; 9 turns the light off) and is not answered (MainForm.ImageAdjust.cs,
//    MainForm.PreviewHelpers.cs, MainForm_Event-Video.cs);
//  - HTTP GET /input.json answers the camera's controls, {"controls":[{"name", "id", "min", "max",
//    "default", "value"}, ...]}, numbers as text (MainForm.UserExposureAndEdf.cs WifiCamreaGetVideoPaam);
//  - HTTP GET /?action=command_ng&dest=0&plugin=0&id=<id>&group=1&value=<v> sets the control
//    with that id (decimal, as the program sends them; WifiCameraSetVideoParam), which the next
//    /input.json gives; a value outside the control's range is refused (result -1).
// The controls are the camera sensor's video controls under their V4L2 names and ids. Pan and
// tilt are in arc seconds (the program divides by 3600 for degrees), the iris in f-stops (the
// program multiplies by 10, the camera library's unit); power line frequency 0 off, 1 50 Hz,
// 2 60 Hz; "Exposure, Auto" 1 manual, 3 automatic.
// Usage: mono WiFiCamera.exe [address:port]  (127.0.0.1:8196 when not given); runs until ended.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WiFiCamera
{
    internal static class Program
    {
        private sealed class Control
        {
            public string Name;
            public int Id, Min, Max, Default, Value;
        }

        private static readonly Control[] Controls =
        {
            New("Brightness", 0x00980900, -64, 64, 0),
            New("Contrast", 0x00980901, 0, 64, 32),
            New("Saturation", 0x00980902, 0, 128, 64),
            New("White Balance Temperature, Auto", 0x0098090c, 0, 1, 1),
            New("Gamma", 0x00980910, 72, 500, 100),
            New("Gain", 0x00980913, 0, 100, 0),
            New("Power Line Frequency", 0x00980918, 0, 2, 1),
            New("Sharpness", 0x0098091b, 0, 6, 3),
            New("Backlight Compensation", 0x0098091c, 0, 2, 1),
            New("Exposure, Auto", 0x009a0901, 0, 3, 3),
            New("Pan (Absolute)", 0x009a0908, -648000, 648000, 0),
            New("Tilt (Absolute)", 0x009a0909, -648000, 648000, 0),
            New("Iris, Absolute", 0x009a0911, 1, 16, 2),
        };

        private static int led;

        private static Control New(string name, int id, int min, int max, int value)
        {
            return new Control { Name = name, Id = id, Min = min, Max = max, Default = value, Value = value };
        }

        private static int Main(string[] args)
        {
            string[] at = (args.Length > 0 ? args[0] : "127.0.0.1:8196").Split(':');
            IPEndPoint address = new IPEndPoint(IPAddress.Parse(at[0]), int.Parse(at[1]));
            UdpClient udp = new UdpClient(address);
            TcpListener http = new TcpListener(address);
            http.Start();
            new Thread(() => Led(udp)) { IsBackground = true }.Start();
            while (true)
            {
                using (TcpClient client = http.AcceptTcpClient())
                {
                    try
                    {
                        Answer(client.GetStream());
                    }
                    catch (IOException)
                    {
                        // the caller went away (the program gives up after 3 seconds)
                    }
                }
            }
        }

        private static void Led(UdpClient udp)
        {
            while (true)
            {
                IPEndPoint from = null;
                string command = Encoding.ASCII.GetString(udp.Receive(ref from)).Trim();
                if (command == "led")
                {
                    byte[] level = Encoding.ASCII.GetBytes(led.ToString());
                    udp.Send(level, level.Length, from);
                }
                else if (command.StartsWith("led,") && int.TryParse(command.Substring(4), out int n) && (n >= 0 && n <= 4 || n == 9))
                {
                    led = n == 9 ? 0 : n;
                }
            }
        }

        private static void Answer(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
                // headers: not needed
            }
            string path = request.Length > 1 ? request[1] : "";
            string status = "200 OK", body;
            if (request[0] == "GET" && path == "/input.json")
            {
                body = "{\"controls\":[" + string.Join(",", Controls.Select(c => string.Format(
                    "{{\"name\":\"{0}\",\"id\":\"{1}\",\"min\":\"{2}\",\"max\":\"{3}\",\"default\":\"{4}\",\"value\":\"{5}\"}}",
                    c.Name, c.Id, c.Min, c.Max, c.Default, c.Value))) + "]}";
            }
            else if (request[0] == "GET" && path.StartsWith("/?"))
            {
                Dictionary<string, string> query = path.Substring(2).Split('&').Select(p => p.Split('='))
                    .Where(p => p.Length == 2).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => Uri.UnescapeDataString(g.First()[1]));
                body = "{\"result\":\"" + Command(query) + "\"}";
            }
            else
            {
                status = "404 Not Found";
                body = "";
            }
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: application/json\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }

        /// <summary>command_ng: 0 when the control took the value, -1 otherwise.</summary>
        private static int Command(Dictionary<string, string> query)
        {
            string action, id, value;
            if (!query.TryGetValue("action", out action) || action != "command_ng" || !query.TryGetValue("id", out id)
                || !query.TryGetValue("value", out value) || !int.TryParse(id, out int controlId) || !int.TryParse(value, out int v))
            {
                return -1;
            }
            Control control = Controls.FirstOrDefault(c => c.Id == controlId);
            if (control == null || v < control.Min || v > control.Max)
            {
                return -1;
            }
            control.Value = v;
            return 0;
        }
    }
}
