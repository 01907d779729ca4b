/*
 * Saves and loads whole objects with BinaryFormatter under Application.persistentDataPath. Paths
 * are appended directly, so they must start with a separator. Exists should be checked before
 * ReadData, since opening a missing file throws.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace IOUtils
{
    public class FileIO
    {
        private static BinaryFormatter bf = new BinaryFormatter();
        private static FileStream fs;

        public static bool Exists(string path)
        {
            return File.Exists(Application.persistentDataPath + path);
        }

        public static void WriteData(string path, object obje)
        {
            fs = File.Create(Application.persistentDataPath + path);
            // Objects passed here must be marked serializable, or BinaryFormatter rejects them.
            bf.Serialize(fs, obje);
            fs.Close();
        }

        public static object ReadData(string path)
        {
            fs = File.Open(Application.persistentDataPath + path, FileMode.Open);
            try
            {
                return bf.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }
        }
    }


}
