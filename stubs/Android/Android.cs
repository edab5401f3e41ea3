// Stand-in for the phone's OS (share sheet, media scanner, toast): plain stand-in that reports to the console.
using System;
using System.IO;
using UnityEngine;

public static class AndroidShare
{
    public static string GetCacheStoragePath()
    {
        return Directory.CreateDirectory(Application.temporaryCachePath).FullName;
    }

    public static string GetPictureStoragePath()
    {
        return Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Pictures")).FullName;
    }

    /// <summary>The share sheet.</summary>
    public static void ShareImage(string file, string title)
    {
        Console.WriteLine("Share: " + file + " (" + title + ")");
    }

    /// <summary>The media scanner: calls back when the file is there; a missing file is reported and never called back.</summary>
    public static void AddGalleryFile(string file, Action callback)
    {
        if (!File.Exists(file))
        {
            Console.WriteLine("Gallery: no file " + file);
            return;
        }
        Console.WriteLine("Gallery: added " + file);
        callback();
    }
}

public static class Toast
{
    public static void Show(string text)
    {
        Console.WriteLine("Toast: " + text);
    }
}
