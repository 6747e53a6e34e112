/*
 * Maps key presses to Animator parameter changes. Each frame, every connection whose key went down
 * on that frame applies its settings to anim according to the parameter type. Float settings can
 * either set the value at once or run the settings' own lerp coroutine. That coroutine is hosted
 * on this component and its handle is stored in the settings object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationTriggerKeyPress : MonoBehaviour
{
    [Serializable]
    public class Connection
    {
        public KeyCode key;

        public AnimatorPropertySetting_Legit settings;
    }

    public List<Connection> connections = new List<Connection>();

    public Animator anim;

    private void Update()
    {
        foreach (Connection connection in connections)
        {
            // GetKeyDown is true only on the frame the key is pressed, so holding a key fires its
            // connection once.
            if (!Input.GetKeyDown(connection.key))
            {
                continue;
            }
            // Bool, Trigger and Int parameters are written immediately. Only Float has a lerp
            // option, and a type not listed here is ignored.
            switch (connection.settings.propertyType)
            {
            case AnimatorPropertyType.Float:
                if (connection.settings.lerp)
                {
                    // A lerp still running from an earlier press on the same settings is stopped
                    // first, so two coroutines never drive that parameter together.
                    if (connection.settings.lerpRoutine != null)
                    {
                        StopCoroutine(connection.settings.lerpRoutine);
                        connection.settings.lerpRoutine = null;
                    }
                    connection.settings.lerpRoutine = StartCoroutine(connection.settings.LerpFloat(anim, connection.settings.parameterName, connection.settings.floatValue, connection.settings.lerpSpeed));
                }
                else
                {
                    anim.SetFloat(connection.settings.parameterName, connection.settings.floatValue);
                }
                break;
            case AnimatorPropertyType.Bool:
                anim.SetBool(connection.settings.parameterName, connection.settings.boolValue);
                break;
            case AnimatorPropertyType.Trigger:
                anim.SetTrigger(connection.settings.parameterName);
                break;
            case AnimatorPropertyType.Int:
                anim.SetInteger(connection.settings.parameterName, connection.settings.intValue);
                break;
            }
        }
    }
}
