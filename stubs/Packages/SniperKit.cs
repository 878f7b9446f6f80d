// Stand-ins for the outside sniper kit and touch-control packages: the rifle's scope, the kit's
// environment type and the on-screen controls' key input.
using UnityEngine;

/// <summary>The sniper kit's rifle: Zoom switches the scope between normal and zoomed view.</summary>
public class Gun : MonoBehaviour
{
    public bool zoomed;

    public void Zoom()
    {
        zoomed = !zoomed;
    }
}

/// <summary>The sniper kit's environment: the type only.</summary>
public class AS_Environment : MonoBehaviour { }

/// <summary>The touch controls' input: the on-screen keys, which here are the keyboard's.</summary>
public static class CFInput
{
    public static bool GetKeyDown(KeyCode key) => Input.GetKeyDown(key);
}
