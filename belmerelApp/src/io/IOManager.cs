using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace belmerel.io
{
    class IOManager<T> {
        public static T loadSerialization(string filename) {
            IFormatter formatter = new BinaryFormatter();
            // A missing file throws here, before the try, so no backup copy is made for it.
            using (Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                try
                {
                    return (T)formatter.Deserialize(stream);
                }
                catch
                {
                    // A file that cannot be read is kept aside, so that the caller's next save does not overwrite it.
                    File.Copy(filename, filename + DateTime.Now.ToString(".yyyyMMdd-HHmmss-fff") + ".bak");
                    throw;
                }
            }
        }

        public static void saveSerialization(T value, string filename) {
            IFormatter formatter = new BinaryFormatter();
            // Create truncates an existing file before writing, so if Serialize throws, the
            // previous content is already gone.
            using (Stream stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                formatter.Serialize(stream, value);
            }
        }
    }
}
