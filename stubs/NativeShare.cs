// Stand-in for the NativeShare plug-in, a plain stand-in of the phone's share sheet: Share
// prints what it hands on.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    private readonly List<string> files = new List<string>();
    private string subject = "";
    private string text = "";

    public NativeShare AddFile(string filePath)
    {
        files.Add(filePath);
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        Debug.Log("Share: file " + string.Join(", ", files) + " subject \"" + subject + "\" text \"" + text + "\"");
    }
}
