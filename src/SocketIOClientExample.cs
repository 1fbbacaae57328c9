using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// This is a simplified example of a Unity game client using socket.io
/// </summary>
[RequireComponent(typeof(SocketIOConnection))]
public class SocketIOClientExample : MonoBehaviour
{
    IEnumerator Start()
    {
        SocketIOConnection io = GetComponent<SocketIOConnection>();

        // The handler is registered before the wait, so it is in place as soon as the connection
        // is ready.
        io.On("news", HandleNewsEvent);

        // Emitting waits until Ready, checking once per frame.
        while (!io.Ready)
            yield return null;
        
        io.Emit("my other event", "boo!");
    }

    void HandleNewsEvent(SocketIOConnection socket, SocketIOMessage msg)
    {
        Debug.Log("Received Event: " + msg.eventName + "(" + msg.args + ")");
    }
}
