/*
 * A death effect that can hide the sprite, turns off the trail, and fires 100 particles, each in a
 * random one of six colors.
 */
using UnityEngine;

public class DeathTaddy : MinimanDeath
{
    public bool disableSprite;

    public SpriteRenderer sprite;
    public TrailRenderer trail;
    int coloremmit;
    public ParticleSystem particleSystemD;
    /// <summary>
    /// Random.Range(0, 6) on integers gives 0 to 5, so every entry of this six-color array can be
    /// picked.
    /// </summary>
    Color[] Colorz = { Color.blue, Color.cyan, Color.green, Color.magenta, Color.red, Color.yellow };

    protected override void DeathAnimation ()
    {
        if (disableSprite)
        {
            sprite.enabled = false;
        }

        particleSystemD.GetComponent<Renderer>().sortingLayerName = "frontlayer";
        trail.enabled = false;

        // startColor is set before each single Emit, so each particle keeps its own color;
        // Emit(100) would give all of them one color.
        for (int i = 0; i < 100; i++)
        {
            coloremmit = Random.Range(0, 6);
            particleSystemD.startColor = Colorz[coloremmit];
            particleSystemD.Emit(1);
        }

   }
}
