/*
 * Picks a Unity quality level once, on the first GetLevel call, from the screen width, then
 * reports the engine's current level; level and quality numbers map one-to-one.
 */
using UnityEngine;

public class CustomQualityManager
{
    private static bool isInited = false;

    private static void Init()
    {
        isInited = true;
      
        int storedLevel = 1;

        // Widths above 800 pixels get level 1, so 1024 gives 1 and 800 gives 0.
        if (Screen.width > 800)
        {
            storedLevel = 1;
        }
        else
        {
            storedLevel = 0;
        }
        
        QualitySettings.SetQualityLevel(QualityFromLevel(storedLevel));
    }

    public static int LevelFromQuality(int quality)
    {
        return quality;
    }

    public static int QualityFromLevel(int localLevel)
    {
        return localLevel;
    }

    public static int GetLevel()
    {
        if (!isInited)
        {
            Init();
        }

        return QualitySettings.GetQualityLevel();
    }
}
