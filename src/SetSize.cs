using TMPro;
using UnityEngine;

/// <summary>
/// Copies the canvas sizeDelta once at Start; later canvas resizes are not followed.
/// </summary>
public class SetSize : MonoBehaviour
{
    public RectTransform canvas;
    // Start is called before the first frame update
    void Start()
    {
        var rect = GetComponent<RectTransform>();
        rect.sizeDelta = canvas.sizeDelta;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
}
