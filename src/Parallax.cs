using UnityEngine;

public class Parallax : MonoBehaviour
{
    public float parallaxEffect;
    float startPos;
    GameObject cam;

    // Start is called before the first frame update
    void Start()
    {
        // Looks up the camera by exact object name; renaming it leaves cam null.
        cam = GameObject.Find("CM vcam1");
        startPos = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        // With parallaxEffect 0.5 and camera x 10, the layer moves 5 units, appearing farther
        // away.
        float dist = cam.transform.position.x * parallaxEffect;
        transform.position = new Vector3(startPos + dist, transform.position.y, transform.position.z);
    }
}
