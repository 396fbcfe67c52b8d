using UnityEngine;

public class CameraClamp : MonoBehaviour
{
    public Vector2 ClampValue;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 targetPos = Player.player.transform.position;
        // Keeping the camera's own z preserves its depth in front of the 2D scene.
        targetPos.z = transform.position.z;
        if (!Player.player.PlayerInsideBounderies(ClampValue))
        {
            // Example: ClampValue (10, 6) and player at (14, -8) put the camera at (10, -6).
            targetPos.x = Mathf.Clamp(targetPos.x, -ClampValue.x, ClampValue.x);
            targetPos.y = Mathf.Clamp(targetPos.y, -ClampValue.y, ClampValue.y);
            
            Debug.Log(targetPos);
            transform.position = targetPos;
        }
        transform.position = targetPos;
    }
}
