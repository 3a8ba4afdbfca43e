/*
 * One global slot holds the network sender; it is null until assigned.
 */
using System;

public static class NetworkHandler{
    public static INetworkHandler Instance;
}

public interface INetworkHandler{
    void Send(Action<NetworkResponse> callback, byte[] header, params byte[][] messages);
}
