/*
 * Keeps one placed item's saved state and moves it to and from a SimpleJSON object. PackData
 * writes the fields under short numeric keys, and UnpackData reads them back; a key it cannot find
 * leaves that field as it was. UnpackData never reads key "1" and never sets itemData, so the
 * config row has to be attached separately, and key "17" is not written here. Floats go out as
 * fixed five-decimal strings through F, and child links as [index, attachType] pairs through
 * PackNodes and ReadNodes.
 */
using SimpleJSON;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Game.Main.Model
{
    /// <summary>
    /// The saved state of one item. JSON keys: "1" id, "2"/"3" x/y, "4" index, "5" mapId, "6" layer,
    /// "7"/"8" localX/localY, "9"-"12" front/ahead/behind/back nodes as [index, attachType] pairs,
    /// "13" createIndexs, "14" createParentIndex, "15" topsId, "16" bodyId, "17" topsIconId (written
    /// by BabyClothingItem only), "18" headId, "19" browId, "20" eyeId, "21" noseId, "22" mouthId,
    /// "23" featureId, "24" bodyColor [r, g, b, a], "33" state. Floats are strings "F5".
    /// </summary>
    public class ItemArchiveData
    {
        /// <summary>
        /// PackData reads itemData.id first, so packing while itemData is null throws
        /// NullReferenceException.
        /// </summary>
        public ItemData itemData;
        // 0 until Scene assigns one.
        public uint index;
        // 1-6 a map, 101 the elevator, 102 the ambulance, 0 none.
        public int mapId;
        // 0 scene, 1 far layer, 9 storage box.
        public int layer;
        /// <summary>
        /// Saved to five decimals: 1.234567 is written as "1.23457", so a round trip can shift a
        /// value by up to 0.000005.
        /// </summary>
        public float x;
        public float y;
        public float localX;
        public float localY;
        /// <summary>
        /// May be null. PackNodes then writes no key, and ReadNodes keeps the current list when the
        /// key is absent.
        /// </summary>
        public List<ChildNodeData> frontNodes;
        public List<ChildNodeData> aheadNodes;
        public List<ChildNodeData> behindNodes;
        public List<ChildNodeData> backNodes;
        /// <summary>
        /// Starts empty rather than null, so PackData can test Count without a null check.
        /// </summary>
        public List<uint> createIndexs = new List<uint>();
        public uint createParentIndex;
        public int state;
        public int topsId;
        public int bodyId;
        public int headId;
        public int browId;
        public int eyeId;
        public int noseId;
        public int mouthId;
        public int featureId;
        /// <summary>
        /// Packed as four ints r, g, b, a, each in 0-255.
        /// </summary>
        public Color32 bodyColor;

        public void PackData(JSONObject obj)
        {
            obj["1"] = itemData.id;
            obj["2"] = F(x);
            obj["3"] = F(y);
            obj["4"] = index;
            obj["5"] = mapId;
            obj["6"] = layer;
            obj["7"] = F(localX);
            obj["8"] = F(localY);
            PackNodes(obj, "9", frontNodes);
            PackNodes(obj, "10", aheadNodes);
            PackNodes(obj, "11", behindNodes);
            PackNodes(obj, "12", backNodes);
            // An empty list writes no key "13", and UnpackData then leaves an existing list
            // untouched rather than clearing it.
            if (createIndexs.Count > 0)
            {
                JSONArray arr = new JSONArray();
                for (int i = 0; i < createIndexs.Count; i++)
                {
                    arr.Add(createIndexs[i]);
                }
                obj["13"] = arr;
            }
            obj["14"] = createParentIndex;
            obj["15"] = topsId;
            obj["16"] = bodyId;
            obj["18"] = headId;
            obj["19"] = browId;
            obj["20"] = eyeId;
            obj["21"] = noseId;
            obj["22"] = mouthId;
            obj["23"] = featureId;
            JSONArray color = new JSONArray();
            color.Add((int)bodyColor.r);
            color.Add((int)bodyColor.g);
            color.Add((int)bodyColor.b);
            color.Add((int)bodyColor.a);
            obj["24"] = color;
            obj["33"] = state;
        }

        /// <summary>
        /// Reads what PackData writes; a missing key keeps the current value. Numbers may be
        /// stored as strings or numbers.
        /// </summary>
        public void UnpackData(JSONObject obj)
        {
            // Each Read returns a double, which is narrowed back to the field's type; a stored
            // "2.50000" comes back as 2.5f.
            x = (float)Read(obj, "2", x);
            y = (float)Read(obj, "3", y);
            index = (uint)Read(obj, "4", index);
            mapId = (int)Read(obj, "5", mapId);
            layer = (int)Read(obj, "6", layer);
            localX = (float)Read(obj, "7", localX);
            localY = (float)Read(obj, "8", localY);
            frontNodes = ReadNodes(obj, "9", frontNodes);
            aheadNodes = ReadNodes(obj, "10", aheadNodes);
            behindNodes = ReadNodes(obj, "11", behindNodes);
            backNodes = ReadNodes(obj, "12", backNodes);
            JSONArray arr = obj["13"].AsArray;
            if (arr != null)
            {
                createIndexs.Clear();
                for (int i = 0; i < arr.Count; i++)
                {
                    createIndexs.Add((uint)arr[i]);
                }
            }
            createParentIndex = (uint)Read(obj, "14", createParentIndex);
            topsId = (int)Read(obj, "15", topsId);
            bodyId = (int)Read(obj, "16", bodyId);
            headId = (int)Read(obj, "18", headId);
            browId = (int)Read(obj, "19", browId);
            eyeId = (int)Read(obj, "20", eyeId);
            noseId = (int)Read(obj, "21", noseId);
            mouthId = (int)Read(obj, "22", mouthId);
            featureId = (int)Read(obj, "23", featureId);
            JSONArray color = obj["24"].AsArray;
            // A colour is applied only when there are exactly four entries. Each entry is narrowed
            // with (byte), which wraps in an unchecked context, so 300 becomes 44.
            if (color != null && color.Count == 4)
            {
                bodyColor = new Color32((byte)(int)color[0], (byte)(int)color[1], (byte)(int)color[2], (byte)(int)color[3]);
            }
            state = (int)Read(obj, "33", state);
        }

        private static string F(float val)
        {
            // InvariantCulture keeps '.' as the decimal mark whatever the device locale; 2.5f
            // becomes "2.50000".
            return val.ToString("F5", CultureInfo.InvariantCulture);
        }

        private static double Read(JSONObject obj, string key, double def)
        {
            return obj[key].IsNull ? def : obj[key].AsDouble;
        }

        private static void PackNodes(JSONObject obj, string key, List<ChildNodeData> nodes)
        {
            // Null and empty lists are treated the same, and the key is left out.
            if (nodes == null || nodes.Count == 0)
            {
                return;
            }
            JSONArray arr = new JSONArray();
            for (int i = 0; i < nodes.Count; i++)
            {
                JSONArray pair = new JSONArray();
                // Each link becomes a two-element array, so two links pack as [[5,1],[7,0]].
                pair.Add(nodes[i].index);
                pair.Add(nodes[i].attachType);
                arr.Add(pair);
            }
            obj[key] = arr;
        }

        private static List<ChildNodeData> ReadNodes(JSONObject obj, string key, List<ChildNodeData> def)
        {
            JSONArray arr = obj[key].AsArray;
            // A missing array returns def unchanged; an empty array still returns a new, empty
            // list.
            if (arr == null)
            {
                return def;
            }
            List<ChildNodeData> nodes = new List<ChildNodeData>();
            for (int i = 0; i < arr.Count; i++)
            {
                // Reads positions 0 and 1 of each pair, in the order PackNodes writes them.
                nodes.Add(new ChildNodeData((uint)arr[i][0], (int)arr[i][1]));
            }
            return nodes;
        }
    }
}
