// Stand-in for the Bambora terminal SDK (Bambora.Connect2T), which no package registry serves. It
// holds only the members DagsAvslut calls. Like the terminal, it answers from a thread of its own,
// built from the request it was sent. The terminal's sales locations are read from
// SalesLocations.txt beside the program, one "id name" a line; with none it is a single-location
// terminal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;

namespace Bambora.Connect2T
{
    public delegate void MessageReceivedHandler(object source, MessageReceivedArgs e);

    public class StringMap
    {
        public string key;
        public string value;
    }

    public class Transaction
    {
    }

    public class GetSalesLocationsRequest : Transaction
    {
    }

    public class SettleRequest : Transaction
    {
        public bool SendReceipt { get; set; }
        public bool ExtraSettleInformation { get; set; }
        public bool EnableExternalNetworking { get; set; }
        public char EnableDialog { get; set; }
        public string SalesLocationID { get; set; }
    }

    public class Response : Transaction
    {
        public Response(string messageType)
        {
            GetMessageType = messageType;
        }

        public string GetMessageType { get; private set; }
        public int? Result { get; set; }
        public int? TransactionResult { get; set; }
        public int? MaintenanceStatus { get; set; }
        public List<StringMap> SalesLocations { get; set; }
        public string ReceiptData { get; set; }
        public int DialogId { get; set; }
        public int DialogType { get; set; }
    }

    public class MessageReceivedArgs : EventArgs
    {
        private readonly Response _response;

        public MessageReceivedArgs(Response response)
        {
            _response = response;
        }

        public Response GetData()
        {
            return _response;
        }

        public string GetMessageInfo()
        {
            return _response.GetMessageType;
        }
    }

    public class Connection : IDisposable
    {
        private const char ESC = (char)27;
        private readonly MessageReceivedHandler _requestCallback;

        /// <summary>
        /// Throws, as a failed connection does, when the address is not a well-formed IP address.
        /// </summary>
        public Connection(string ip, int port, MessageReceivedHandler requestCallback, MessageReceivedHandler errorCallback, MessageReceivedHandler networkInformationCallback)
        {
            IPAddress address;
            if (ip == null || !IPAddress.TryParse(ip, out address))
            {
                throw new ArgumentException("Could not connect to " + ip + ":" + port);
            }
            _requestCallback = requestCallback;
            ConnectionStatus = true;
        }

        public Connection(int comPort, int baudrate, MessageReceivedHandler requestCallback, MessageReceivedHandler errorCallback, MessageReceivedHandler networkInformationCallback)
        {
            _requestCallback = requestCallback;
            ConnectionStatus = true;
        }

        public string LogPrefix { get; set; }
        public string LogPath { get; set; }
        public bool ConnectionStatus { get; private set; }

        public void SendRequest(Transaction request)
        {
            List<Response> answers = new List<Response>();
            List<StringMap> locations = ReadSalesLocations();
            SettleRequest settle = request as SettleRequest;
            if (settle == null)
            {
                answers.Add(new Response("GetSalesLocationsResponse") { Result = 0, SalesLocations = locations });
            }
            else
            {
                string id = settle.SalesLocationID;
                StringMap location = locations.Find(l => l.key == id);
                if (string.IsNullOrEmpty(id) || location != null)
                {
                    answers.Add(new Response("ReceiptRequest") { Result = 0, ReceiptData = Receipt(location) });
                    answers.Add(new Response("SettleResponse") { Result = 0, TransactionResult = 0 });
                }
                else
                {
                    // 104: illegal field, the terminal has no such sales location.
                    answers.Add(new Response("SettleResponse") { Result = 104, TransactionResult = 1 });
                }
                answers.Add(new Response("DialogRequest") { Result = 0, DialogId = 139, DialogType = 8 });
            }

            Thread terminal = new Thread(() =>
            {
                foreach (Response answer in answers)
                {
                    if (ConnectionStatus)
                    {
                        _requestCallback(this, new MessageReceivedArgs(answer));
                    }
                }
            }) { IsBackground = true };
            terminal.Start();
            // The terminal answers before SendRequest returns, as one on a fast network can.
            terminal.Join();
        }

        public void Dispose()
        {
            ConnectionStatus = false;
        }

        private static List<StringMap> ReadSalesLocations()
        {
            List<StringMap> locations = new List<StringMap>();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SalesLocations.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Trim().Split(new[] { ' ' }, 2);
                    if (parts[0].Length > 0)
                    {
                        locations.Add(new StringMap { key = parts[0], value = parts.Length > 1 ? parts[1] : "" });
                    }
                }
            }
            return locations;
        }

        private static string Receipt(StringMap location)
        {
            return ESC + "E" + "DAGSAVSLUT" + ESC + "F" + "\n" +
                (location == null ? "" : "Försäljningsställe:" + ESC + "B" + location.key + ESC + "B" + location.value + "\n") +
                DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + "\n" +
                ESC + "q" + "\n" +
                "Avstämning OK" + ESC + "d" + "\n";
        }
    }
}
