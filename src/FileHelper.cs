using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads and writes the text files of the game's archives.
/// </summary>
public class FileHelper
{
    /// <summary>
    /// The file's lines; an empty list when there is no file.
    /// </summary>
    public static List<string> ReadFile(string BaseDir, string FileName)
    {
        string path = Path.Combine(BaseDir, FileName);
        if (!File.Exists(path))
        {
            return new List<string>();
        }
        return new List<string>(File.ReadAllLines(path));
    }

    public static void WriteFile(string BaseDir, string FileName, string Text)
    {
        Directory.CreateDirectory(BaseDir);
        File.WriteAllText(Path.Combine(BaseDir, FileName), Text);
    }
}
