/*
 * Plain HTTP requests through Unity's WWW, run as coroutines on the CoroutineHandler. onDone gets
 * whether the request succeeded (no error) and the finished WWW.
 */
using System;
using System.Collections;
using UnityEngine;

public static class NetworkController
{
    public static void GET(string url, Action<bool, WWW> onDone)
    {
        CoroutineHandler.Instance.StartCoroutine(GETEnumerator(url, onDone));
    }

    static IEnumerator GETEnumerator(string url, Action<bool, WWW> onDone)
    {
        WWW www = new WWW(url);
        yield return www;
        onDone(string.IsNullOrEmpty(www.error), www);
    }
}
