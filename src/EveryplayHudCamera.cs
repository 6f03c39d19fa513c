/*
 * Initializes a native plugin on Awake, then signals it through a render-thread plugin event
 * before each camera render.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class EveryplayHudCamera : MonoBehaviour
{

    protected const int EPSR = 0x45505352;

    [DllImport("everyplay")]
    static extern void EveryplayUnityPluginInterfaceInitialize();

    void Awake ()
    {
        EveryplayUnityPluginInterfaceInitialize();
    }

    void OnPreRender ()
    {
        GL.IssuePluginEvent(EPSR);
    }
}
