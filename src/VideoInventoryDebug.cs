/*
 * A debug overlay, created on demand as a single instance, that lists the video providers
 * VideoInventory reports and lets a tester play them. Checks requested before OnEnable are kept in
 * queuedProviders and sent on enable; after that they go straight to VideoInventory. OnGUI draws
 * debugStr on the left half of the screen and a column of buttons on the right, each a sixth of
 * the screen high.
 */
using UnityEngine;
using System.Collections.Generic;

public class VideoInventoryDebug : StaticScript
{
    public List<VideoProvider> availableProviders = new List<VideoProvider>();
    private static VideoInventoryDebug instance;
    public List<VideoProvider> queuedProviders;
    private bool hasStarted = false;


    /// <summary>
    /// Creates a GameObject holding the component the first time it is called, and again after
    /// Close has destroyed it.
    /// </summary>
    public static VideoInventoryDebug GetInstance()
    {
        if (instance == null)
        {
            GameObject temp = new GameObject("VideoInventoryDebug");
            instance = temp.AddComponent<VideoInventoryDebug>();

        }

        return instance;
    }

    private void OnEnable()
    {
        VideoInventory.onInventoryUpdated += OnVideoInventoryUpdated;

        hasStarted = true;

        // The queued list is not cleared, so enabling the component again sends it once more.
        if (queuedProviders != null)
        {
            VideoInventory.CheckForInventory(queuedProviders);
        }
    }

    private void OnDisable()
    {
        VideoInventory.onInventoryUpdated -= OnVideoInventoryUpdated;
    }

    private void OnVideoInventoryUpdated(List<VideoProvider> results)
    {
        availableProviders = results;
    }

    public void DoInventoryCheck(List<VideoProvider> providers)
    {
        if (hasStarted)
            VideoInventory.CheckForInventory(providers);
        else
            queuedProviders = providers;
    }

    //For debug purposes, add Debug buttons to the scene to make it easier to play the videos.
    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, Screen.width / 2, Screen.height), VideoInventory.debugStr);

        int index = 0;

        if (GUI.Button(new Rect(Screen.width / 2, index, Screen.width / 2, Screen.height / 6), "Play Next"))
            VideoInventory.PlayAvailableVideo();

        index++;

        foreach (VideoProvider p in availableProviders)
        {
            // Each row sits at its index times a sixth of the screen height; Play Next takes row
            // 0, so providers start at row 1.
            if (GUI.Button(new Rect(Screen.width / 2, index * Screen.height / 6, Screen.width / 2, Screen.height / 6), p.GetType().Name + " (P:" + p.priority))
                VideoInventory.PlayProvider(p);

            index++;
        }

        // The Close button is fixed at the bottom sixth of the screen, row 5.
        if (GUI.Button(new Rect(Screen.width / 2, 5 * Screen.height / 6, Screen.width / 2, Screen.height / 6), "Close"))
            Destroy(this.gameObject);
    }
}
