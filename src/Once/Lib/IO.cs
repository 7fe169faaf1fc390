using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Once.Lib
{
    /// <summary>
    /// Funciones para el tratamiento del sistema de ficheros
    /// </summary>
    public static class IO
    {

        /// <summary>
        /// Devuelve el path al ejecutable actual
        /// </summary>
        public static string AppPath()
        {
            // Always ends with a backslash, so a file name can be appended directly.
            return Application.StartupPath + "\\";
        }

        /// <summary>
        /// Devuelve si el directorio de ejecución está en Program Files
        /// </summary>
        public static bool StarupDirectoryIsInProgramFiles()
        {
            string auxS = Application.StartupPath;

            string programFiles_x86 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            string programFiles = Environment.GetEnvironmentVariable("ProgramFiles");

            // Either variable may be unset, for example ProgramFiles(x86) on 32-bit Windows. The
            // substring match is case-sensitive.
            if ((programFiles != null && auxS.IndexOf(programFiles) != -1) || (programFiles_x86 != null && auxS.IndexOf(programFiles_x86) != -1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indica si el path al fichero existe o no
        /// </summary>
        /// <param name="fullPathToFile"> Path completo al fichero </param>
        public static bool IsExistingFile(string fullPathToFile)
        {
            return File.Exists(fullPathToFile);
        }

        /// <summary>
        /// Borra un fichero si existe, si se lanza una excepción devuelve false
        /// </summary>
        /// <param name="fullPath"> Path completo al fichero </param>
        public static bool DeleteFile(string fullPath)
        {

            try
            {
                // File.Delete does not throw for a missing file in an existing folder, so that
                // case also returns true.
                File.Delete(fullPath);
                return true;
            }
            catch (Exception ex)
            {
                DisplayMessages.AvisoCritico(ex.Message + " " + Properties.Resources.err_Delete_ArchivoEnUso);
                return false;
            }
        }

        /// <summary>
        /// Copia un directorio y sus subdirectorios a otro
        /// </summary>
        /// <param name="sourceDirName"> Path al directorio origen </param>
        /// <param name="destDirName"> Path al directorio destino </param>
        /// <param name="copySubDirs"> Indica si se copian también los subdirectorios </param>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }
            // Subdirectories are listed before anything is copied, so a destination inside the
            // source is not picked up in this pass.
            DirectoryInfo[] dirs = dir.GetDirectories();

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // Files already in the destination are overwritten.
                file.CopyTo(temppath, true);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // copySubDirs is passed down, so the whole tree is copied.
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
