/*
 * Writes each save as GZip-compressed UTF-8 text through Compressor to a fixed file name in
 * Application.persistentDataPath. There is one file per map id, plus single files for the storage
 * box, elevator, ambulance and map basic data. Loads hand back the raw compressed bytes, or null
 * when the file is absent, so callers decompress them themselves. Unlock state is only read from
 * PurchasingManager, and the lamp flag is kept in PlayerPrefs rather than in a file.
 */
using System.IO;
using Game.Core;
using Game.Utils;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// The player's saves: one compressed file per floor, the storage box, the elevator, the
    /// ambulance and the map basic data, under Application.persistentDataPath. The lamp flag goes
    /// through PlayerPrefs.
    /// </summary>
    public class SaveManager : Singleton<SaveManager>
    {
        /// <summary>
        /// Formatted with the map id, so map 3 is saved as map_3.sav.
        /// </summary>
        private const string MAP_FILE = "map_{0}.sav";
        private const string STORAGE_BOX_FILE = "storage_box.sav";
        private const string ELEVATOR_FILE = "elevator.sav";
        private const string AMBULANCE_FILE = "ambulance.sav";
        private const string MAP_BASIC_FILE = "map_basic.sav";
        private const string MAP_VIEW_LAMP_KEY = "MapViewLampOpen";

        private void Save(string fileName, string json)
        {
            // Creates the folder when it is absent. WriteAllBytes then replaces any existing file
            // of that name whole.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName), Compressor.Compress(json));
        }

        private byte[] Load(string fileName)
        {
            string path = Path.Combine(Application.persistentDataPath, fileName);
            // A missing file gives null rather than throwing; bytes that are returned are still
            // compressed.
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public void SaveMapArchive(int mapId, string json)
        {
            Save(string.Format(MAP_FILE, mapId), json);
        }

        public void SaveStorageBoxArchive(string json)
        {
            Save(STORAGE_BOX_FILE, json);
        }

        public void SaveElevatorArchive(string json)
        {
            Save(ELEVATOR_FILE, json);
        }

        public void SaveAmbulanceArchive(string json)
        {
            Save(AMBULANCE_FILE, json);
        }

        public void SaveMapBasicData(string json)
        {
            Save(MAP_BASIC_FILE, json);
        }

        public byte[] LoadMapArchive(int mapId)
        {
            return Load(string.Format(MAP_FILE, mapId));
        }

        public byte[] LoadStorageBoxArchive()
        {
            return Load(STORAGE_BOX_FILE);
        }

        public byte[] LoadElevatorArchive()
        {
            return Load(ELEVATOR_FILE);
        }

        public byte[] LoadAmbulanceArchive()
        {
            return Load(AMBULANCE_FILE);
        }

        public byte[] LoadMapBasicData()
        {
            return Load(MAP_BASIC_FILE);
        }

        /// <summary>
        /// Removes the archive files; the lamp flag and the purchase stay.
        /// </summary>
        public void ClearArchive()
        {
            if (!Directory.Exists(Application.persistentDataPath))
                return;
            // Matches every .sav in the folder, so map files go for every id, not only known ones.
            foreach (string file in Directory.GetFiles(Application.persistentDataPath, "*.sav"))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Follows the store: only an owned purchase unlocks, whatever is stored here.
        /// </summary>
        public bool IsUnlock
        {
            get { return Singleton<PurchasingManager>.Instance.IsUnlock; }
        }

        public bool IsMapViewLampOpen
        {
            // An unset key reads as 0, so the flag is false until it is first set.
            get { return PlayerPrefs.GetInt(MAP_VIEW_LAMP_KEY, 0) == 1; }
            set { PlayerPrefs.SetInt(MAP_VIEW_LAMP_KEY, value ? 1 : 0); }
        }
    }
}
