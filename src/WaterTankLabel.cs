using TMPro;
using UnityEngine;

public class WaterTankLabel : MonoBehaviour
{
    public Player player;
    TextMeshPro text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshPro>();
    }

    // Update is called once per frame
    void Update()
    {
        // n0 shows the tank value rounded to a whole number with group separators.
        text.text = $"{player.waterTankValue:n0}/{player.MaxWaterTankCapacity}";
    }
}
