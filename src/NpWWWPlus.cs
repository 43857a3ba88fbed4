/*
 * Wraps an HTTP.Request in an object that a Unity coroutine drives. A constructor builds a GET,
 * form or raw-byte POST request, optionally with headers, and setTimeout may change the timeout.
 * The caller then yields send, and afterwards either error or text, bytes and size hold the
 * result.
 */
using UnityEngine;
using System.Collections;

public class NpWWWPlus
{
    const int DEFAULT_TIME_OUT = 30;

    private string _error;
    private string _text;
    private byte[] _bytes;
    private int _size;
    private bool _isDone;
    HTTP.Request request;
    /// <summary>
    /// Copied into the request only when send starts, so setTimeout takes effect only if called
    /// before send.
    /// </summary>
    int timeout = DEFAULT_TIME_OUT;

    public NpWWWPlus(string uri)
    {
        request = new HTTP.Request("GET", uri);
    }

    public NpWWWPlus(string uri, Hashtable headers)
    {
        request = new HTTP.Request("GET", uri);
        // Keys and values are passed through ToString, so a null value in the table throws here.
        foreach (DictionaryEntry entry in headers)
        {
            request.headers.Set(entry.Key.ToString(), entry.Value.ToString());
        }
    }

    public NpWWWPlus(string uri, WWWForm form)
    {
        request = new HTTP.Request(uri, form);
    }

    public NpWWWPlus(string uri, WWWForm form, Hashtable headers)
    {
        request = new HTTP.Request(uri, form);
        foreach (DictionaryEntry entry in headers)
        {
            request.headers.Set(entry.Key.ToString(), entry.Value.ToString());
        }
    }

    public NpWWWPlus(string uri, byte[] bytes, Hashtable headers)
    {
        request = new HTTP.Request("POST", uri, bytes);
        foreach (DictionaryEntry entry in headers)
        {
            request.headers.Set(entry.Key.ToString(), entry.Value.ToString());
        }
    }

    public string error { get { return _error; } }
    public string text { get { return _text; } }
    public byte[] bytes { get { return _bytes; } }
    public void setTimeout(int sec) { this.timeout = sec; }
    public int size { get { return _size; } }
    public bool isDone { get { return _isDone; } }

    public IEnumerator send()
    {
        this.request.timeout = this.timeout;
        this.request.Send();
        // Checks once per frame until the request reports completion.
        while (!this.request.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        // On failure only _error is set and isDone stays false, so isDone alone cannot tell that a
        // failed request has finished.
        if (this.request.exception != null)
        {
            _error = this.request.exception.Message;
        }
        else
        {
            _text = this.request.response.Text;
            _bytes = this.request.response.Bytes;
            _size = _bytes.Length;
            _isDone = true;
        }
    }

    public IEnumerator send(System.Action<NpWWWPlus> action)
    {
        // Unity waits for the nested enumerator to finish, so action runs once, after success or
        // failure.
        yield return send();
        action(this);
    }
}
