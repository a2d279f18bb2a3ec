using UnityEngine;

public class logo : MonoBehaviour
{
    void logotime()
    {
        Application.LoadLevel("mainlevel");
    }

    void Start()
    {
        // Invoke finds logotime by name, so renaming the method stops "mainlevel" from loading
        // after 2.5 s.
        Invoke("logotime", 2.5f);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
