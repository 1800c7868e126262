// Stand-in for Easy Save 2 (ES2Web): one tag's entry sent to and fetched from the save server over UnityEngine.WWW, the URL as the code builds it with &mode=upload|download|filenames added (the server stand-in answers).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ES2Web
{
    readonly string url;
    readonly string tag;
    byte[] downloaded;
    string[] filenames = new string[0];

    public bool isError { get; private set; }
    public string error { get; private set; }
    public string errorCode { get; private set; }

    public ES2Web(string url)
    {
        this.url = url;
        int t = url.IndexOf("tag=");
        if (t >= 0 && (url[t - 1] == '?' || url[t - 1] == '&'))
        {
            int end = url.IndexOf('&', t);
            tag = Uri.UnescapeDataString(end < 0 ? url.Substring(t + 4) : url.Substring(t + 4, end - t - 4));
        }
    }

    public IEnumerator Upload(int data) { return Send(ES2Writer.ToBytes(data, typeof(int))); }
    public IEnumerator Upload(int[] data) { return Send(ES2Writer.ToBytes(data, typeof(int[]))); }
    public IEnumerator Upload<T>(List<T> data) { return Send(ES2Writer.ToBytes(data, typeof(List<T>))); }

    IEnumerator Send(byte[] entry)
    {
        WWWForm form = new WWWForm();
        form.AddField("data", Convert.ToBase64String(entry));
        WWW www = new WWW(url + "&mode=upload", form);
        yield return www;
        Check(www);
    }

    public IEnumerator Download()
    {
        WWW www = new WWW(url + "&mode=download");
        yield return www;
        if (Check(www)) downloaded = www.bytes;
    }

    public IEnumerator DownloadFilenames()
    {
        WWW www = new WWW(url + "&mode=filenames");
        yield return www;
        if (Check(www)) filenames = www.text.Length == 0 ? new string[0] : www.text.Split('|');
    }

    public string[] GetFilenames() { return filenames; }

    public T Load<T>(string tag) { return new ES2Reader(Entry(tag)).Read<T>(); }
    public T[] LoadArray<T>(string tag) { return new ES2Reader(Entry(tag)).Read<T[]>(); }
    public List<T> LoadList<T>(string tag) { return new ES2Reader(Entry(tag)).Read<List<T>>(); }

    /// <summary>Writes the downloaded entry into the local ES2 file of that name, under the URL's tag.</summary>
    public void SaveToFile(string path) { ES2.SaveEntry(path, tag, Entry(tag)); }

    byte[] Entry(string tag)
    {
        if (downloaded == null || tag != this.tag) throw new InvalidOperationException("ES2Web: tag '" + tag + "' was not downloaded");
        return downloaded;
    }

    // errorCode is the code in the answer's body (01 no such file or tag, 02 wrong user name or
    // password), else the HTTP status.
    bool Check(WWW www)
    {
        isError = www.error != null;
        if (!isError) return true;
        error = www.error;
        string status = www.error.Split(' ')[0];
        errorCode = www.text.Trim().Length > 0 ? www.text.Trim() : int.TryParse(status, out int code) ? status : "";
        return false;
    }
}
