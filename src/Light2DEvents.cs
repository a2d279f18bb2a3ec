/*
 * Callback for an object entering, staying in or leaving a 2D light, and the phase that fires it.
 */
using UnityEngine;

public delegate void Light2DEvent(Light2D lightObject, GameObject objectInLight);

public enum LightEventListenerType
{
    OnEnter,
    OnStay,
    OnExit
}
