// Stand-in for the store rating prompt: shows nothing and runs the callback at once.
public class RatemeLevelHandler
{
    static RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance()
    {
        return instance;
    }

    public void CompleteLevel(string level, System.Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }
}
