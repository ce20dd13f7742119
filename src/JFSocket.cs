/*
 * Sends one request to the game server over TCP and hands the reply bytes to a callback once the
 * server closes its side. The constructor does all the work. It connects with a 500 ms limit. The
 * connect callback then sends the stored bytes, and the constructor starts receiving. Each receive
 * callback appends its chunk and starts the next 256-byte read. Connect timeouts, receive timeouts
 * and errors in a receive callback are reported by calling the delegate with null and 0.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class JFSocket
{
    private Socket clientSocket = null;
    private byte[] bytesToSend = null;
    private OnResultDelegate onResultDelegate = null;
    /// <summary>
    /// Read once, when the class is first used; without the environment variable the client targets
    /// the local machine.
    /// </summary>
    public static string serverIp = Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "127.0.0.1";
    /// <summary>
    /// A non-numeric GAME_SERVER_PORT makes int.Parse throw during type initialization. With the
    /// default 8007, picUrl points at port 8008.
    /// </summary>
    public static int serverPort = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8007");
    /// <summary>
    /// The event pictures are served over HTTP on the port after serverPort.
    /// </summary>
    public static string picUrl { get { return "http://" + serverIp + ":" + (serverPort + 1) + "/"; } }

    public JFSocket(byte[] _bytesToSend, OnResultDelegate _onResultDelegate)
    {
        bytesToSend = _bytesToSend;
        onResultDelegate = _onResultDelegate;
        
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IPAddress ipAddress = IPAddress.Parse(serverIp);
        IPEndPoint ipEndPoint = new IPEndPoint(ipAddress, serverPort);
        // Blocks the constructor for at most 500 ms; connectCallback sends bytesToSend once the
        // connection is made.
        bool connected = clientSocket.BeginConnect(ipEndPoint, new AsyncCallback(connectCallback), clientSocket).AsyncWaitHandle.WaitOne(500, true);
        if (!connected)
        {
            Closed();
            Debug.Log("connect Time Out");
            onResultDelegate(null, 0);
        }
        else
        {
            ReceiveSocket();
        }
    }

    private void connectCallback(IAsyncResult asyncConnect)
    {
        Debug.Log("connectSuccess");
        // Closed sets the field to null after a connect timeout, so a connect that completes late
        // sends nothing.
        if (clientSocket == null)
        {
            return;
        }
        SendMessage(bytesToSend);
    }

    private void ReceiveSocket()
    {
        Debug.Log("enter receive socket");
        if (!clientSocket.Connected)
        {
            Debug.Log("Failed to clientSocket server.");
            clientSocket.Close();
            Debug.Log("receive break");

            onResultDelegate(null, 0);
            return;
        }
        try
        {

            StateObject state = new StateObject();
            state.workSocket = clientSocket;
            // The first chunk may take up to 10 seconds; later chunks in ReceiveCallback get only
            // 500 ms.
            bool result = clientSocket.BeginReceive(state.buffer, 0, 256, 0, new AsyncCallback(ReceiveCallback), state)
                .AsyncWaitHandle.WaitOne(10000, true);
            if (!result)
            {
                Debug.Log("<color=teal>Receve time out</color> ");
                Closed();
                onResultDelegate(null, 0);
            }
        }
        catch (Exception e)
        {
            Debug.Log("Failed to clientSocket error." + e);
            clientSocket.Close();
        }

    }

    private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            StateObject so = (StateObject)ar.AsyncState;
            Socket s = so.workSocket;
            int read = s.EndReceive(ar);
        
            // A zero-byte read means the server closed its side. A 600-byte reply arrives as reads
            // of 256, 256 and 88, then 0, leaving totalBytesRead at 600.
            if (read > 0)
            {
                so.totalBytesRead += read;
                so.receivedStream.Write(so.buffer, 0, read);
                // 获取剩余的数据
                bool result = s.BeginReceive(so.buffer, 0, 256, 0, new AsyncCallback(ReceiveCallback), so)
                    .AsyncWaitHandle.WaitOne(500, true);
                if (!result)
                {
                    Closed();
                    onResultDelegate(null, 0);
                    Debug.Log("<color=teal>Receve time out</color> ");
                }
            }
            else
            {
                Debug.Log("receive completed!");
                // The running byte total is passed alongside the stream's buffer as the reply
                // length.
                onResultDelegate(so.receivedStream.GetBuffer(), so.totalBytesRead);
            }

        }
        catch (Exception e)
        {
            Console.WriteLine(e.ToString());
            // Skips the failure report when Closed has already cleared the socket.
            if (clientSocket != null)
            {
                Closed();
                onResultDelegate(null, 0);
            }
        }
    }

    public void SendMessage(byte[] bytes)
    {
        // Returns without sending and without calling the delegate when the connection is gone.
        if (!clientSocket.Connected)
        {
            clientSocket.Close();
            return;
        }
        try
        {
            bool result = clientSocket.BeginSend(bytes, 0, bytes.Length, 0, new AsyncCallback(sendCallback), clientSocket)
                .AsyncWaitHandle
                .WaitOne(500, true);
            if (!result)
            {
                clientSocket.Close();
                Debug.Log("Time Out !");
            }
        }
        catch (Exception e)
        {
            Debug.Log("send message error: " + e);
        }
    }

    private void sendCallback(IAsyncResult asyncSend)
    {
        Debug.Log("send complete");
    }

    public void Closed()
    {
        // Shutdown is only attempted on a connected socket, but the field is cleared in every case
        // so the callbacks can tell the client is closed.
        if (clientSocket != null && clientSocket.Connected)
        {
            clientSocket.Shutdown(SocketShutdown.Both);
            clientSocket.Close();
        }
        clientSocket = null;
    }

}
