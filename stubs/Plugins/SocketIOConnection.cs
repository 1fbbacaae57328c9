// Replacement for the socket.io client plug-in, written from the game's calls: the protocol is
// handed to the SocketIOClient package. Events arrive on the client's threads and are handed to
// the handlers in Update, on the frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

public class SocketIOMessage
{
    public string eventName;
    /// <summary>The event's data as the JSON text that came.</summary>
    public string args;
}

public class SocketIOConnection : MonoBehaviour
{
    public string url = "http://localhost:3000";

    SocketIOClient.SocketIO client;
    readonly Dictionary<string, List<Action<SocketIOConnection, SocketIOMessage>>> handlers = new Dictionary<string, List<Action<SocketIOConnection, SocketIOMessage>>>();
    readonly ConcurrentQueue<SocketIOMessage> received = new ConcurrentQueue<SocketIOMessage>();

    public bool Ready { get { return client != null && client.Connected; } }

    void Start()
    {
        client = new SocketIOClient.SocketIO(new Uri(url));
        client.OnAny((eventName, context) =>
        {
            // RawText is the whole packet, ["name", data...]: the data stays, as JSON.
            var packet = System.Text.Json.Nodes.JsonNode.Parse(context.RawText).AsArray();
            packet.RemoveAt(0);
            received.Enqueue(new SocketIOMessage { eventName = eventName, args = packet.ToJsonString() });
            return System.Threading.Tasks.Task.CompletedTask;
        });
        client.ConnectAsync().ContinueWith(t => Debug.Log("socket.io connection failed: " + t.Exception.InnerException.Message),
            System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
    }

    void Update()
    {
        SocketIOMessage msg;
        while (received.TryDequeue(out msg))
        {
            List<Action<SocketIOConnection, SocketIOMessage>> list;
            if (handlers.TryGetValue(msg.eventName, out list))
            {
                foreach (var handler in list) handler(this, msg);
            }
        }
    }

    public void On(string eventName, Action<SocketIOConnection, SocketIOMessage> handler)
    {
        List<Action<SocketIOConnection, SocketIOMessage>> list;
        if (!handlers.TryGetValue(eventName, out list)) handlers[eventName] = list = new List<Action<SocketIOConnection, SocketIOMessage>>();
        list.Add(handler);
    }

    public void Emit(string eventName, object data)
    {
        client.EmitAsync(eventName, new[] { data });
    }

    void OnDestroy()
    {
        if (client != null) client.DisconnectAsync().ContinueWith(t => client.Dispose());
    }
}
