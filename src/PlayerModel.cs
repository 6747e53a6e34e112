using System;
using UnityEngine;

[Serializable]
public class ThirdPersonSettings
{
    /// <summary>
    /// The model shows as seen from outside.
    /// </summary>
    public bool ThirdPersonModel;
}

public class PlayerModel : MonoBehaviour
{
    public ThirdPersonSettings thirdPersonSettings = new ThirdPersonSettings();
    public Transform cameraHolder;
}
