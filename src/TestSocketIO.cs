using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using SocketIOClient;
using UnityEngine;

/// <summary>
/// The socket.io connection to the retailer server. Messages sent before the connection is up are
/// held and sent once it is; the socket's callbacks run on the main thread, in Update.
/// </summary>
public class TestSocketIO : MonoBehaviour
{
    public static TestSocketIO Instance;

    /// <summary>The server's base URL, from the LOTTERY_SERVER setting.</summary>
    public static string myIp = Environment.GetEnvironmentVariable("LOTTERY_SERVER") ?? "http://127.0.0.1:3000";

    SocketIO socket;
    bool connected;
    readonly List<KeyValuePair<string, JSONObject>> held = new List<KeyValuePair<string, JSONObject>>();
    readonly ConcurrentQueue<Action> callbacks = new ConcurrentQueue<Action>();

    void Awake()
    {
        Instance = this;
        socket = new SocketIO(myIp);
        socket.OnConnected += (sender, e) => callbacks.Enqueue(OnConnected);
        socket.OnReconnected += (sender, e) => callbacks.Enqueue(OnConnected);
        socket.OnDisconnected += (sender, e) => callbacks.Enqueue(OnDisconnected);
        socket.OnReconnectError += (sender, e) => callbacks.Enqueue(OnDisconnected);
        socket.On("removeBet", response =>
        {
            string text = response.GetValue<string>();
            callbacks.Enqueue(() => NetworkManager.Instance.RemoveBetResponse(text));
        });
        // A refused connection is retried, each failure reported through OnReconnectError.
        socket.ConnectAsync();
    }

    public void SendData(string eventName, JSONObject data)
    {
        if (connected)
        {
            socket.EmitAsync(eventName, JsonDocument.Parse(data.ToString()).RootElement);
        }
        else
        {
            held.Add(new KeyValuePair<string, JSONObject>(eventName, data));
        }
    }

    void OnConnected()
    {
        connected = true;
        foreach (KeyValuePair<string, JSONObject> message in held)
        {
            SendData(message.Key, message.Value);
        }
        held.Clear();
        NetworkManager.Instance.YesInter();
    }

    void OnDisconnected()
    {
        connected = false;
        NetworkManager.Instance.NoInter();
    }

    void Update()
    {
        while (callbacks.TryDequeue(out Action callback))
        {
            callback();
        }
    }

    void OnApplicationQuit()
    {
        socket.DisconnectAsync();
    }
}
