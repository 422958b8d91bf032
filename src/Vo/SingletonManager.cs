public static class SingletonManager<T> where T : class, new()
{
    static T instance;

    public static T I
    {
        get
        {
            // Made on the first read of I, then shared.
            if (instance == null) instance = new T();
            return instance;
        }
    }
}
