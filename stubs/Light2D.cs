// Stand-in for the Light2D asset (2D light): only its radius and on/off state, nothing is lit.
public class Light2D : UnityEngine.Behaviour
{
    public float LightRadius;
    public bool LightEnabled = true;
}
