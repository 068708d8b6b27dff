namespace Game.Main.Model
{
    public class MapData
    {
        public int id;
        public float basicLight;
        public float sunLight;
        // Camera x used when the map has no saved position.
        public float cameraX;

        public MapData(int id, float basicLight, float sunLight, float cameraX)
        {
            this.id = id;
            this.basicLight = basicLight;
            this.sunLight = sunLight;
            this.cameraX = cameraX;
        }
    }
}
