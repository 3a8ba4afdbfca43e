// Stand-in for websocket-sharp's MessageEventArgs: one received message; Data is its text for a text message, null for a binary one.
using System;
using System.Text;

namespace WebSocketSharp
{
    public class MessageEventArgs : EventArgs
    {
        private readonly byte[] m_RawData;
        private readonly bool m_IsText;

        internal MessageEventArgs(byte[] rawData, bool isText)
        {
            m_RawData = rawData;
            m_IsText = isText;
        }

        public byte[] RawData { get { return m_RawData; } }

        public string Data { get { return m_IsText ? Encoding.UTF8.GetString(m_RawData) : null; } }
    }
}
