using UnityEngine;

public class HelicopterBlades : MonoBehaviour
{
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second around z; eulerAngles wraps into 0 to 360, so the spin
        // continues indefinitely.
        Vector3 rotation = transform.localRotation.eulerAngles;
        rotation.z += Speed * Time.deltaTime;
        transform.localRotation = Quaternion.Euler(rotation);
    }
}
