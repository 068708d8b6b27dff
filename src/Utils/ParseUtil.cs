using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace Game.Utils
{
    /// <summary>
    /// Reads the config tables: little-endian numbers, a string as its UTF-8 byte length then bytes,
    /// an array as an Int32 count then its elements, a bool and a byte as one byte.
    /// </summary>
    public static class ParseUtil
    {
        private static byte[] ReadBytes(MemoryStream ms, int count)
        {
            byte[] bytes = new byte[count];
            ms.ReadExactly(bytes, 0, count);
            return bytes;
        }

        public static int ReadInt32(MemoryStream ms)
        {
            return BinaryPrimitives.ReadInt32LittleEndian(ReadBytes(ms, 4));
        }

        public static float ReadFloat32(MemoryStream ms)
        {
            return BinaryPrimitives.ReadSingleLittleEndian(ReadBytes(ms, 4));
        }

        public static byte ReadByte(MemoryStream ms)
        {
            return ReadBytes(ms, 1)[0];
        }

        public static bool ReadBool(MemoryStream ms)
        {
            return ReadByte(ms) != 0;
        }

        public static string ReadString(MemoryStream ms)
        {
            int length = ReadInt32(ms);
            return length > 0 ? Encoding.UTF8.GetString(ReadBytes(ms, length)) : string.Empty;
        }

        public static int[] ReadInt32Array(MemoryStream ms)
        {
            int[] array = new int[ReadInt32(ms)];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = ReadInt32(ms);
            }
            return array;
        }

        public static string[] ReadStringArray(MemoryStream ms)
        {
            string[] array = new string[ReadInt32(ms)];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = ReadString(ms);
            }
            return array;
        }
    }
}
