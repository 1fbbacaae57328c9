/*
 * Runs a Node socket.io server from stubs/socketio-server on a free port and checks that
 * SocketIOClientExample, beside a SocketIOConnection on one object, logs the server's news event.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class SocketTests : SceneTest
{
    [Fact]
    public void SocketIOClientExampleEmitsOnceReadyAndLogsTheNews()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint) listener.LocalEndpoint).Port;
        // The listener only serves to learn a free port for the server.
        listener.Stop();
        var repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "stubs", "socketio-server", "server.js"))) repo = Path.GetDirectoryName(repo.TrimEnd('/'));
        var start = new ProcessStartInfo("node", Path.Combine(repo, "stubs", "socketio-server", "server.js")) { RedirectStandardOutput = true };
        start.Environment["PORT"] = port.ToString();
        using (var server = Process.Start(start))
        {
            try
            {
                // The server's first output line shows it is ready.
                Assert.StartsWith("listening", server.StandardOutput.ReadLine());
                var root = Root();
                var client = Program.Make("Client", root.transform);
                client.AddComponent<SocketIOConnection>().url = "http://localhost:" + port;
                client.AddComponent<SocketIOClientExample>();
                root.SetActive(true);
                // Up to 200 rounds of 50 ms, about 10 s, each running one frame.
                for (int i = 0; i < 200 && !Output.Contains("Received Event: news("); i++)
                {
                    Thread.Sleep(50);
                    Player.Frame(0.05f);
                }
                Assert.Contains("Received Event: news([\"boo!\"])", Output);
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
