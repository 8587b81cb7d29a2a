/*
 * Writes a save record to a file as its type name on the first line and its public fields as
 * JSON after it, and reads it back as that type; Load gives null when the file is absent or
 * unreadable.
 */
using System;
using System.IO;
using System.Text.Json;

public class DataHelper_final
{
    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static void Save(object obj, string path)
    {
        Type t = obj.GetType();
        File.WriteAllText(path, t.FullName + "\n" + JsonSerializer.Serialize(obj, t, options));
    }

    public static object Load(string path)
    {
        try
        {
            string text = File.ReadAllText(path);
            int line = text.IndexOf('\n');
            Type t = typeof(DataHelper_final).Assembly.GetType(text.Substring(0, line));
            return JsonSerializer.Deserialize(text.Substring(line + 1), t, options);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
