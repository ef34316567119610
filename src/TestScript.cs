using UnityEngine;

public class TestScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // The force is scaled by frame time, and the object needs a Rigidbody.
            GetComponent<Rigidbody>().AddForce(transform.forward * 1000 * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            // The turn is 10 degrees per second around the object's own up axis.
            transform.Rotate(transform.up * Time.deltaTime * 10, Space.World);
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Rotate(-transform.up * Time.deltaTime * 10, Space.World);
        }
    }
}
