/*
 * Checks the file helpers against a temporary folder tree. It covers copying a tree with and
 * without its subfolders, deleting a file, the box shown when a delete fails, the application
 * path, and the Program Files check read from the environment.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Once.Lib.Tests
{
    public class IOTests
    {
        [Fact]
        public void CopiesTreesAndDeletesFiles()
        {
            // The expected path ends in a backslash whatever separator the platform uses.
            Assert.Equal(Application.StartupPath + "\\", IO.AppPath());
            string raiz = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The tree holds uno.txt at the top and dos.txt in sub, so a flat copy can be told
            // from a deep one by whether sub exists.
            Directory.CreateDirectory(Path.Combine(raiz, "a", "sub"));
            File.WriteAllText(Path.Combine(raiz, "a", "uno.txt"), "1");
            File.WriteAllText(Path.Combine(raiz, "a", "sub", "dos.txt"), "2");

            IO.DirectoryCopy(Path.Combine(raiz, "a"), Path.Combine(raiz, "b"), true);
            Assert.True(IO.IsExistingFile(Path.Combine(raiz, "b", "uno.txt")));
            Assert.Equal("2", File.ReadAllText(Path.Combine(raiz, "b", "sub", "dos.txt")));
            IO.DirectoryCopy(Path.Combine(raiz, "a"), Path.Combine(raiz, "c"), false);
            Assert.True(IO.IsExistingFile(Path.Combine(raiz, "c", "uno.txt")));
            Assert.False(Directory.Exists(Path.Combine(raiz, "c", "sub")));

            Assert.True(IO.DeleteFile(Path.Combine(raiz, "b", "uno.txt")));
            Assert.False(IO.IsExistingFile(Path.Combine(raiz, "b", "uno.txt")));
            Directory.Delete(raiz, true);
        }

        [Fact]
        public void FailedDeleteShowsTheBoxAndReturnsFalse()
        {
            // A folder is not a file, so File.Delete refuses it.
            bool borrado = true;
            string[] box = Util.Answer(() => borrado = IO.DeleteFile(Path.GetTempPath()), DialogResult.OK);
            Assert.False(borrado);
            Assert.Equal("Aviso", box[0]);
            // Only the ending of the message is checked, and it keeps its placeholder as written.
            Assert.EndsWith("El archivo se encuentra abierto por otra aplicación. \nPor favor ciérrelo y reintente.\n\n{0}", box[1]);
        }

        [Fact]
        public void ProgramFilesIsReadFromTheEnvironment()
        {
            // With ProgramFiles unset, the startup folder does not count as inside it. Setting the
            // variable to the folder above the startup folder turns the check true, and the
            // finally block removes the variable so later tests see it unset.
            Assert.False(IO.StarupDirectoryIsInProgramFiles());
            Environment.SetEnvironmentVariable("ProgramFiles", Path.GetDirectoryName(Application.StartupPath));
            try { Assert.True(IO.StarupDirectoryIsInProgramFiles()); }
            finally { Environment.SetEnvironmentVariable("ProgramFiles", null); }
        }
    }
}
