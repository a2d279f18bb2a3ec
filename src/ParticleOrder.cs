/*
 * On start, puts an optional Image renderer on the frontlayer sorting layer and the particle
 * renderer on middlelayer, both at order 0. It then makes the object its parent's first child, so
 * it comes before its siblings in hierarchy order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticleOrder : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Image image = GetComponent<Image>();
        if(image)
        {
            Debug.Log(image);
            Debug.Log(image.GetComponent<Renderer>());
            image.GetComponent<Renderer>().sortingLayerName = "frontlayer";
            image.GetComponent<Renderer>().sortingOrder = 0;
        }

        ParticleSystem particleSys = GetComponent<ParticleSystem>();
        particleSys.GetComponent<Renderer>().sortingLayerName = "middlelayer";
        particleSys.GetComponent<Renderer>().sortingOrder = 0;
        transform.SetAsFirstSibling();
    }
}
