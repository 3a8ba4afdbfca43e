/*
 * Reply handed to Send callbacks: a success flag, a text body and raw bytes.
 */
using UnityEngine;

public class NetworkResponse
{
    public bool Success;
    public string Data;
    public byte[] RawData;
}
