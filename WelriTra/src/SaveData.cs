/*
 * Provides static helpers for a file named General.mopp, resolved against the current working
 * directory. SaveGeneral does nothing while sCurrentLoadedMap is empty; otherwise it creates or
 * truncates the file and closes it. LoadGeneral returns false if the file is absent; otherwise it
 * reads one Int32 and returns true.
 */
using System.IO;

namespace WelriTra
{
    public class SaveData
    {
        public static string sCurrentLoadedMap = "";

        public const int iSaveFileIteration = 1;

        public static void SaveGeneral()
        {
            if (sCurrentLoadedMap == "")
                return;

            FileStream fsNewFile = new FileStream("General.mopp", FileMode.Create, FileAccess.Write);
            BinaryWriter xBinWriter = new BinaryWriter(fsNewFile);

            xBinWriter.Close();
        }

        public static bool LoadGeneral()
        {
            if (!File.Exists("General.mopp"))
                return false;

            FileStream fsNewFile = new FileStream("General.mopp", FileMode.Open, FileAccess.Read);
            using BinaryReader br = new BinaryReader(fsNewFile);

            br.ReadInt32();

            br.Close();

            return true;
        }
    }
}
