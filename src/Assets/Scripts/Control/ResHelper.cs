/*
 * Reads resources from files under m_ResPath, where each pack is a folder and each resource a file
 * inside it. Every lookup returns null when the file is missing. Images become Texture2D objects
 * sized from the PNG header, and sounds become AudioClips named after the resource. Downloads are
 * written into the same root, so they can be looked up the same way afterwards.
 */
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// 资源包：m_ResPath目录下每个包一个目录，包中每个资源一个文件；下载的文件也存在m_ResPath下
/// </summary>
public class ResHelper
{
    /// <summary>
    /// 资源包所在的目录(设置)
    /// </summary>
    public string m_ResPath = Path.Combine(AppContext.BaseDirectory, "Res");

    private HttpClient m_Client = new HttpClient();

    /// <summary>
    /// 资源包中的文本，没有时为null
    /// </summary>
    public string F_GetStringInResPack(string PackName, string ResName)
    {
        string path = Path.Combine(m_ResPath, PackName, ResName);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    /// <summary>
    /// 资源包中的图片，没有时为null
    /// </summary>
    public Texture2D F_GetTextureInResPack(string PackName, string ResName)
    {
        // F_LoadImgFromResFile adds m_ResPath itself, so only the path inside the pack is built
        // here.
        return F_LoadImgFromResFile(Path.Combine(PackName, ResName));
    }

    /// <summary>
    /// 资源包中的声音，没有时为null
    /// </summary>
    public AudioClip F_GetAudioClipInResPack(string PackName, string ResName)
    {
        if (!F_IsExitsFileInRes(Path.Combine(PackName, ResName)))
        {
            return null;
        }
        AudioClip clip = new AudioClip();
        clip.name = ResName;
        return clip;
    }

    public bool F_IsExitsFileInRes(string FileName)
    {
        return File.Exists(Path.Combine(m_ResPath, FileName));
    }

    /// <summary>
    /// 资源目录中的图片(PNG的宽高从文件头读取)，没有时为null
    /// </summary>
    public Texture2D F_LoadImgFromResFile(string FileName)
    {
        if (!F_IsExitsFileInRes(FileName))
        {
            return null;
        }
        // The first 24 bytes cover the PNG signature and the width and height fields of the IHDR
        // chunk.
        byte[] head = new byte[24];
        using (FileStream file = File.OpenRead(Path.Combine(m_ResPath, FileName)))
        {
            file.Read(head, 0, head.Length);
        }
        // Bytes 1 to 3 of a PNG signature spell "PNG". Any other file gets a 0×0 texture.
        bool png = head[1] == 'P' && head[2] == 'N' && head[3] == 'G';
        Texture2D texture = new Texture2D(png ? ReadInt(head, 16) : 0, png ? ReadInt(head, 20) : 0);
        texture.name = Path.GetFileNameWithoutExtension(FileName);
        return texture;
    }

    private static int ReadInt(byte[] data, int index)
    {
        // Reads four bytes as a big-endian integer, as PNG stores them. For example, bytes 00 00
        // 01 E0 give 480.
        return data[index] << 24 | data[index + 1] << 16 | data[index + 2] << 8 | data[index + 3];
    }

    /// <summary>
    /// 下载文件存入资源目录，完成后回调
    /// </summary>
    public void F_DownLoadFile(string Url, string FileName, NetManager.RequestCallbackStringTable Callback)
    {
        string path = Path.Combine(m_ResPath, FileName);
        // Missing pack folders are created so the write below works for a new path.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, m_Client.GetByteArrayAsync(Url).Result);
        // The callback receives an empty string, and the file is already on disk when it runs.
        Callback(string.Empty);
    }
}
