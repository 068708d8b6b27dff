namespace Game.Core
{
    /// <summary>
    /// Lazy global instance. Instance never calls Init; the owner binds first and then calls it.
    /// </summary>
    public class Singleton<T> : EventObject where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }
}
