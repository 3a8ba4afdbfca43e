// Stand-in for websocket-sharp's WebSocket client (the members the game calls), over System.Net.WebSockets.ClientWebSocket.
// ConnectAsync and SendAsync run on the thread pool; OnOpen, OnMessage (in arrival order), OnError and OnClose are raised
// from the socket's own tasks, as websocket-sharp raises them from its threads. A failed or lost connection raises
// OnError, then OnClose with code 1006. Close raises OnClose on the calling thread; OnClose is raised once.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocketSharp
{
    public class WebSocket
    {
        private const int ConnectTimeoutMilliseconds = 5000;
        private const int CloseTimeoutMilliseconds = 1000;

        private readonly Uri m_Url;
        private readonly ClientWebSocket m_Socket = new ClientWebSocket();
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private readonly SemaphoreSlim m_SendLock = new SemaphoreSlim(1, 1);
        private readonly object m_StateLock = new object();
        private volatile WebSocketState m_State = WebSocketState.Connecting;
        private bool m_Started;
        private volatile bool m_ClosedByUser;
        private int m_CloseRaised;

        public event EventHandler<EventArgs> OnOpen;
        public event EventHandler<MessageEventArgs> OnMessage;
        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<CloseEventArgs> OnClose;

        public WebSocket(string url)
        {
            Uri uri;
            // A null url fails TryCreate and throws ArgumentException here; websocket-sharp throws
            // ArgumentNullException for null.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "ws" && uri.Scheme != "wss"))
                throw new ArgumentException("Not a WebSocket URL: " + url, "url");
            m_Url = uri;
        }

        public WebSocketState ReadyState
        {
            get { return m_State; }
        }

        public bool IsAlive
        {
            // Only the states are checked here; websocket-sharp's IsAlive sends a ping and waits
            // for the pong.
            get { return m_State == WebSocketState.Open && m_Socket.State == System.Net.WebSockets.WebSocketState.Open; }
        }

        public void ConnectAsync()
        {
            lock (m_StateLock)
            {
                if (m_Started || m_State != WebSocketState.Connecting)
                {
                    RaiseError("The connection has already been started.", null);
                    return;
                }
                m_Started = true;
            }
            Task.Run(Run);
        }

        public void SendAsync(byte[] data, Action<bool> completed)
        {
            // Only the state is checked at the call here. A null data throws inside the task, so
            // it reaches OnError and completed(false), while websocket-sharp throws
            // ArgumentNullException at the call.
            if (m_State != WebSocketState.Open)
                throw new InvalidOperationException("The current state of the connection is not Open.");
            Task.Run(async () =>
            {
                bool sent = false;
                await m_SendLock.WaitAsync();
                try
                {
                    await m_Socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, m_Cancel.Token);
                    sent = true;
                }
                catch (Exception e)
                {
                    if (!m_ClosedByUser)
                        RaiseError("An error has occurred while sending data.", e);
                }
                finally
                {
                    m_SendLock.Release();
                }
                if (completed != null)
                {
                    try
                    {
                        completed(sent);
                    }
                    catch (Exception e)
                    {
                        RaiseError("An exception has occurred during the callback for an async send.", e);
                    }
                }
            });
        }

        public void Close()
        {
            bool wasOpen;
            lock (m_StateLock)
            {
                if (m_State == WebSocketState.Closing || m_State == WebSocketState.Closed)
                    return;
                wasOpen = m_State == WebSocketState.Open;
                m_State = WebSocketState.Closing;
                m_ClosedByUser = true;
            }
            if (wasOpen)
            {
                try
                {
                    // The server is sent status 1000, its close frame is not awaited, and OnClose
                    // then reports 1005. The parameterless Close of websocket-sharp sends a close
                    // frame with no status and waits for the server's close frame before raising
                    // OnClose.
                    m_Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).Wait(CloseTimeoutMilliseconds);
                }
                catch (Exception)
                {
                }
            }
            m_Cancel.Cancel();
            RaiseClose(1005, string.Empty);
        }

        private async Task Run()
        {
            try
            {
                using (CancellationTokenSource timeout = CancellationTokenSource.CreateLinkedTokenSource(m_Cancel.Token))
                {
                    timeout.CancelAfter(ConnectTimeoutMilliseconds);
                    await m_Socket.ConnectAsync(m_Url, timeout.Token);
                }
            }
            catch (Exception e)
            {
                if (!m_ClosedByUser)
                    RaiseError("An error has occurred while connecting.", e);
                RaiseClose(1006, string.Empty);
                m_Socket.Dispose();
                return;
            }
            lock (m_StateLock)
            {
                if (m_State != WebSocketState.Connecting)
                {
                    m_Socket.Abort();
                    return;
                }
                m_State = WebSocketState.Open;
            }
            Raise(OnOpen, EventArgs.Empty);
            await Receive();
        }

        private async Task Receive()
        {
            byte[] buffer = new byte[16 * 1024];
            MemoryStream message = new MemoryStream();
            try
            {
                while (true)
                {
                    WebSocketReceiveResult result = await m_Socket.ReceiveAsync(new ArraySegment<byte>(buffer), m_Cancel.Token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        m_State = WebSocketState.Closing;
                        try
                        {
                            await m_Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).WaitAsync(TimeSpan.FromMilliseconds(CloseTimeoutMilliseconds));
                        }
                        catch (Exception)
                        {
                        }
                        RaiseClose((ushort)(result.CloseStatus ?? (WebSocketCloseStatus)1005), result.CloseStatusDescription);
                        return;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        byte[] data = message.ToArray();
                        message.SetLength(0);
                        Raise(OnMessage, new MessageEventArgs(data, result.MessageType == WebSocketMessageType.Text));
                    }
                }
            }
            catch (Exception e)
            {
                if (!m_ClosedByUser)
                    RaiseError("The connection has been lost.", e);
                RaiseClose(1006, string.Empty);
            }
            finally
            {
                m_Socket.Dispose();
            }
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler == null)
                return;
            try
            {
                handler(this, args);
            }
            catch (Exception e)
            {
                RaiseError("An exception has occurred during an event.", e);
            }
        }

        private void RaiseError(string message, Exception exception)
        {
            EventHandler<ErrorEventArgs> handler = OnError;
            if (handler == null)
                return;
            try
            {
                handler(this, new ErrorEventArgs(message, exception));
            }
            catch (Exception)
            {
            }
        }

        private void RaiseClose(ushort code, string reason)
        {
            if (Interlocked.Exchange(ref m_CloseRaised, 1) != 0)
                return;
            m_State = WebSocketState.Closed;
            Raise(OnClose, new CloseEventArgs(code, reason));
        }
    }
}
