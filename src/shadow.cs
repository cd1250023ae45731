using UnityEngine;

public class shadow : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Needs a parent. Keeps this object 0.3 units above the parent each frame.
        transform.position = new Vector3(transform.parent.gameObject.transform.position.x, transform.parent.gameObject.transform.position.y + 0.3f, transform.parent.gameObject.transform.position.z);
    }
}
