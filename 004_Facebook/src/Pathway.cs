/*
 * Behaviour holding a path index and open and closed events with empty default handlers.
 */
using UnityEngine;

public class Pathway : RalroRoBehaviour
{
    public event System.Action< int > OnPathOpened = ( int a ) => { };

    public event System.Action< int > OnPathClosed = ( int a ) => { };

    public int Index;

    private float previousProgress;
}
