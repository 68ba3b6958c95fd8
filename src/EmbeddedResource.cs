/*
 * Reads text resources embedded in an assembly, finding a resource by the end of its manifest
 * name.
 */
using System;
using System.Reflection;
using System.IO;

namespace utalasFileExport
{
  public class EmbeddedResource
  {
    private EmbeddedResource()
    {
    }

    public static StreamReader GetStream(Assembly assembly, string name)
    {
      string[] allNames = assembly.GetManifestResourceNames();

      for (int i = 0; i < allNames.Length; i++) {
        string currentName = allNames[i];

        // Suffix match: the first name ending in name wins, so "a.txt" also matches
        // "x.data.a.txt"; no match returns null.
        if (currentName.EndsWith(name)) {
          return new StreamReader(assembly.GetManifestResourceStream(currentName));
        }
      }

      return null;
    }

    public static string GetString(Assembly assembly, string name)
    {
      StreamReader reader = GetStream(assembly, name);
      // A missing resource gives a null reader, so ReadToEnd throws.
      String text = reader.ReadToEnd();
      reader.Close();

      return text;
    }

    public static string GetString(string name)
    {
      return GetString(typeof(EmbeddedResource).Assembly, name);
    }

  }
}
