using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RalroRoEvent
{
    public string SenderMethod;
    public RalroRoBehaviour Sender;
    public RalroRoBehaviour Receiver;
    public string ReceiverMethod;
    public List<RalroRoEventParam> Parameters;

    /// <summary>
    /// Null Sender or Receiver print as a single space, and null Parameters leave the list empty.
    /// </summary>
    public override string ToString()
    {
        string paramNames = string.Empty;

        if (Parameters != null)
        {
            for (int i = 0, j = Parameters.Count; i < j; i++)
            {
                if (i > 0)
                    paramNames += ", ";
                // Entries are comma-separated, e.g. two parameters give "(A = 1), (B = 2)".
                paramNames += $"({Parameters[i].ParamType} = {Parameters[i].GetCurrentParam})";
            }
        }

        return
            $"SenderMethod: {SenderMethod} | Sender: {(Sender == null ? " " : Sender.name)} | Receiver: {(Receiver == null ? " " : Receiver.name)} | ReceiverMethod: {ReceiverMethod} | Parameters: {paramNames}";
    }
}
