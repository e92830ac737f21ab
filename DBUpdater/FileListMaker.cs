using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DBUpdater
{
    /// <summary>
    /// Reads the update list: one Version element per database version, each with its Script
    /// elements in the order they run. Script paths are relative to the list file.
    /// <code>
    /// &lt;DBUpdate&gt;
    ///   &lt;Version number="1.0.0.0"&gt;
    ///     &lt;Script&gt;1.0.0.0/010_schema.sql&lt;/Script&gt;
    ///   &lt;/Version&gt;
    /// &lt;/DBUpdate&gt;
    /// </code>
    /// </summary>
    public static class FileListMaker
    {
        /// <summary>
        /// The scripts of every version newer than <paramref name="vers"/>, oldest version first.
        /// </summary>
        public static List<string> CreateFileNameArray(string xmlFileName, Version vers)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(xmlFileName));
            return XDocument.Load(xmlFileName).Root.Elements("Version")
                .Select(v => new { Number = new Version((string)v.Attribute("number")), Scripts = v.Elements("Script") })
                .Where(v => v.Number > vers)
                .OrderBy(v => v.Number)
                .SelectMany(v => v.Scripts.Select(s => Path.Combine(dir, s.Value.Trim())))
                .ToList();
        }
    }
}
