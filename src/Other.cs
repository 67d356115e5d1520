namespace Dbasic
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// The runtime's helpers for files, images, text and sorting. A relative path is taken from
    /// the program's folder, b4pdir.
    /// </summary>
    public class Other
    {
        private b4p program;

        public Other(b4p program)
        {
            this.program = program;
        }

        public Bitmap GetBitmapFromString(string file)
        {
            return new Bitmap(Path.Combine(this.program.b4pdir, file));
        }

        public Bitmap GetBitmapFromResource(string name)
        {
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
        }

        public string GetStringFromObject(object obj)
        {
            return Convert.ToString(obj, b4p.cul);
        }

        public string SubString(string text, int start, int count)
        {
            return text.Substring(start, count);
        }

        /// <summary>
        /// Adds the paths of the folder's files that match the pattern to the ArrayList held in
        /// htControls under listName, and returns how many there were.
        /// </summary>
        public int FileSearch(string listName, string folder, string pattern)
        {
            string[] files = Directory.GetFiles(Path.Combine(this.program.b4pdir, folder), pattern);
            ((ArrayList)this.program.htControls[listName]).AddRange(files);
            return files.Length;
        }

        /// <summary>
        /// Mode 1 sorts text without regard to case, mode 2 by number, any other mode by case.
        /// </summary>
        public IComparer GetComparar(int mode)
        {
            if (this.program.caseCompare == null)
            {
                this.program.caseCompare = new Comparer(b4p.cul);
                this.program.caseNotCompare = new CaseInsensitiveComparer(b4p.cul);
                this.program.numbersCompare = new CCompareNumbers();
            }
            if (mode == 1)
            {
                return this.program.caseNotCompare;
            }
            return (mode == 2) ? (IComparer)this.program.numbersCompare : this.program.caseCompare;
        }

        public void Shell(string file, string arguments)
        {
            Process.Start(new ProcessStartInfo(Path.Combine(this.program.b4pdir, file), arguments) { UseShellExecute = false });
        }
    }

    public class CCompareNumbers : IComparer
    {
        public int Compare(object x, object y)
        {
            return double.Parse(x.ToString(), b4p.cul).CompareTo(double.Parse(y.ToString(), b4p.cul));
        }
    }

    /// <summary>
    /// An open file of the program, which CloseProgram closes if it is left open.
    /// </summary>
    public interface IStream
    {
        void Close();
    }

    public class CStreamWriter : StreamWriter, IStream
    {
        public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding)
        {
        }
    }
}
