using System;
using System.IO;

/// <summary>
/// 资源包：m_ResPath目录下每个包一个目录，包中每个资源一个文件
/// </summary>
public class ResHelper
{
    /// <summary>
    /// 资源包所在的目录(设置)
    /// </summary>
    public string m_ResPath = Path.Combine(AppContext.BaseDirectory, "Res");

    /// <summary>
    /// 资源包中的文本，没有时为null
    /// </summary>
    public string F_GetStringInResPack(string PackName, string ResName)
    {
        string path = Path.Combine(m_ResPath, PackName, ResName);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }
}
