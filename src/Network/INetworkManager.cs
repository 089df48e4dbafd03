/*
 * Contract to connect, disconnect and post named commands, with results reported through an
 * error-code callback.
 */
using System.Collections.Generic;

namespace Network
{
    public delegate void Callback(int errNo, string errMsg);

    public interface INetworkManager
    {
        bool Connect();

        bool Disconnect();

        void PostCommand(string cmd, Dictionary<string, object> data, Callback cb);
    }
}
