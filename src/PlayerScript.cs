/*
 * Switches the two MouseLook components, for X and Y, on or off together.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public MouseLook mouseLookXScript;
    public MouseLook mouseLookYScript;

    public void SetMouseLookScripts(bool enable)
    {
        mouseLookXScript.enabled = enable;
        mouseLookYScript.enabled = enable;
    }
}
