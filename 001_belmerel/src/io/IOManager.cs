using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace belmerel.io
{
    class IOManager<T> {
        public static T loadSerialization(string filename) {
            IFormatter formatter = new BinaryFormatter();
            using (Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return (T)formatter.Deserialize(stream);
            }
        }

        public static void saveSerialization(T mp, string filename) {
            IFormatter formatter = new BinaryFormatter();
            using (Stream stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                formatter.Serialize(stream, mp);
            }
        }
    }
}
