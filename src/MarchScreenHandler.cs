using UnityEngine;

/// <summary>
/// This Screen Handler class is a little different than the rest.
/// It does not instantiate screens, it instead calls the Alternate
/// Screen Instantiator to handle it.
/// </summary>
public class MarchScreenHandler : MonoBehaviour
{
    private bool screenInstantiated;
    private AlternateCustomScreenInstantiator alternateCustomScreenInstantiator;

    /// <summary>
    /// Methods:
    /// Instantiate Screen
    /// Get rid of Screen
    /// Screen Is Instantiated
    /// </summary>
    
    
    private void Start()
    {
        // Searches the children of the object named "Screen Instantiator", so the component may
        // sit on a child.
        alternateCustomScreenInstantiator = GameObject.Find("Screen Instantiator").GetComponentInChildren<AlternateCustomScreenInstantiator>();
    }

    void Update()
    {
        
    }

    public void InstantiateScreen()
    {
        if (screenInstantiated)
        {
            return;
        }

        // The instantiator must be switched to marching mode before it builds the screen.
        alternateCustomScreenInstantiator.SetAsMarchingScreen();
        alternateCustomScreenInstantiator.InstantiateScreen();
        screenInstantiated = true;
    }

    public bool ScreenInstantiated()
    {
        return screenInstantiated;
    }

    public void GetRidOfScreen()
    {
        // Only the flag is cleared; nothing built by the instantiator is removed here.
        screenInstantiated = false;
    }



}
