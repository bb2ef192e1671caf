using UnityEngine;

/// <summary>
/// Tells the loading screen which scene to open.
/// </summary>
public class Load
{
    private static Load instance;

    public string loadName = "Map";

    public static Load GetInstance()
    {
        if (instance == null)
        {
            instance = new Load();
        }

        return instance;
    }

    private Load()
    {
    }
}
