// Stand-in for the maker's AbFlexTransEditor: opens the .lang file it is given in the system's text editor.
// "default" opens the program's own lang\default.lang; otherwise filepath="..." names the file.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace AbFlexTransEditor
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var filePath = args.FirstOrDefault(a => a.StartsWith("filepath="));
            var path = filePath != null ? filePath.Substring("filepath=".Length).Trim('"') : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang", "default.lang");
            Process.Start("notepad.exe", "\"" + path + "\"");
        }
    }
}
