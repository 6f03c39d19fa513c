using UnityEngine;

/// <summary>
/// This class is helper to root game
///
/// </summary>
public class OGRoot : MonoBehaviour {
    public static bool isInitPlugins = false;

    void Awake( ) {
        Application.targetFrameRate = OGKeyTech.GameFps;

        // Static flag keeps plugins initialised once per app run even when this object's Awake
        // runs again after a scene reload.
        if ( !isInitPlugins ) {
            isInitPlugins = true;
            OG.Engine.InitPlugins();
        }

        // DMZGame Awake
        OG.EngineDmz.GameInit();
    }

}
