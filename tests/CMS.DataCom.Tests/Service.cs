/*
 * Starts a local service on the loopback interface from the embedded data.json, optionally altered
 * by the caller's callback, and points the CMSDataComApiUrl app setting at it before creating a
 * client with a fixed token. Dispose stops the server and removes the setting, which is static and
 * shared by every test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

using CMS.DataCom;
using CMS.SettingsProvider;
using DataComService;
using Newtonsoft.Json.Linq;

/// <summary>
/// The Data.com replacement started on 127.0.0.1 with its own copy of the sample data, and a client behind the licence.
/// </summary>
internal sealed class Service : IDisposable
{
    public static readonly NetworkCredential Jane = new NetworkCredential("jane.doe@example.com", "jane-secret");
    public static readonly NetworkCredential John = new NetworkCredential("john.roe@example.com", "john-secret");

    private readonly DataComServer mServer;

    public Service(Action<JObject> change = null)
    {
        JObject data;
        using (var reader = new StreamReader(typeof(Service).Assembly.GetManifestResourceStream("data.json")))
        {
            data = JObject.Parse(reader.ReadToEnd());
        }

        change?.Invoke(data);
        // Port 0 makes the listener pick a free port, which is read and released so the server can
        // bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        mServer = new DataComServer(data, port);
        mServer.Start();
        SettingsHelper.AppSettings["CMSDataComApiUrl"] = mServer.BaseUrl;
        Client = new DataComClient(new HttpResourceProvider(), "sample-token");
    }

    public DataComClient Client { get; private set; }

    public void Dispose()
    {
        mServer.Dispose();
        SettingsHelper.AppSettings.Remove("CMSDataComApiUrl");
    }
}
