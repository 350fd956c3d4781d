using Ionic.Zip;
using System;
using System.Diagnostics;
using System.IO;

namespace FenteDex.Admin.BackupFunctions
{
    public class TreatmentsZip
    {
        private string[] _extensions = new[] { ".zip", ".7z", ".rar" };
        public string[] Extensions => _extensions;

        public TreatmentsZip()
        {
        }

        /// <summary>
        /// Unzip do arquivo.
        /// </summary>
        /// <param name="pathFrom">Diretorio de origem (Onde esta o zip).</param>
        /// <param name="fileName">Caminho do arquivo zip.</param>
        /// <param name="pathTo">Para onde deseja extrair o arquivo.</param>
        /// <param name="treatFiles">Funções de tratamento de arquivos.</param>
        public void DecompressFile(string pathFrom, string fileName, string pathTo, TreatmentsFiles treatFiles)
        {
            var fileFullName = Path.Combine(pathFrom, fileName);

            // Spins until the file can be opened exclusively and is not empty; it never times out,
            // so a file that stays locked or empty blocks forever.
            do
            {

            } while (!treatFiles.IsFileReady(fileFullName));

            //verifica o final do arquivo 
            if (fileName.EndsWith(".zip"))
            {
                DecompressFile_ByDotNetZip(fileFullName, pathTo);
            }
            //.rar
            else if (fileName.EndsWith(".rar"))
            {
                DecompressFile_ByApp(fileFullName, pathTo, compressAppEnum.Winrar);
            }
            //.7z so pode ser lido pelo 7-zip
            else if (fileName.EndsWith(".7z"))
            {
                DecompressFile_ByApp(fileFullName, pathTo, compressAppEnum.SevenZip);
            }
        }

        /// <summary>
        /// Descompacta pelo .net
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <param name="pathTo"></param>
        private void DecompressFile_ByDotNetZip(string fileFullName, string pathTo)
        {
            using (var zip = ZipFile.Read(fileFullName))
            {
                // Files already in the target folder are replaced without prompting.
                zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                zip.ExtractAll(pathTo);
            }
        }

        /// <summary>
        /// Descompacta utilizando programa instalado na máquina
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <param name="pathTo"></param>
        /// <param name="type"></param>
        private void DecompressFile_ByApp(string fileFullName, string pathTo, compressAppEnum type)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            // The program is looked up in Program Files, then Program Files (x86).
            processInfo.FileName = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, GetProgramsFile(type == compressAppEnum.SevenZip ? @"7-Zip\7z.exe" : @"WinRAR\Rar.exe")));
            // 7-Zip gets no output folder and extracts into the working directory, which is set to
            // pathTo below; Rar is given pathTo explicitly.
            processInfo.Arguments = type == compressAppEnum.SevenZip ? "x \"" + fileFullName + "\"" : "x \"" + fileFullName + "\" \"" + pathTo + "\"";
            processInfo.WorkingDirectory = pathTo;
            processInfo.UseShellExecute = false;
            processInfo.CreateNoWindow = true;

            using (Process process = Process.Start(processInfo))
            {
                // Waits for the archiver to finish so the extracted files exist on return; the
                // exit code is not checked.
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Retorna o caminho completo do arquivo solicitado
        /// </summary>
        /// <param name="programFile"></param>
        /// <returns></returns>
        private string GetProgramsFile(string programFile)
        {
            var fileSevenZip = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\" + programFile;
            if (!File.Exists(fileSevenZip))
            {
                fileSevenZip = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\" + programFile;
                if (!File.Exists(fileSevenZip))
                    fileSevenZip = null;
            }

            // Null is returned when the program is found in neither folder.
            return fileSevenZip;
        }

        private enum compressAppEnum
        {
            SevenZip,
            Winrar
        }
    }
}
