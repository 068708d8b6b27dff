/*
 * Builds binary config data in memory for tests by chaining writes onto a BinaryWriter over a
 * MemoryStream. Each writer method returns the same instance, so calls compose into whole rows.
 * ToStream hands a parser a snapshot. Strings carry a 4-byte byte count and arrays a 4-byte
 * element count ahead of their contents.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Game.Tests
{
    /// <summary>
    /// Writes config tables in ParseUtil's format: little-endian numbers, length-prefixed UTF-8
    /// strings and count-prefixed arrays, fields in SceneModel's order.
    /// </summary>
    public class ConfigBytes
    {
        private MemoryStream stream = new MemoryStream();
        private BinaryWriter writer;

        public ConfigBytes()
        {
            // Str writes its own length prefix, so the writer's encoding is not what frames
            // strings here.
            writer = new BinaryWriter(stream, Encoding.UTF8);
        }

        public ConfigBytes Int(int v) { writer.Write(v); return this; }
        public ConfigBytes Float(float v) { writer.Write(v); return this; }
        /// <summary>
        /// The cast keeps only the low 8 bits in an unchecked context, so 200 stays 200 but 256
        /// would be written as 0.
        /// </summary>
        public ConfigBytes Byte(int v) { writer.Write((byte)v); return this; }
        /// <summary>
        /// BinaryWriter writes a bool as one byte, 1 or 0.
        /// </summary>
        public ConfigBytes Bool(bool v) { writer.Write(v); return this; }

        public ConfigBytes Str(string v)
        {
            // A null string throws here, before any byte is written.
            byte[] bytes = Encoding.UTF8.GetBytes(v);
            // BinaryWriter.Write(string) would use a 7-bit variable-length prefix, so the length
            // goes out as a fixed 4-byte int instead. For example, "box" becomes 3 followed by 3
            // bytes.
            writer.Write(bytes.Length);
            writer.Write(bytes);
            return this;
        }

        public ConfigBytes Ints(params int[] v)
        {
            // The count comes first. Ints() with no arguments writes only a 0, an empty array.
            Int(v.Length);
            foreach (int x in v) Int(x);
            return this;
        }

        public ConfigBytes Strs(params string[] v)
        {
            Int(v.Length);
            foreach (string x in v) Str(x);
            return this;
        }

        /// <summary>
        /// One item row; the named ids go into their fields, everything else is zero or empty.
        /// </summary>
        public ConfigBytes Item(string id, int scriptType, int topsId = 0, int pantsId = 0, int shoesId = 0, int tyreId = 0, string model = "box")
        {
            // The id is written twice, as the first and the fourth value of the row.
            Str(id).Byte(1).Byte(0).Str(id).Str(model).Float(1).Byte(scriptType);
            Bool(false).Bool(false).Byte(0).Byte(0).Int(0).Int(0).Int(0).Ints().Int(0).Byte(0);
            Bool(true).Float(0).Float(0).Int(0).Str("").Strs().Str("").Strs().Strs();
            Bool(false).Float(0).Float(0).Int(0).Bool(false);
            Bool(false).Float(0).Float(0).Int(0).Bool(false).Bool(false).Bool(false).Bool(false);
            Bool(false).Float(0).Float(0).Int(0);
            Bool(false).Float(0).Float(0).Int(0);
            Bool(false).Float(0).Float(0).Int(0).Bool(false);
            Bool(false).Float(0).Float(0).Int(0);
            Bool(false).Int(0).Int(0).Int(0).Int(topsId).Int(0).Int(pantsId).Int(shoesId);
            Int(0).Int(0).Int(0).Int(0).Int(0).Int(0).Ints().Ints();
            for (int i = 0; i < 9; i++) Byte(200);
            Str("").Strs().Int(0).Str("").Byte(tyreId).Int(0);
            Bool(false).Bool(false).Bool(false).Bool(false).Byte(0).Float(0);
            return Bool(false).Bool(true).Bool(false).Bool(false).Byte(0);
        }

        public MemoryStream ToStream()
        {
            // Flush first so any buffered bytes reach the stream. The copy starts at position 0
            // and is unaffected by later writes.
            writer.Flush();
            return new MemoryStream(stream.ToArray());
        }
    }
}
